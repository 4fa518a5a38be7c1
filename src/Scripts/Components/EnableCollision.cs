/*
 * Judges a landing when the player hits this platform during SWINGING. A contact no more than 0.15
 * below the top edge and at most 0.01 past the right edge gives WAITING, scored perfect or normal.
 * Any other hit gives DEAD with a dust burst.
 */
using UnityEngine;


public class EnableCollision : MonoBehaviour {
	
	private GameManager gameManager;
	
	private ContactPoint2D contact0;
	private ContactPoint2D contact1;
	private ContactPoint2D contactToUse;

	[HideInInspector]
	public bool useColliderSizeForDetection;
	private float extra;


	void Awake(){
		// Requires GameManager.instance to be assigned before this Awake runs.
		gameManager = GameManager.instance;
	}

	private void OnTriggerExit2D(Collider2D other) {
		if(other.tag == "Player"){
			// Once the player leaves the trigger, the platform becomes solid, so later contacts
			// arrive as collisions.
			gameObject.GetComponent<Collider2D>().isTrigger = false;
		}
	}
	
	void OnCollisionEnter2D(Collision2D col){
		if(gameManager.playing){
			if(gameManager.gameState == GameManager.GameState.SWINGING){
				if(col.collider.gameObject.tag == "Player"){
					// The first and last contacts are compared; if the first faces exactly left,
					// the side was hit and the last contact is judged instead.
					contact0 = col.contacts[0];
					contact1 = col.contacts[col.contacts.Length - 1];

					// collision is on corner
					if(contact0.normal == new Vector2(-1, 0)){
						contactToUse = contact1;
					} else {
						contactToUse = contact0;
					}

					if(useColliderSizeForDetection) {
						extra = gameObject.GetComponent<BoxCollider2D>().size.y / 2;
					} else {
						extra = transform.localScale.y / 2;
					}

					if(transform.position.y + extra <= contactToUse.point.y + 0.15f){
						if(contactToUse.point.x <= transform.position.x + (transform.localScale.x / 2) + 0.01f){
							// A landing is perfect when the contacts' midpoint lies within their
							// own span of the centre; contacts at 1.8 and 2.2 with a centre of 2.1
							// give 0.1 ≤ 0.4.
							if(Mathf.Abs((contact0.point.x + contact1.point.x) / 2 - transform.position.x) <= (contact1.point.x - contact0.point.x)){
								gameManager.PerfectLanding(true);
								gameManager.landingSound = "character_land_perfect";
							} else {
								gameManager.PerfectLanding(false);
								gameManager.landingSound = "character_land";
							}
							
							gameManager.updateGameStateEvent.Invoke(GameManager.GameState.WAITING);
						} else {
							gameManager.updateGameStateEvent.Invoke(GameManager.GameState.DEAD);
							Player.instance.EmitDustBurst();
						}
					} else {
						gameManager.updateGameStateEvent.Invoke(GameManager.GameState.DEAD);
						Player.instance.EmitDustBurst();
					}
				}
			}
		}
	}
}
