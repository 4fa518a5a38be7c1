/*
 * Drives whole games through a Scene with simulated taps, landings, contacts, key presses and
 * elapsed engine time, then checks state, score, coins, sounds and markers. CameraFollow,
 * BackAndForth and CounterScale are tested alone on a cleared engine. Play builds a scene, seeds
 * the saved scores and store target, then resets and starts the flow. The tests share static
 * singletons such as SaveGameSystem.instance and Audio.instance, so parallel runs are turned off.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static GameManager.GameState;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	/// <summary>
	/// store = 0 is REGULAR, the enum's first member; the scores are written after the scene exists
	/// and before reset, so the run starts from them.
	/// </summary>
	static Scene Play(int highScore = 0, int dailyBest = 0, VeltenixFlowConfiguration.StoreTarget store = 0) {
		Scene s = new Scene();
		s.flow.configuration.storeTarget = store;
		SaveGameSystem.instance.highScore = highScore;
		SaveGameSystem.instance.dailyHighScore = dailyBest;
		s.flow.reset(s.character);
		s.flow.play();
		return s;
	}

	static void SwingAndLand(Scene s, float offset) {
		s.RunUntil(WALKING);
		s.Tap();
		s.Land(offset);
	}

	static float X(Component c) { return c.transform.position.x; }

	static UILabel Marker() { return GameObject.FindWithTag("Markers").GetComponentInChildren<UILabel>(); }

	[Fact]
	public void ARoundWalksSwingsAndLands() {
		Scene s = Play();
		Transform look = s.player.GetComponentInChildren<SpriteRenderer>().transform;
		Assert.Equal(("CharacterArt(Clone)", 0f), (look.gameObject.name, X(s.player)));
		Engine.Run(0.5f);
		Assert.True(X(s.player) > 0.4f && s.player.ropeGenerator.GetComponentInChildren<SpriteRenderer>().enabled);
		s.Tap();
		Assert.NotNull(s.player.GetComponent<HingeJoint2D>());
		Transform landed = s.platforms.LastPlatform.transform;
		s.Land(0.7f);
		// A landing 0.7 off centre scores 1, moves to WAITING and removes both the hinge and the
		// rope sprite.
		Assert.Equal((WAITING, 1, null, null), (s.game.gameState, s.flow.getScore(), s.player.GetComponent<HingeJoint2D>(), s.player.ropeGenerator.GetComponentInChildren<SpriteRenderer>()));
		s.RunUntil(WALKING);
		Vector3 next = s.platforms.LastPlatform.transform.position;
		Assert.Equal((landed.gameObject, X(landed)), (s.platforms.SecondToLastPlatform, X(s.player)));
		// The distance from the landed platform's top-right corner to the next platform's centre,
		// less 3, must lie in 0.5 to 2: with the corner at x 1, the next centre falls between 4.5
		// and 6.
		Assert.InRange(next.x - landed.GetComponent<Platform>().GetAttachPoint().x - 3, 0.5f, 2f);
		Assert.InRange(next.y, -3f, -2f);
		Assert.Equal(-1000f, X(Marker().transform.parent));
		Assert.DoesNotContain("break_high_score", Audio.instance.played);
		s.flow.reset(s.character);
		Assert.Equal((0f, null), (X(s.cameraFollow), look.parent));
	}

	[Fact]
	public void APerfectLandingScoresTwo() {
		Scene s = Play();
		Animator marker = s.platforms.middleMarker.GetComponentInChildren<Animator>();
		SwingAndLand(s, 0f);
		// An offset of 0 is a perfect landing worth 2 points, with the middle marker's
		// OnPerfectLanding animation and sound; a later 0.7 landing adds 1 and turns the marker
		// Off.
		Assert.Equal((2, "OnPerfectLanding", "character_land_perfect"), (s.flow.getScore(), marker.state, Audio.instance.played.Last()));
		SwingAndLand(s, 0.7f);
		Assert.Equal((3, "Off"), (s.flow.getScore(), marker.state));
	}

	[Theory, InlineData(true), InlineData(false)]
	public void ASideHitOrAWalkOffEndsTheGame(bool sideHit) {
		Scene s = Play();
		if (sideHit) {
			s.Tap();
			s.HitSide();
		} else {
			s.WalkOff();
		}
		Engine.Frame();
		// Either end gives DEAD after one frame, with dust only for a side hit. At 0.4 s the shake
		// has settled but the flow's game-over flag is still false; by 0.6 s it is true and the
		// coin is parked at x -1000.
		Assert.Equal((DEAD, sideHit), (s.game.gameState, s.player.dustBurst.isPlaying));
		Shake shake = s.cameraFollow.GetComponent<Shake>();
		Assert.NotEqual(0f, shake.shakeOffset.x);
		Assert.Contains("character_hit", Audio.instance.played);
		Engine.Run(0.4f);
		Assert.Equal((false, 0f), (s.flow.gameOver, shake.shakeOffset.x));
		Engine.Run(0.2f);
		Assert.Equal((true, -1000f), (s.flow.gameOver, X(s.platforms.coin)));
	}

	[Fact]
	public void ReviveWalksOn() {
		Scene s = Play();
		s.WalkOff();
		Engine.Run(1f);
		s.flow.revive();
		Assert.Equal((WALKING, 0f), (s.game.gameState, X(s.player)));
		Engine.Run(0.5f);
		Assert.True(X(s.player) > 0.4f);
	}

	[Fact]
	public void TheCoinIsPickedUpOrMissed() {
		Scene s = Play();
		Coin coin = s.platforms.coin;
		Assert.True(coin.isSpawned && X(coin) > 1f && X(coin) < 3f);
		s.Tap();
		s.PickUpCoin();
		Assert.Equal(s.platforms.coinValue, SaveGameSystem.instance.getCoins());
		s.Land(0.7f);
		SwingAndLand(s, 0.7f);
		Assert.Equal(("CoinMissed", false), (coin.GetComponent<Animator>().state, coin.GetComponent<Rigidbody2D>().isKinematic));
	}

	[Fact]
	public void MarkersAnnounceTodaysBestAndTheHighScore() {
		// With a saved high score of 3 and daily best of 2, the next platform first carries DAILY
		// BEST, then CURRENT HIGHSCORE. Five landings in all take the score from 0 to 5, past both
		// records, and the record sound is expected twice.
		Scene s = Play(3, 2);
		SwingAndLand(s, 0.7f);
		s.RunUntil(WALKING);
		Assert.Equal(("DAILY BEST", X(s.platforms.LastPlatform.transform)), (Marker().text, X(Marker())));
		SwingAndLand(s, 0.7f);
		s.RunUntil(WALKING);
		Assert.Equal("CURRENT HIGHSCORE", Marker().text);
		for (int i = 0; i < 3; i++) SwingAndLand(s, 0.7f);
		Assert.Equal(2, Audio.instance.played.Count(name => name == "break_high_score"));
	}

	[Fact]
	public void FrenchPremium() {
		Play(1, 1, VeltenixFlowConfiguration.StoreTarget.FRENCH_PREMIUM);
		Assert.Equal("MEILLEUR SCORE", Marker().text);
		Engine.Run(1f);
		Assert.Equal(500, SaveGameSystem.instance.getCoins());
		Input.Press(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void CameraFollowsSmoothlyOrInOneDirection() {
		Engine.Clear();
		CameraFollow camera = new GameObject("Camera").AddComponent<CameraFollow>();
		Transform player = (camera.player = new GameObject("Player")).transform;
		player.position = new Vector3(5, 3, 0);
		camera.followX = true;
		camera.smoothTimeX = camera.smoothTimeY = 0.1f;
		// The target is the player plus the offset, (5.01, 4). After one frame the camera is only
		// part of the way there; after three seconds it has arrived.
		camera.offset = new Vector2(0.01f, 1);
		Engine.Frame();
		Assert.InRange(X(camera), 0.1f, 4.9f);
		Engine.Run(3f);
		Assert.Equal(5.01f, X(camera), 2);
		Assert.Equal(4f, camera.transform.position.y, 2);
		float reached = X(camera);
		camera.followOneDirection = true;
		camera.followDirection = CameraFollow.FollowDirection.RIGHT;
		player.position = new Vector3(-5, 3, 0);
		Engine.Run(1f);
		Assert.Equal(reached, X(camera));
		player.position = new Vector3(10, 3, 0);
		Engine.Run(1f);
		Assert.InRange(X(camera), 9.9f, 10f);
	}

	[Fact]
	public void TheBackgroundFollowsTheCamera() {
		Scene s = Play();
		Engine.Run(1f);
		Assert.Equal(X(s.cameraFollow), X(s.game.backgrounds));
	}

	/// <summary>
	/// The mover starts at x 1 with speed 0.5 and range 2. After 2 s it is expected at 3, or at -1
	/// when reversed, or still at 1 when fixed; 2 s later it sits at the mirror position.
	/// </summary>
	[Theory, InlineData(false, false, 2f), InlineData(false, true, -2f), InlineData(true, false, 0f)]
	public void BackAndForth(bool isFixed, bool reversed, float reach) {
		Engine.Clear();
		BackAndForth mover = new GameObject("Mover").AddComponent<BackAndForth>();
		mover.transform.position = new Vector3(1, 0, 0);
		mover.isFixed = isFixed;
		mover.reverseDirection = reversed;
		mover.xSpeed = 0.5f;
		mover.xRange = 2;
		Engine.Run(2f);
		Assert.Equal(1 + reach, X(mover), 3);
		Engine.Run(2f);
		Assert.Equal(1 - reach, X(mover), 3);
	}

	[Fact]
	public void CounterScale() {
		Engine.Clear();
		Transform parent = new GameObject("Parent").transform, child = new GameObject("Child").transform;
		parent.localScale = child.localScale = new Vector3(2, 4, 1);
		child.parent = parent;
		child.gameObject.AddComponent<CounterScale>();
		Engine.Frame();
		Assert.Equal(new Vector3(0.5f, 0.25f, 1), child.localScale);
	}

	[Theory, InlineData(1.1f, 0f, 0f, 1.5f, DEAD), InlineData(-1f, -0.5f, -1f, -0.9f, WAITING)]
	public void PastTheEdgeIsAHitAndACornerLandsOnItsTop(float x0, float y0, float normalX0, float x1, GameManager.GameState expected) {
		Scene s = Play();
		s.Tap();
		Transform target = s.platforms.LastPlatform.transform;
		float top = target.position.y + 2;
		// The top is taken as 2 above the target's centre, and 1 + normalX0 makes the first normal
		// (0, 1) or (-1, 0). A contact 1.1 right of centre followed by one at 1.5 is a hit (DEAD).
		// A side-normal corner contact at -1 followed by a top contact at -0.9 is a landing
		// (WAITING).
		s.Touch(target.gameObject, Scene.Contact(X(target) + x0, top + y0, normalX0, 1 + normalX0), Scene.Contact(X(target) + x1, top, 0, 1));
		Assert.Equal(expected, s.game.gameState);
	}

	[Fact]
	public void ContactsCountOnlyWhileSwingingAndDeathOnlyWhileWalking() {
		Scene s = Play();
		s.Land(0f);
		Assert.Equal((WALKING, 0), (s.game.gameState, s.flow.getScore()));
		s.Tap();
		s.WalkOff();
		Assert.Equal(SWINGING, s.game.gameState);
		s.game.playing = false;
		s.Land(0f);
		Assert.Equal((SWINGING, 0), (s.game.gameState, s.flow.getScore()));
		s.game.playing = true;
		s.Touch(s.platforms.LastPlatform, Scene.Contact(4, -0.5f, 0, 1));
		Assert.Equal(WAITING, s.game.gameState);
	}

	[Fact]
	public void APlatformThePlayerLeavesTurnsSolid() {
		Scene s = Play();
		Collider2D platform = s.platforms.FirstPlatform.GetComponent<Collider2D>();
		// With platforms set to triggers, the coin's collider leaving keeps the platform a
		// trigger; only the player's leaving turns it solid.
		s.platforms.SetPlatformsToTriggers(true);
		platform.gameObject.SendMessage("OnTriggerExit2D", s.platforms.coin.GetComponent<Collider2D>());
		Assert.True(platform.isTrigger);
		platform.gameObject.SendMessage("OnTriggerExit2D", s.player.GetComponent<Collider2D>());
		Assert.False(platform.isTrigger);
	}
}
