// The scene as the Unity scene holds it, and the host's part: taps, and the contacts that the physics engine
// would report. Art is a blank placeholder: a SpriteRenderer with no sprite.
using UnityEngine;

public class Scene {
	public VeltenixFlow flow;
	public GameManager game;
	public Player player;
	public PlatformsController platforms;
	public CameraFollow cameraFollow;
	public GameObject deathCollider;
	public SwingCharacter character;

	public Scene() {
		// Empties the engine's scene, timers and clock first, so objects from an earlier Scene
		// take no part in the frames this one runs.
		Engine.Clear();
		flow = new GameObject("VeltenixFlow").AddComponent<VeltenixFlow>();
		game = new GameObject("GameManager").AddComponent<GameManager>();

		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		cameraFollow = camera.AddComponent<CameraFollow>();
		cameraFollow.followX = true;
		cameraFollow.smoothTimeX = cameraFollow.smoothTimeY = 0.2f;
		camera.AddComponent<Shake>();
		// A game reset then also calls the camera's reset.
		game.gameResetEvent.AddListener(cameraFollow.reset);
		game.backgrounds = new GameObject("Background").AddComponent<BackgroundFollow>();
		game.backgrounds.camToFollow = camera.transform;
		Child(new GameObject("Markers") { tag = "Markers" }, "Label").AddComponent<UILabel>();

		GameObject playerObject = new GameObject("Player") { tag = "Player" };
		playerObject.AddComponent<Animator>();
		playerObject.AddComponent<Rigidbody2D>();
		playerObject.AddComponent<BoxCollider2D>().size = new Vector2(0.4f, 0.8f);
		playerObject.AddComponent<SmoothMoveTo>();
		Child(playerObject, "CoinPickUpCollider").AddComponent<Collider2D>().isTrigger = true;
		// Player goes on after Animator and Rigidbody2D because its Awake runs inside AddComponent
		// and picks them up with GetComponent. A component added later would leave that field
		// null.
		player = playerObject.AddComponent<Player>();
		player.walkDust = Child(playerObject, "WalkDust").AddComponent<ParticleSystem>();
		player.dustBurst = Child(playerObject, "DustBurst").AddComponent<ParticleSystem>();
		player.ropeGenerator = new GameObject("RopeGenerator");
		player.ropeGenerator.AddComponent<RopeGenerator>();
		cameraFollow.player = playerObject;

		platforms = new GameObject("Platforms").AddComponent<PlatformsController>();
		// Platform0 is the start and Platform1 the first target. The third sits far off screen as
		// the one spare that PlatformsController.reset puts in its queue.
		Vector3[] positions = { new Vector3(0, -2, 0), new Vector3(4, -2.5f, 0), new Vector3(-100, -100, 0) };
		platforms.platforms = new GameObject[positions.Length];
		for (int i = 0; i < positions.Length; i++) {
			GameObject platform = platforms.platforms[i] = new GameObject("Platform" + i);
			platform.transform.position = positions[i];
			// Platform uses localScale as its size, so Platform0's top middle is (0, -2 + 0.5 * 4)
			// = (0, 0).
			platform.transform.localScale = new Vector3(2, 4, 1);
			platform.AddComponent<Platform>();
			platform.AddComponent<BoxCollider2D>();
			platform.AddComponent<EnableCollision>();
			platform.AddComponent<SpriteRenderer>();
		}
		GameObject dummy = platforms.dummyPlatform = new GameObject("DummyPlatform");
		dummy.AddComponent<DummyPlatform>();
		dummy.AddComponent<SmoothMoveTo>();
		dummy.AddComponent<SpriteRenderer>();
		platforms.middleMarker = new GameObject("MiddleMarker");
		GameObject markerLight = Child(platforms.middleMarker, "Light");
		markerLight.AddComponent<Animator>();
		markerLight.AddComponent<ParticleSystem>();

		GameObject coin = new GameObject("Coin");
		coin.AddComponent<Animator>();
		coin.AddComponent<Collider2D>().isTrigger = true;
		coin.AddComponent<SpriteRenderer>();
		coin.AddComponent<Rigidbody2D>();
		Child(coin, "Sparkle").AddComponent<ParticleSystem>();
		platforms.coin = coin.AddComponent<Coin>();

		deathCollider = new GameObject("DeathCollider");
		deathCollider.transform.position = new Vector3(0, -10, 0);
		deathCollider.AddComponent<BoxCollider2D>();
		deathCollider.AddComponent<DeathCollider>();

		character = new SwingCharacter { characterPrefab = new GameObject("CharacterArt") };
		character.characterPrefab.AddComponent<SpriteRenderer>();
		// Runs one frame, in which Start runs on every behaviour: the platforms' start positions
		// are stored and Player takes GameManager.instance.
		Engine.Frame();
	}

