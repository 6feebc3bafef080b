using UnityEngine;

/// <summary>
/// Keeps the camera at a fixed offset from the object tagged "Player", found once in Awake.
/// </summary>
public class CameraFollow : MonoBehaviour {

	public Vector3 offset;

	private Transform player;

	private static float shakeAmount;
	private static float shakeTime;

	/// <summary>
	/// Shakes the camera around its follow position by up to amount, for duration seconds.
	/// </summary>
	public static void ShakeCamera (float amount, float duration) {
		shakeAmount = amount;
		shakeTime = duration;
	}
	
	private void Awake () {
		player = GameObject.FindGameObjectWithTag ("Player").transform;
	}
	
	private void Update () {
		transform.position = player.position + offset;
		if (shakeTime > 0) {
			shakeTime -= Time.deltaTime;
			transform.position = transform.position + new Vector3 (Random.Range (-shakeAmount, shakeAmount), Random.Range (-shakeAmount, shakeAmount), 0f);
		}
	}
}
