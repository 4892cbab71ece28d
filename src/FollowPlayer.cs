using UnityEngine;

public class FollowPlayer : MonoBehaviour {

	public Transform player;
	
	// LateUpdate runs after the player has moved this frame
	private void LateUpdate () {
		if(player) {
			ReturnToStart(player.position);
		}
	}
	
	/// <summary>
	/// Puts the camera over the given x. Its own y and z stay, so the player can still leave the
	/// view.
	/// </summary>
	public void ReturnToStart(Vector3 position) {
		transform.position = new Vector3(position.x, transform.position.y, transform.position.z);
	}
}