	/// <summary>
	/// The child takes its name as its tag, which is how PickUpCoin finds the pickup collider.
	/// </summary>
	static GameObject Child(GameObject parent, string name) {
		GameObject child = new GameObject(name) { tag = name };
		child.transform.parent = parent.transform;
		return child;
	}

	public void RunUntil(GameManager.GameState state) {
		// Stops after 500 frames, 10 seconds at Engine.step, without failing, so the caller must
		// check gameState itself.
		for (int i = 0; i < 500 && game.gameState != state; i++) Engine.Frame();
	}

	public void Tap() {
		// Engine.Frame empties Input.down at its end, so the press counts as a button down for
		// exactly this one frame.
		Input.Press(0);
		Engine.Frame();
	}

	public static ContactPoint2D Contact(float x, float y, float normalX, float normalY) {
		return new ContactPoint2D { point = new Vector2(x, y), normal = new Vector2(normalX, normalY) };
	}

	public void Touch(GameObject target, params ContactPoint2D[] contacts) {
		// Calls OnCollisionEnter2D on each component of target that has it, as if the player's
		// collider had struck it.
		target.SendMessage("OnCollisionEnter2D", new Collision2D { collider = player.GetComponent<Collider2D>(), contacts = contacts });
	}

	// the point at fractions of the next platform's width and height
	Vector3 OnTarget(float xFraction, float yFraction) {
		return platforms.LastPlatform.GetComponent<Platform>().GetPlayerPosition(xFraction, yFraction);
	}

	// both feet on the next platform's top
	public void Land(float offset) {
		// After PlatformsController.reset, Platform1 is the target at (4, -2.5) and its top middle
		// is (4, -0.5). Land(0.3) then puts the feet at (4.3, -0.5) and the contacts at x 4.1 and
		// 4.5, both with an upward normal.
		Vector3 feet = OnTarget(0.5f, 1) + new Vector3(offset, 0, 0);
		player.transform.position = feet;
		Touch(platforms.LastPlatform, Contact(feet.x - 0.2f, feet.y, 0, 1), Contact(feet.x + 0.2f, feet.y, 0, 1));
	}

	// into the next platform's left side
	public void HitSide() {
		Vector3 corner = OnTarget(0, 1);
		// For Platform1 at its start the corner is (3, -0.5) and the player goes to (2.8, -1.5).
		// The contacts lie on the left face at y -1.5 and -1.1, with normals pointing left.
		player.transform.position = corner + new Vector3(-0.2f, -1, 0);
		Touch(platforms.LastPlatform, Contact(corner.x, corner.y - 1, -1, 0), Contact(corner.x, corner.y - 0.6f, -1, 0));
	}

	public void WalkOff() {
		Touch(deathCollider);
	}

	public void PickUpCoin() {
		// Hands the coin the player's pickup trigger as the other collider.
		platforms.coin.gameObject.SendMessage("OnTriggerEnter2D", GameObject.FindWithTag("CoinPickUpCollider").GetComponent<Collider2D>());
	}
}
