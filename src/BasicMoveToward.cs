/*
 * Each frame moves the object straight toward target by speed × frame time, and sets DoneMoving
 * once it arrives.
 */
using UnityEngine;

public class BasicMoveToward : MonoBehaviour {

	public Transform target;
	public float speed = 100.0f;
	
	public bool DoneMoving;
	
	// Update is called once per frame
	private void Update () {
		transform.position = Vector3.MoveTowards(transform.position, target.position, speed * Time.deltaTime);
		if(transform.position == target.position) {
			DoneMoving = true;
		}
	}
}
