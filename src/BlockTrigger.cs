using UnityEngine;

/// <summary>
/// Sits on an InstableBlock's top: triggered turns true when the player touches it, and the block
/// clears it.
/// </summary>
public class BlockTrigger : MonoBehaviour
{
    public bool triggered;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            triggered = true;
        }
    }
}
