/*
 * Cycles a fixed set of platform objects. LastPlatform is the target ahead, SecondToLastPlatform
 * the one behind it, and the others wait in a queue. reset puts every platform back at the
 * position Start recorded, so Start must run first. PlaceNewPlatform moves the target onto the
 * dummy platform's spot and places the middle marker and the coin over the gap.
 * AttachPlatformToGroup then shifts the pair forward and recycles the platform left behind.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlatformsController : MonoBehaviour {

	public static PlatformsController Instance;

	// the start platform, the first target, then the spare ones
	public GameObject[] platforms;
	public GameObject dummyPlatform;
	public GameObject middleMarker;
	public Coin coin;
	public int coinValue = 1;
	public float minXDistance = 0.5f;
	public float maxXDistance = 2f;
	public float maxYDistance = 1f;
	public float fixedYDistance = 2f;

	[HideInInspector]
	public GameObject FirstPlatform;
	[HideInInspector]
	public GameObject SecondToLastPlatform;
	[HideInInspector]
	public GameObject LastPlatform;

	private Vector3[] startPositions;
	// platforms out of use, the one out of use longest first
	private Queue<GameObject> unusedPlatforms = new Queue<GameObject>();

	void Awake(){
		Instance = this;
	}

	void Start(){
		FirstPlatform = platforms[0];
		startPositions = new Vector3[platforms.Length];
		for(int i = 0; i < platforms.Length; i++){
			startPositions[i] = platforms[i].transform.position;
		}
	}

	public void reset(){
		unusedPlatforms.Clear();
		for(int i = 0; i < platforms.Length; i++){
			platforms[i].transform.position = startPositions[i];
			// Every platform takes the first platform's scale, undoing any dummy size copied in by
			// PlaceNewPlatform.
			platforms[i].transform.localScale = FirstPlatform.transform.localScale;
			if(i > 1){
				unusedPlatforms.Enqueue(platforms[i]);
			}
		}
		SetPlatformsToTriggers(false);
		SecondToLastPlatform = platforms[0];
		LastPlatform = platforms[1];

		dummyPlatform.transform.position = LastPlatform.transform.position;
		dummyPlatform.transform.localScale = LastPlatform.transform.localScale;

		coin.transform.position = new Vector3(-1000f, -1000f, 0f);
		coin.isSpawned = false;
	}

	public void PlaceNewPlatform(){
		LastPlatform.transform.position = dummyPlatform.transform.position;
		LastPlatform.transform.localScale = dummyPlatform.transform.localScale;

		Platform target = LastPlatform.GetComponent<Platform>();
		middleMarker.transform.position = target.GetPlayerPosition(0.5f, 1);

		Vector3 gapStart = SecondToLastPlatform.GetComponent<Platform>().GetAttachPoint();
		Vector3 gapEnd = target.GetPlayerPosition(0, 1);
		// With both platforms at their start positions, the attach point is (1, 0) and the
		// target's top-left is (3, -0.5), so the coin goes to (2, 1.5).
		coin.SpawnAt(new Vector3((gapStart.x + gapEnd.x) / 2, gapStart.y + 1.5f, 0f));
	}

	public void AttachPlatformToGroup(){
		// Enqueued before the Dequeue below, so the queue is never empty when Dequeue runs.
		unusedPlatforms.Enqueue(SecondToLastPlatform);
		SecondToLastPlatform = LastPlatform;
		LastPlatform = unusedPlatforms.Dequeue();
		dummyPlatform.GetComponent<DummyPlatform>().PlaceAndMove();
	}

	public void SetPlatformsToTriggers(bool value){
		foreach(GameObject platform in platforms){
			platform.GetComponent<Collider2D>().isTrigger = value;
		}
	}
}
