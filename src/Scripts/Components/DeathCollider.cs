/*
 * Kills the player on contact while walking; raising SWINGING first makes that state's handler run
 * before DEAD.
 */
using UnityEngine;

public class DeathCollider : MonoBehaviour {

	void OnCollisionEnter2D(Collision2D col){
		GameManager gm = GameManager.instance;
		if(gm.playing && gm.gameState == GameManager.GameState.WALKING){
			if(col.collider.gameObject.tag == "Player"){
				gm.updateGameStateEvent.Invoke(GameManager.GameState.SWINGING);
				gm.updateGameStateEvent.Invoke(GameManager.GameState.DEAD);
			}
		}
	}
}
