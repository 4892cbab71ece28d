/*
 * Sets the orthographic camera size once from the screen size. Since width/(ratio*2*PixelSize)
 * equals height/(2*PixelSize), a 1920 by 1080 screen with PixelSize 1 gives 540.
 */
using UnityEngine;

public class StationaryCam : MonoBehaviour {
	
	public Camera cam;
	
	public int PixelSize = 1;
	
	// Use this for initialization
	private void Start () {
		int width = Screen.width;
		int height = Screen.height;
		if(width > 0 && height > 0) {
			double ratio = (double)width / height;
			Debug.Log("x " + width + " y " + height + " " + ratio);
			cam.orthographicSize = width / (float)(ratio * 2 * PixelSize);
		}
		else
		{
			Debug.Log("Screen width or height is zero");
		}
	}
	
	// Update is called once per frame
	private void Update () {

	}
}
