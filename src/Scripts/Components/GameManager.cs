/*
 * Runs each round as a state machine: other components raise states on updateGameStateEvent, and
 * OnGameStateChanged records each one and reacts. GOING_TO_SPOT prepares the next platform and
 * passes straight to WALKING, where a rope grows. SWINGING starts the swing. WAITING scores the
 * landing and walks the player onto the platform. DEAD shakes the camera and ends the run half a
 * second later. The play, reset and revive overrides start, rebuild and resume a run.
 */
using UnityEngine;
using System.Collections;

public class GameManager : VeltenixFlowImplementation {

	public static GameManager instance;
	public int currentHighScore { get; private set; }
	public int currentDailyBest { get; private set; }
	private PlatformsController platformsController;
	private Player player;
	[HideInInspector]
	public GameState gameState;
	/// <summary>
	/// Listeners run synchronously, so a state raised from inside a handler is fully processed
	/// before the outer handler continues.
	/// </summary>
	public GameStateEvent updateGameStateEvent = new GameStateEvent();
	public UnityEngine.Events.UnityEvent gameResetEvent = new UnityEngine.Events.UnityEvent();
	public BackgroundFollow backgrounds;
	[HideInInspector]
	public int scoreAmount = 1;
	[HideInInspector]
	public bool playing;
	private int currentScore;
	private bool shownHighScore;
	private bool shownDailyBest;
	private bool brokeHighScore;
	private bool brokeDaily;
	private Vector3 attachPoint = Vector3.zero;
	private GameObject markers;
	private UILabel markerLabel;
	/// <summary>
	/// Set by EnableCollision just before it raises WAITING.
	/// </summary>
	public string landingSound = "landing";
	private Shake cameraShake;
	public float walkingTimestamp;
	private bool stepSoundSwitch;

	public enum GameState {GOING_TO_SPOT, WALKING, SWINGING, WAITING, DEAD}

	public class GameStateEvent : UnityEngine.Events.UnityEvent<GameState> {}
	
	//-----------------ARTIKFLOW COMMUNICATION------------------
	//setPlay simply starts the game
	public override void play(){
		playing = true;
		// playing is set first so the GOING_TO_SPOT handler places a new platform; the coin
		// listener is cleared before it is added, so repeated plays do not stack it.
		updateGameStateEvent.Invoke(GameState.GOING_TO_SPOT);
		platformsController.coin.CoinPickedUp.RemoveAllListeners();
		platformsController.coin.CoinPickedUp.AddListener(OnCoinPickUp);
	}

	public override void reset(Character character){
		//VeltenixFlow takes care of state
		playing = false;
		// The records come from the save system and the current score from VeltenixFlow; the
		// per-run flags are cleared so markers and sounds can fire again.
		currentHighScore = SaveGameSystem.instance.getHighScore();
		currentDailyBest = SaveGameSystem.instance.getDailyHighScore();
		currentScore = VeltenixFlow.instance.getScore();
		shownHighScore = false;
		shownDailyBest = false;
		brokeHighScore = false;
		brokeDaily = false;
		
		RemoveMarker();
		platformsController.reset();
		player.setCharacter(character);
		player.reset(false);
		platformsController.middleMarker.GetComponentInChildren<Animator>().Play("Off", -1, 0);
		gameResetEvent.Invoke();
		eventResetReady.Invoke();
	}

	public override void revive(){
		player.reset(true);
	}

	public override void switchSound(bool state){}
	//-----------------END ARTIKFLOW COMMUNICATION----------------

	//-------------------ARTIKFLOW COMMUNICATION ----------------
	public override void Awake() {
		instance = this;
		base.Awake ();
		updateGameStateEvent.AddListener(OnGameStateChanged);
	}

	void Start () {
		platformsController = PlatformsController.Instance;
		player = Player.instance;
		markers = GameObject.FindWithTag("Markers");
		markerLabel = markers.GetComponentInChildren<UILabel>();
		// A Markers object and a MainCamera carrying Shake must both exist, or these lookups
		// throw.
		cameraShake = GameObject.FindWithTag("MainCamera").GetComponent<Shake>();

		//If user is using French Premium and it's the first session, sets player's coins to 500
		Invoke("setFrenchCoins", 1f);

	}

