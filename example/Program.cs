// Plays one game as its host would, then revives it.
using UnityEngine;

public static class Program {
	static Scene scene;

	/// <summary>
	/// Plays a scripted game of three swings: a perfect landing with a coin picked up on the way, a
	/// plain landing, then a side hit. It waits one second so the game can finish before reviving
	/// it.
	/// </summary>
	public static void Main() {
		scene = new Scene();
		new GameObject("GameReport").AddComponent<GameReport>().scene = scene;
		scene.flow.reset(scene.character);
		scene.flow.play();
		SwingFromTheEdge();
		scene.PickUpCoin();
		scene.Land(0f);
		SwingFromTheEdge();
		scene.Land(0.7f);
		SwingFromTheEdge();
		scene.HitSide();
		Engine.Run(1f);
		scene.flow.revive();
		Engine.Run(0.5f);
	}

	static void SwingFromTheEdge() {
		scene.RunUntil(GameManager.GameState.WALKING);
		Engine.Run(0.5f);
		scene.Tap();
	}
}

// Prints the game's state, scores and coins, and what comes next, on each change.
public class GameReport : MonoBehaviour {
	public Scene scene;
	private string lastReport;

	void Update() {
		string report = (scene.flow.gameOver ? "GAME OVER" : scene.game.gameState.ToString()) + "  score " + scene.flow.getScore()
			+ "  coins " + SaveGameSystem.instance.getCoins() + "  high score " + SaveGameSystem.instance.getHighScore();
		if (scene.game.gameState == GameManager.GameState.WALKING) {
			report += "  next platform at " + scene.platforms.LastPlatform.transform.position + ", coin at " + scene.platforms.coin.transform.position;
		}
		// Logs only when the text differs from the last frame's, so a steady state prints once
		// rather than on every frame.
		if (report != lastReport) {
			Debug.Log(Time.time.ToString("0.00") + "s  " + report);
		}
		lastReport = report;
	}
}
