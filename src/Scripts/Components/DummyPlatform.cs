/*
 * Places this platform at a random spot beyond the last platform and raises it from 4 units below
 * with SmoothMoveTo. Shortly after the move ends, it switches the game to GOING_TO_SPOT.
 * ResetDummy parks it far off to the left between uses.
 */
using UnityEngine;
using System.Collections;

public class DummyPlatform : MonoBehaviour {

	private SpriteRenderer spriteRenderer;
	private PlatformsController platformsController;

	private float xRnd;
	private float yRnd;
	private float pX;
	private float pY;
	
	private Vector3 offWorldPosition = new Vector3(-10000, 0, 0);
	
	void Start () {
		platformsController = PlatformsController.Instance;
	}
	
	void GetScaleValues(){
		transform.localScale = platformsController.FirstPlatform.transform.localScale;
	}

	Vector3 SetRandomPosition(){
		// x starts at the second-to-last platform's attach point plus the last platform's width; y
		// is always 0 here.
		Vector3 lastPlatformPosition = platformsController.SecondToLastPlatform.GetComponent<Platform>().GetAttachPoint();
		Vector3 attachPoint = new Vector3(lastPlatformPosition.x + platformsController.LastPlatform.transform.localScale.x, 0f, 0f);
		
		xRnd = Random.Range(platformsController.minXDistance , platformsController.maxXDistance);
		yRnd = Random.Range(0 , platformsController.maxYDistance);
		
		// For example, attach x 5, own width 2 and a gap of 1.5 give x 7.5; y drops below 0 by
		// fixedYDistance plus up to maxYDistance.
		pX = attachPoint.x + (transform.localScale.x / 2) + xRnd;
		pY = attachPoint.y - platformsController.fixedYDistance - yRnd;
		
		return new Vector3(pX, pY, 0);
	}
		
	public void PlaceAndMove(){
		
		transform.localScale = platformsController.FirstPlatform.transform.localScale;
		
		Vector3 dest = SetRandomPosition();
		Vector3 start = new Vector3(dest.x, dest.y - 4f, 0);
		
		
		GetComponent<SmoothMoveTo>().Move(start, dest, SetGoToSpotState, 4f, 5);
	}
	
	public void ResetDummy(){
		transform.position = offWorldPosition;
	}
	
	public void SetGoToSpotState(){
		// Delays by 0.1 s after the move completes; Invoke finds GoTo by name, so that name must
		// stay.
		Invoke("GoTo", 0.1f);
	}
	
	public void GoTo(){
		GameManager.instance.updateGameStateEvent.Invoke(GameManager.GameState.GOING_TO_SPOT);
	}
	
	private void DoNothing(){}
	
	IEnumerator CallMove(Vector3 startPosition, Vector3 finalPosition){
		yield return new WaitForSeconds(0.5f);
		GetComponent<SmoothMoveTo>().Move(startPosition, finalPosition, DoNothing, 1.2f, 1);
	}
}
