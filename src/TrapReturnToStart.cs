using UnityEngine;

public class TrapReturnToStart : MonoBehaviour 
{
	public Transform ResetObject, ResetLocation;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void ReturnToStart()
	{
		// The boulder must stop before it is moved, or its forces carry on from the start point.
		ResetObject.gameObject.SendMessage("StopMovement");
		ResetObject.transform.position = ResetLocation.transform.position;
	}
}
