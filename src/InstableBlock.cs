using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Random=UnityEngine.Random;

public class InstableBlock : MonoBehaviour
{
	public BlockTrigger triggi;
    public float spawnTime;
    public float fallTime;

    public BoxCollider2D boxi;
    public BoxCollider2D boxo;

    bool canTrig;

    Vector3 origPos;

    Animator anim;


    // Use this for initialization
    void Start ()
    {
    	canTrig = true;

    	anim = GetComponent<Animator> ();
    	origPos = transform.position;
    }
    
    // Update is called once per frame
    void Update ()
    {
    	// triggered is cleared here and canTrig stays false until respawn ends, so one step starts
    	// only one Fall cycle.
    	if (triggi.triggered && canTrig == true) //trigger
    	{
    		canTrig = false;
    		triggi.triggered = false;
    		StartCoroutine (Fall ());
    	}
    }

    IEnumerator Fall ()
    {
    	anim.SetTrigger ("shake");

    	yield return new WaitForSeconds (fallTime);

    	// Letting physics take over makes the block drop after the shake has run for fallTime
    	// seconds.
    	GetComponent<Rigidbody2D> ().isKinematic = false;

    	yield return new WaitForSeconds (0.4f);

    	boxi.enabled = false;
    	boxo.enabled = false;



    	yield return new WaitForSeconds (spawnTime);

    	// The block goes kinematic again and loses its fall speed before it is moved back, so physics
    	// cannot drag it away from origPos.
    	GetComponent<Rigidbody2D> ().isKinematic = true;
    	GetComponent<Rigidbody2D> ().velocity = Vector2.zero;

    	transform.position = origPos;

    	anim.SetTrigger ("spawn");

    	boxi.enabled = true;
    	boxo.enabled = true;

    	yield return new WaitForSeconds (0.3f);
         
         canTrig = true; 
         // Steps made during the respawn are dropped so they don't start an immediate new fall.
         triggi.triggered = false; 
     }

 
}
