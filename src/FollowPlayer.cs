using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the object tagged "Player", found once in Awake.
/// </summary>
public class FollowPlayer : MonoBehaviour {

	public Vector3 offset;

	private Transform player;
	
	private void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	private void Update () {
		transform.position = player.position + offset;
	}
}
