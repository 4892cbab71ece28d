/*
 * Moves this object back and forth between the start and stop points at speed units per second.
 */
using UnityEngine;

public class MovingWall : MonoBehaviour {

	public Transform start;
	public Transform stop;
	
	private Vector3 destin;
	public float speed = 10.0f;
	
	// Use this for initialization
	private void Start () {
		destin = stop.position;
	}
	
	// Update is called once per frame
	private void FixedUpdate () {
		float step = speed * Time.deltaTime;
		transform.position = Vector3.MoveTowards(transform.position,destin,step);
		// The target switches once the object is within 3 units, so it turns before arriving
		// exactly.
		if(Vector3.Distance(transform.position,destin) <= 3) {
			if(destin == stop.position) {
				destin = start.position;
			}
			else {
				destin = stop.position;
			}
		}
	}
}
