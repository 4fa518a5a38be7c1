// Stand-in for the VeltenixFlow framework that hosts the game: its menu's reset, play and revive are plain calls
// for the host; it listens to the game's events and keeps the score.
using UnityEngine;
using UnityEngine.Events;

public class Character : ScriptableObject { }

public class VeltenixFlowConfiguration {
	public enum StoreTarget { REGULAR, FRENCH_PREMIUM }
	public StoreTarget storeTarget;
}

public abstract class VeltenixFlowImplementation : MonoBehaviour {
	public UnityEvent eventFinish = new UnityEvent();
	public UnityEvent eventResetReady = new UnityEvent();
	public UnityEvent<int> eventAddScore = new UnityEvent<int>();
	public UnityEvent<int> eventAddCoins = new UnityEvent<int>();

	public virtual void Awake() {
		VeltenixFlow.instance.register(this);
	}

	public abstract void play();
	public abstract void reset(Character character);
	public abstract void revive();
	public abstract void switchSound(bool state);
}

public class VeltenixFlow : MonoBehaviour {
	public static VeltenixFlow instance;
	public VeltenixFlowConfiguration configuration = new VeltenixFlowConfiguration();
	public bool gameOver;
	private VeltenixFlowImplementation game;
	private int score;

	void Awake() {
		instance = this;
		Audio.instance = new Audio();
		SaveGameSystem.instance = new SaveGameSystem();
		SaveGameSystem.instance.sessionCount++;
	}

	public void register(VeltenixFlowImplementation implementation) {
		game = implementation;
		game.eventAddScore.AddListener(addScore);
		game.eventAddCoins.AddListener(coins => SaveGameSystem.instance.setCoins(SaveGameSystem.instance.getCoins() + coins));
		game.eventFinish.AddListener(() => gameOver = true);
	}

	public int getScore() { return score; }

	public void reset(Character character) {
		score = 0;
		gameOver = false;
		game.reset(character);
	}

	public void play() { game.play(); }

	public void revive() {
		gameOver = false;
		game.revive();
	}

	void addScore(int points) {
		score += points;
		SaveGameSystem.instance.saveScore(score);
	}
}
