using UnityEngine;

public class TriggerWithPlayer : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void OnTriggerEnter(Collider other)
	{
		// Only objects tagged Player are sent back, and they must also carry a Movement component.
		if(other.tag == "Player")
		{
			other.gameObject.GetComponent<Movement>().ReturnToStart();
		}
	}
}