	void setFrenchCoins () {
		if(VeltenixFlow.instance.configuration.storeTarget == VeltenixFlowConfiguration.StoreTarget.FRENCH_PREMIUM){
			if(SaveGameSystem.instance.getSessionCount() == 1){
				SaveGameSystem.instance.setCoins(500);
			}
		}
	}

	void Update () {
		if(VeltenixFlow.instance.configuration.storeTarget == VeltenixFlowConfiguration.StoreTarget.FRENCH_PREMIUM){
			if(playing){
				if(Input.GetKeyDown(KeyCode.Escape)){
					Application.Quit();
				}
			}
				
		}
	}
	//---------------------END ARTIKFLOW COMMUNICATION---------------

	public void die(){

		playing = false;
		// A coin still on screen is moved off to x -1000 through SpawnAt before the run finishes.
		if(platformsController.coin.isSpawned){
			platformsController.coin.SpawnAt(new Vector3(-1000f, 0f, 0f));
		}
		eventFinish.Invoke();
		
	}
	
	public void OnGameStateChanged(GameState newState){
		// Stored first so that nested state changes and SetAnimation see the new value.
		gameState = newState;
		
		if(newState == GameState.GOING_TO_SPOT){
			if(playing){
				platformsController.PlaceNewPlatform();
				platformsController.dummyPlatform.GetComponent<DummyPlatform>().ResetDummy();
				player.DetachParent();
				ResolveHighScoreIndicator();
			}
			
			player.ropeGenerator.GetComponent<RopeGenerator>().DestroyRopes();
			
			if(!playing){
				playing = true;
			}
			
			scoreAmount = 1;

			CancelInvoke("PlaySteps");
			// Calling CancelInvoke first keeps a single step loop; the WALKING handler reached
			// below restarts that loop once more.
			InvokeRepeating("PlaySteps", 0f, 0.35f);

			// Raises WALKING immediately, so by the time SetAnimation runs at the end of this
			// call, gameState is already WALKING.
			SetWalkingState();
		} else if(newState == GameState.WALKING){
			walkingTimestamp = Time.time;
			// The rope hangs over the second-to-last platform's attach point at height 3, and a
			// segment is added every 0.2 s until SWINGING cancels it.
			attachPoint = platformsController.SecondToLastPlatform.GetComponent<Platform>().GetAttachPoint();
			player.ropeGenerator.transform.position = new Vector3(attachPoint.x, 3f, -0.6f);
			player.ropeGenerator.GetComponent<RopeGenerator>().showTheRope();
			player.ropeGenerator.GetComponent<RopeGenerator>().ropeVisible = true;
			
			InvokeRepeating("newRopeSegment", 0f, 0.2f);
			
			CancelInvoke("PlaySteps");
			InvokeRepeating("PlaySteps", 0f, 0.35f);
		} else if(newState == GameState.SWINGING){
			CancelInvoke("PlaySteps");
			CancelInvoke("newRopeSegment");
			player.Swing();
			Audio.instance.playName("character_swing");
		} else if(newState == GameState.WAITING){
			player.ropeGenerator.GetComponent<RopeGenerator>().hideTheRope();
			player.DestroyHinge();
			player.AttachParent();
			platformsController.SetPlatformsToTriggers(false);
			
			if(platformsController.coin.isSpawned){
				platformsController.coin.MissedCoin();
			}
			
			Audio.instance.playName(landingSound);
			
			// The score is added before currentScore is re-read, so ResolveScoreSound compares the
			// updated total.
			eventAddScore.Invoke(scoreAmount);
			currentScore = VeltenixFlow.instance.getScore();
			ResolveScoreSound();
			
			RemoveMarker();
			player.ropeGenerator.GetComponent<RopeGenerator>().DestroyRopes();
			
			// This local hides the attachPoint field, which keeps its value from WALKING.
			Vector3 attachPoint = platformsController.LastPlatform.GetComponent<Platform>().GetPlayerPosition(0.5f, 1);
			float delta = Mathf.Abs(player.transform.position.x - attachPoint.x);

			// Closer landings get a larger value: a gap of 0.5 gives 2, 0.4 gives 2.5, and any gap
			// of 0.8 or more gives 1.5; AttachPlatform runs when the move ends.
			if(delta < 0.8f){
				delta = 1/delta;
				
			} else {
				delta = 1.5f;
			}

			player.GetComponent<SmoothMoveTo>().Move(player.transform.position, attachPoint, AttachPlatform, delta, 1);
		} else if(newState == GameState.DEAD){
			cameraShake.StartShake();
			Audio.instance.playName("character_hit");
			
			player.DestroyHinge();
			Invoke("die", 0.5f);
		}
		
		player.SetAnimation();
	}
	
