// Stand-ins for VeltenixFlow's save system (in memory), texts, and sound (no device: printed and recorded).
using System.Collections.Generic;

public class SaveGameSystem {
	public static SaveGameSystem instance;
	public int highScore;
	public int dailyHighScore;
	public int sessionCount;
	private int coins;

	public int getHighScore() { return highScore; }

	public int getDailyHighScore() { return dailyHighScore; }

	public void saveScore(int score) {
		highScore = System.Math.Max(highScore, score);
		dailyHighScore = System.Math.Max(dailyHighScore, score);
	}

	public int getSessionCount() { return sessionCount; }
	public int getCoins() { return coins; }
	public void setCoins(int amount) { coins = amount; }
}

public static class Language {
	static Dictionary<string, string> texts = new Dictionary<string, string> { { "StartScreen.BestScore", "Meilleur score" } };

	public static string get(string key, bool upperCase) {
		string text = texts.TryGetValue(key, out string found) ? found : key;
		return upperCase ? text.ToUpper() : text;
	}
}

public class Audio {
	public static Audio instance;
	public List<string> played = new List<string>();

	public void playName(string name) {
		played.Add(name);
		System.Console.WriteLine("  sound: " + name);
	}
}
