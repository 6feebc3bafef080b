/*
 * Acts as a reusable projectile that resets itself each time it is enabled: it returns to origin,
 * turns its collider, sprite and trail back on, plays a launch sound and takes its direction from
 * the player's facing. FixedUpdate moves it until it touches something tagged WeakPoint, Trigger
 * or Wall. That contact stops it and starts Explode, which hides it, plays the explosion and
 * deactivates the object two seconds later.
 */
using UnityEngine;
using System.Collections;

public class FireBall : MonoBehaviour
{    

    public float speed;
    
    //Sprite and partyicle
    public PlayerControl playerfaceing;
    public Vector3 origin;
    public SpriteRenderer spriti;
    public ParticleSystem trail;
    public ParticleSystem explosion;
    private BoxCollider2D boxi;

    //Sounds
    public AudioClip s_fireOut;
    public AudioClip s_fireHit;

    void Awake()
    {
        // Cached here because Awake runs before the first OnEnable, which already needs the
        // collider.
        boxi = GetComponent<BoxCollider2D>();
    }

    void OnEnable()
    {
        //Colider on
        boxi.enabled = true;

        //Sound Start
        if (GameMaster.isSoundOn == 0)
        {
            GetComponent<AudioSource>().clip = s_fireOut;
            GetComponent<AudioSource>().Play();
        }

        //Update Origin
        transform.position = origin;

        //Sprite on again
        spriti.enabled = true;
        trail.Play();

        if (playerfaceing.facingRight == true)
        {
            // Speed is added straight to the position each physics step with no time scaling, so
            // 0.84 means 0.84 units per step.
            speed = 0.84f;
        }
        else
        {
            speed = -0.84f;

        }
    }

    void FixedUpdate()
    {
         transform.position = transform.position + new Vector3(speed, 0f, 0f);
       
    }

   

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "WeakPoint")
        {
            speed = 0;
            
           StartCoroutine(Explode());
        }
        if (other.gameObject.tag == "Trigger")
        {
            speed = 0;

            StartCoroutine(Explode());
        }
        if (other.gameObject.tag == "Wall")
        {
            speed = 0;
            StartCoroutine(Explode());
        }
    }

    private IEnumerator Explode()
    {
        //Sound on
        if (GameMaster.isSoundOn == 0)
        {
            GetComponent<AudioSource>().clip = s_fireHit;
            GetComponent<AudioSource>().Play();
        }

        //Colider off
        boxi.enabled = false;

        //Sprite off
        spriti.enabled = false;
        trail.Stop();
        explosion.Play();

        yield return new WaitForSeconds(2f);

        // The next SetActive(true) runs OnEnable again, which resets the fireball.
        gameObject.SetActive(false);
    }




}
