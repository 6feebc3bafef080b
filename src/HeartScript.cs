/*
 * A heart pickup that is thrown upward with a random sideways push when enabled and can be
 * collected only after half a second. When the Player-tagged object touches it, it hides itself,
 * plays its pickup animation and sound, raises the player's health once, and destroys itself 0.6
 * seconds later.
 */
using UnityEngine;

public class HeartScript : MonoBehaviour 
{

	public bool canPickUp;
	private PlayerHealth pHealth;
	private Animator anim;
	private SpriteRenderer spriti;
	private CircleCollider2D circi;

	public GameObject heartsprite;

	void OnEnable ()
	{
		spriti = GetComponent<SpriteRenderer> ();
		circi = GetComponent<CircleCollider2D> ();
		anim = GetComponent<Animator> ();
		Invoke ("EnableCollis", 0.5f);
		GetComponent<Rigidbody2D> ().AddForce (new Vector2 (Random.Range (-300, 300), 800));
		
		pHealth = GameObject.Find ("Player").GetComponent<PlayerHealth> ();
		

	}
	
	void EnableCollis ()
	{
		canPickUp = true;
	}

	void Update () 
	{

	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.gameObject.tag == "Player" && canPickUp) {
			canPickUp = false;
			circi.enabled = false;
			spriti.enabled = false;
			heartsprite.SetActive (true);
			anim.SetTrigger ("pu");
			if (GameMaster.isSoundOn == 0) {
				GetComponent<AudioSource>().Play ();
			} 
            GetComponent<Rigidbody2D> ().isKinematic = true;
			pHealth.HealthUp ();
			Destroy (gameObject, 0.6f);
		}
	}
}
