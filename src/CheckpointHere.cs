/*
 * Sets spawnCheckP on the LevelGenerator of any "cpSpawn"-tagged object entering this trigger,
 * then destroys this object.
 */
using UnityEngine;

public class CheckpointHere : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other) {
        // Trigger by checkpoint spawner
        if (other.gameObject.tag == "cpSpawn") {
            other.gameObject.GetComponent<LevelGenerator>().spawnCheckP = true;
            Destroy(gameObject);
        }
    }
}
