/*
 * Enables the BasicMoveToward entries in array order, each one after the previous reports
 * DoneMoving, and shows ReturnToMain as soon as the first one finishes.
 */
using UnityEngine;

public class TextController : MonoBehaviour {

    public BasicMoveToward[] MoveObjects;
    private BasicMoveToward currentMove;
    private bool DoneMoving;
    private int index;
    public GameObject ReturnToMain;

	// Use this for initialization
	private void Start () {
        if (MoveObjects.Length > 0)
        {
            currentMove = MoveObjects[0];
        }
        
        if (currentMove)
        {
            currentMove.enabled = true;
        }
	}

    // Update is called once per frame
    private void Update()
    {
        // For example, with three entries, index advances to 1 and then 2, each time enabling the
        // next entry. The third finish sets DoneMoving, which stops further checks. Earlier
        // entries are left enabled.
        if (currentMove && !DoneMoving && currentMove.enabled && currentMove.DoneMoving)
        {
                
            if (ReturnToMain)
            {
                NGUITools.SetActive(ReturnToMain, true);
            }
            
            index++;

            if (index < MoveObjects.Length)
            {
                currentMove = MoveObjects[index];
                currentMove.enabled = true;
            }
            else
            {
                DoneMoving = true;
            }
        }
    }
}
