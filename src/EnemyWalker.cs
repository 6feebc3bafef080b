/*
 * Moves an enemy sideways every physics step and turns it around when it meets a wall or, if edge
 * detection is enabled, when no ground lies ahead. Update casts lines from the body to the sensor
 * transforms against the "Ground" layer and calls Flip, which toggles facingRight and mirrors the
 * sprite. FixedUpdate then uses facingRight to pick the direction.
 */
using UnityEngine;

public class EnemyWalker : MonoBehaviour
{



    public float fallSpeed;
    public float walkSpeed;
    private bool facingRight;

    public Transform groundSensor;
    public bool grounded;
    public Transform wallSensor;
    public bool wallDetected;
    public Transform edgeSensor;
    public bool edgeDetected;
    public bool useEdgeDetection;
    public bool isDead = false;

    void Start()
    {

        
    }

    void Update()
    {
        if (isDead == false)
        {
            // Shifting 1 by the layer index builds a mask that hits only that layer; once isDead
            // is set, the last results stay stored and Flip ignores them.
            wallDetected = Physics2D.Linecast(transform.position, wallSensor.position, 1 << LayerMask.NameToLayer("Ground"));
            edgeDetected = Physics2D.Linecast(transform.position, edgeSensor.position, 1 << LayerMask.NameToLayer("Ground"));
        }

        if (wallDetected == true)
        {
            Flip();
      
        }

        if (edgeDetected == false && useEdgeDetection == true)
        {
            Flip();
            
        }
       

      


    
    }
    
    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime gives the fixed step, so walkSpeed 2 with a 0.02 step
        // moves 0.04 units.
        float moveStep = walkSpeed * Time.deltaTime;

        if (facingRight == true)
        {
            transform.position = transform.position + new Vector3(moveStep, 0f, 0f);
        }
        else
        {
            transform.position = transform.position + new Vector3(-moveStep, 0f, 0f);
        }

    }

    void Flip()
    {
        if (isDead == false)
        {
            facingRight = !facingRight;
            Vector3 flip = transform.localScale;
            flip.x *= -1;
            transform.localScale = flip;
        }
    }

}
