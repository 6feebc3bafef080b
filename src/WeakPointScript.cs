using UnityEngine;

/// <summary>
/// An enemy's weak point: hitFire turns true when a FireBall touches it, hitPlayer when the player
/// does. LordHelmi clears them.
/// </summary>
public class WeakPointScript : MonoBehaviour
{
    public bool hitFire;
    public bool hitPlayer;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.GetComponent<FireBall>() != null)
        {
            hitFire = true;
        }
        if (other.gameObject.tag == "Player")
        {
            hitPlayer = true;
        }
    }
}
