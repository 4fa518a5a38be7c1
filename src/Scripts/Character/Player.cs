/*
 * Drives the player object. While GameManager is playing and in WALKING, each frame moves it right
 * by walkSpeed times the frame time, and a tap raises SWINGING through the manager's state event.
 * Swing hangs the body on a new hinge at the rope generator's position and hands it to physics;
 * reset undoes that and puts the body on a platform's top middle. SetAnimation plays the clip for
 * the current state and runs the walk dust only while walking. Start needs GameManager.instance to
 * be set already.
 */
using UnityEngine;

public class Player : MonoBehaviour {

	public static Player instance;
	public GameObject ropeGenerator;
	public float walkSpeed = 1f;
	public ParticleSystem walkDust;
	public ParticleSystem dustBurst;
	[HideInInspector]
	public Animator animator;
	private Rigidbody2D body;
	private GameObject characterLook;
	private GameManager gameManager;
	// one animation for each GameManager.GameState, in its order
	private string[] stateAnimations = {"Walk", "Walk", "Swing", "Land", "Dead"};

	void Awake(){
		instance = this;
		animator = GetComponent<Animator>();
		body = GetComponent<Rigidbody2D>();
	}

	void Start(){
		gameManager = GameManager.instance;
	}

	void Update(){
		if(gameManager.playing && gameManager.gameState == GameManager.GameState.WALKING){
			transform.position += new Vector3(walkSpeed * Time.deltaTime, 0f, 0f);

			if(Input.GetMouseButtonDown(0)){
				gameManager.updateGameStateEvent.Invoke(GameManager.GameState.SWINGING);
			}
		}
	}

	public void setCharacter(Character character){
		if(characterLook != null){
			Destroy(characterLook);
		}
		characterLook = Instantiate(((SwingCharacter)character).characterPrefab, transform);
	}

	public void reset(bool revive){
		PlatformsController platformsController = PlatformsController.Instance;
		// Reviving returns to the platform swung from; a fresh start goes back to the first
		// platform.
		GameObject platform = revive ? platformsController.SecondToLastPlatform : platformsController.FirstPlatform;

		DestroyHinge();
		DetachParent();
		// Kinematic, so gravity doesn't pull the body away from the spot set below.
		body.isKinematic = true;
		transform.position = platform.GetComponent<Platform>().GetPlayerPosition(0.5f, 1);

		if(revive){
			gameManager.updateGameStateEvent.Invoke(GameManager.GameState.GOING_TO_SPOT);
		} else {
			animator.Play("Idle", -1, 0);
			EmitDust(false);
		}
	}

	public void Swing(){
		gameObject.AddComponent<HingeJoint2D>().connectedAnchor = ropeGenerator.transform.position;
		body.isKinematic = false;
	}

	public void DestroyHinge(){
		HingeJoint2D hinge = GetComponent<HingeJoint2D>();
		if(hinge != null){
			Destroy(hinge);
		}
	}

	public void AttachParent(){
		transform.parent = PlatformsController.Instance.LastPlatform.transform;
	}

	public void DetachParent(){
		transform.parent = null;
	}

	public void SetAnimation(){
		animator.Play(stateAnimations[(int)gameManager.gameState], -1, 0);
		EmitDust(gameManager.gameState == GameManager.GameState.WALKING);
	}

	public void EmitDust(bool emit){
		if(emit){
			walkDust.Play();
		} else {
			walkDust.Stop();
		}
	}

	public void EmitDustBurst(){
		dustBurst.Play();
	}
}
