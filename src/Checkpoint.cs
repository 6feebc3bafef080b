using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    private Animator anim; // Animator component for the lantern animation
    private bool activated; // Lantern doesn't lit up only once

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>(); // Get the animator component
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Trigger the animation by player
        if (other.gameObject.tag == "Player") {
            // Sound plays only on the first player touch, and only while GameMaster.isSoundOn is
            // 0.
            if (!activated && GameMaster.isSoundOn == 0) {
                GetComponent<AudioSource>().Play();
            }
            anim.SetTrigger("rise"); // Set the trigger on animator
            // Set after the sound check, so the first touch still plays.
            activated = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
