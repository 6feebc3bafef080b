/*
 * Moves a platform back and forth between two Transforms at tmpSpeed and carries the player by
 * making it a child while it stays in the trigger. With playerTriggered set, the platform moves
 * only while the player is on it.
 */
using UnityEngine;

public class MovingPlatform : MonoBehaviour {

    public Transform point1;
    public Transform point2;
    /// <summary>
    /// Direction flags: p1 means heading to point2 and p2 means heading to point1. Start begins
    /// toward point2.
    /// </summary>
    public bool p1, p2;

    public float speed;
    /// <summary>
    /// speed is overwritten every frame with tmpSpeed or 0, so tmpSpeed holds the configured value.
    /// </summary>
    public float tmpSpeed;

    public bool playerIsOn, playerTriggered;

    // Use this for initialization
    void Start ()
    {
        p1 = true;
        p2 = false;
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if(!playerTriggered)
        {
            speed = tmpSpeed;
        }
        else if (playerIsOn)
        {
            speed = tmpSpeed;
        }
        else
        {
            speed = 0;
        }

        // Distance moved this frame; for example, tmpSpeed 2 at 0.02 s per frame gives 0.04 units.
        float Step = speed * Time.deltaTime;

        // MoveTowards lands exactly on its target, and Unity's Vector3 == allows tiny differences,
        // so reaching an end reverses the direction on the next frame.
        if (transform.position == point1.position)
        {
            p1 = true;
            p2 = false;
        }

        if (transform.position == point2.position)
        {
            p2 = true;
            p1 = false;
        }

        if (p1 && !p2)
        {
            transform.position = Vector3.MoveTowards(transform.position, point2.position, Step);
        }

        if (p2 && !p1)
        { 
            transform.position = Vector3.MoveTowards(transform.position, point1.position, Step);
        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            playerIsOn = true;
            // Parenting makes the player move with the platform; leaving the trigger clears the
            // parent.
            other.gameObject.transform.SetParent(transform);
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            playerIsOn = false;
            other.gameObject.transform.SetParent(null);
        }
    }

}
