/*
 * Moves a physics boulder that gets no push until StartMovement lowers drag and sets the flag;
 * after that, FixedUpdate adds a downward impulse each physics step. StopMovement clears the flag
 * and raises drag to 10000 to halt it. Hitting a Player-tagged collider knocks that body back and
 * calls its DeathAction.
 */
using UnityEngine;

public class BoulderMovement : MonoBehaviour 
{
	bool MovementStarted = false;
	Rigidbody myRig = null;
	public float MovementSpeed = 10;
	public float CollisionForce = 50;
	// Use this for initialization
	void Start () 
	{
		myRig = gameObject.GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnCollisionEnter(Collision collision)
	{
		if(collision.collider.tag == "Player")
		{
			Rigidbody playerRig = collision.collider.gameObject.GetComponent<Rigidbody>();
			if(playerRig)
			{
				Vector3 tempVector = -playerRig.velocity.normalized * CollisionForce * 1000;
				// Only x of the reversed velocity times CollisionForce*1000 is kept; y becomes
				// -200 and z becomes 0.
				tempVector = new Vector3(tempVector.x, -200, 0);
				playerRig.AddForce(tempVector, ForceMode.Impulse);
			}

			collision.collider.gameObject.GetComponent<Movement>().DeathAction();
		}
	}
	
	void FixedUpdate()
	{
		if(MovementStarted && myRig)
		{
			Vector3 tempVector = Vector3.down;
			tempVector *= MovementSpeed;
			
			myRig.AddForce(tempVector, ForceMode.Impulse);
		}
	}
	
	public void StartMovement()
	{
		if(myRig)
		{
			myRig.drag = 0.5f;
			MovementStarted = true;
			Vector3 tempVector = Vector3.down;
			tempVector *= MovementSpeed;
			
			myRig.AddForce(tempVector, ForceMode.Impulse);
		}
	}
	
	public void StopMovement()
	{
		MovementStarted = false;
		if(myRig)
		{
			myRig.drag = 10000;
		}
	}
}
