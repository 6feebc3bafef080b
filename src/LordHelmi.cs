/*
 * Checks the weak point's hit flags each frame, and a fire or player hit clears its flag and calls
 * Dead. Dead stops the walker, plays the sound when GameMaster.isSoundOn is 0, shakes the camera
 * and turns the collider off while "die" plays. It then removes the weak point after 0.2s and the
 * enemy after 2.4s.
 */
using System;
using UnityEngine;
using Random=UnityEngine.Random;

public class LordHelmi : MonoBehaviour
{
    Animator anim;

    EnemyWalker walki;

    BoxCollider2D boxo;

	public WeakPointScript wp;

    public GameObject wpObj;

    bool cannotsound;

    
	// Use this for initialization
	void Start ()
    {
        anim = GetComponent<Animator> ();

        walki = GetComponent<EnemyWalker> ();

        boxo = GetComponent<BoxCollider2D> ();
		
	}
    
    // Update is called once per frame
    void Update ()
    {
		if (wp.hitFire)
    	{
    		wp.hitFire = false;
    		Dead ();
    	}

    	if (wp.hitPlayer)
    	{
    		wp.hitPlayer = false;
    		Dead ();
    	}
	}

    void Dead ()
    {
        walki.useEdgeDetection = false;
        if (GameMaster.isSoundOn == 0)
        {
            if (cannotsound == false)
            {
                // This flag keeps the sound from replaying when Dead runs more than once.
                cannotsound = true;
                GetComponent<AudioSource> ().Play ();
            }
        }
        CameraFollow.ShakeCamera (0.2f, 0.3f);
    	walki.walkSpeed = 0;
    	Destroy (wpObj, 0.2f);

    	anim.SetTrigger ("die");

    	boxo.enabled = false;

    	Destroy (gameObject, 2.4f);
    }
}
