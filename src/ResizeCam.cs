using UnityEngine;

public class ResizeCam : MonoBehaviour {

	public Camera cam;
	
	public bool ResizedCam = false;
	
	public int PixelSize = 1;
	
	private double _sizeMultiple = 1;
	
	// Use this for initialization
	private void Start () {
        // Requests 1920x1080 fullscreen. The device may grant a different size.
        Screen.SetResolution(1920, 1080, true);
	}
	
	/// <summary>
	/// Nothing here changes the multiple, so it always reads 1.
	/// </summary>
	public double SizeMultiple {
		get { return _sizeMultiple; }
	}
	
	// Update is called once per frame
	private void Update () {
	}
}