	public void SetWalkingState(){
		updateGameStateEvent.Invoke(GameState.WALKING);
	}
	
	public void AttachPlatform(){
		// The Wait animation starts at once, while CallAttachPlatform adds the platform to the
		// group 0.2 s later.
		StartCoroutine(CallAttachPlatform());
		player.animator.Play("Wait", -1, 0);
		player.EmitDust(false);
	}
	
	private void newRopeSegment(){
		player.ropeGenerator.GetComponent<RopeGenerator>().InsertRopeSegment(new Vector3(player.transform.position.x + .15f, player.transform.position.y - .16f, 0));
	}
	
	private void OnCoinPickUp(){
		eventAddCoins.Invoke(platformsController.coinValue);
		Audio.instance.playName("get_coin");
	}
	
	public void PerfectLanding(bool wasPerfect){
		
		if(wasPerfect){
			// Doubles the next landing's points and plays the middle marker's perfect-landing
			// animation and particles.
			scoreAmount = 2;
			platformsController.middleMarker.GetComponentInChildren<Animator>().Play("OnPerfectLanding", -1, 0);
			platformsController.middleMarker.GetComponentInChildren<ParticleSystem>().Play();
		} else {
			scoreAmount = 1;
			platformsController.middleMarker.GetComponentInChildren<Animator>().Play("Off", -1, 0);
		}
	}
	
	private void ResolveHighScoreIndicator(){
		//if there was a highscore in first place... and not first time game is ever played
		if(currentHighScore != 0){
			if(currentScore == currentHighScore - 1){
				if(!shownHighScore){
					shownHighScore = true;
					if(VeltenixFlow.instance.configuration.storeTarget == VeltenixFlowConfiguration.StoreTarget.FRENCH_PREMIUM){
						//French code	 
						PlaceMarker(Language.get("StartScreen.BestScore", true));
					} else {
						PlaceMarker("CURRENT HIGHSCORE");
					}		
				}
			} else if (currentScore == currentDailyBest-1) {
				if(!shownDailyBest){
					shownDailyBest = true;
					if(VeltenixFlow.instance.configuration.storeTarget == VeltenixFlowConfiguration.StoreTarget.FRENCH_PREMIUM){
							//French code
							PlaceMarker(string.Empty);
					} else {
						PlaceMarker("DAILY BEST");							 
					}

				}
			}
		}
			
	}
	
	void PlaceMarker(string labelText){
		markers.transform.position = new Vector3(platformsController.LastPlatform.transform.position.x, platformsController.LastPlatform.transform.position.y + 6f, 0);
		markerLabel.text = labelText;
	}
	
	private void RemoveMarker(){
		markers.transform.position = new Vector3(-1000f, 0f, 0f);
	}
	
	void ResolveScoreSound(){
		// The high score is checked first; each sound plays at most once per run, and a record of
		// 0 never triggers it.
		if(currentScore > currentHighScore && currentHighScore != 0 && !brokeHighScore){
			Debug.Log("*****************BROKE HIGHSCORE");
			brokeHighScore = true;
			Audio.instance.playName("break_high_score");
		} else if (currentScore > currentDailyBest && currentDailyBest != 0 && !brokeDaily){
			brokeDaily = true;
			Audio.instance.playName("break_high_score");
		}
	}
	
	void PlaySteps(){
		
		// Alternates the two step sounds on each call, every 0.35 s while the loop runs.
		if(stepSoundSwitch){
			stepSoundSwitch = false;
			Audio.instance.playName("character_step_1");
		} else if(!stepSoundSwitch) {
			stepSoundSwitch = true;
			Audio.instance.playName("character_step_2");
		}
	}
	
	IEnumerator CallAttachPlatform(){
		yield return new WaitForSeconds(0.2f);
		platformsController.AttachPlatformToGroup();
	}

}
