using UnityEngine;

public class TrapTrigger : MonoBehaviour 
{
	public GameObject TrapToTrigger;
	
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
		// Any collider starts the trap, not only the player, and it fires again on every entry.
		TrapToTrigger.gameObject.SendMessage("StartMovement");
	}
}
