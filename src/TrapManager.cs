using UnityEngine;

public class TrapManager : MonoBehaviour 
{
	public TrapReturnToStart[] TrapResetList;
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	/// <summary>
	/// Null entries in the list are skipped, so a destroyed trap does not stop the rest from
	/// resetting.
	/// </summary>
	public void ResetAllTraps()
	{
		if(TrapResetList.Length > 0)
		{
			foreach(TrapReturnToStart myTrap in TrapResetList)
			{
				if(myTrap)
				{
					myTrap.ReturnToStart();
				}
			}
		}
	}
}
