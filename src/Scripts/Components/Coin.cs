/*
 * A single reusable coin. Awake hides it off screen, and SpawnAt shows it at a point. Touching a
 * collider tagged CoinPickUpCollider collects it and raises CoinPickedUp. MissedCoin lets it drop
 * away with an animation. isSpawned tells callers whether the coin is still live.
 */
using UnityEngine;

public class Coin : MonoBehaviour {

	[HideInInspector]
	public bool isSpawned;
	[HideInInspector]
	public UnityEngine.Events.UnityEvent CoinPickedUp = new UnityEngine.Events.UnityEvent();
	private Animator coinAnimator;
	private Collider2D coinCollider;
	private SpriteRenderer coinSprite;
	private ParticleSystem coinPS;
	private Rigidbody2D rigidbody;

	void Awake(){
		coinAnimator = GetComponent<Animator>();
		coinCollider = GetComponent<Collider2D>();
		coinSprite = GetComponent<SpriteRenderer>();
		coinPS = GetComponentInChildren<ParticleSystem>();
		rigidbody = GetComponent<Rigidbody2D>();
		
		coinCollider.enabled = false;
		coinSprite.enabled = false;
		transform.position = new Vector3(-1000f, -1000f, 0f);
	}
	
	public void SpawnAt(Vector3 pos){
		transform.position = pos;
		
		coinCollider.enabled = true;
		coinSprite.enabled = true;
		coinAnimator.Play("CoinSpawn", -1, 0f);
		isSpawned = true;
		// Kinematic, so it stays where it was placed until it is missed.
		rigidbody.isKinematic = true;
	}
	
	void OnTriggerEnter2D(Collider2D other) {
		if(other.tag == "CoinPickUpCollider"){
			CoinPickedUp.Invoke();
			coinCollider.enabled = false;
			coinSprite.enabled = false;
			coinPS.Play();
			isSpawned = false;
		}
	}
	
	public void MissedCoin(){
		coinAnimator.Play("CoinMissed", -1, 0f);
		// Turning kinematic off hands the coin to physics; the sprite stays visible while
		// CoinMissed plays.
		rigidbody.isKinematic = false;
		coinCollider.enabled = false;
		isSpawned = false;
	}
}
