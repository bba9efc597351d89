/*
 * Holds game-wide state that persists across scenes: the chosen mode and screens, the teams and
 * their display data, a randomly generated match objective, trivia and word data read from
 * Resources, and achievement counters kept in PlayerPrefs. Awake keeps the first instance, loads
 * the two JSON text assets and restores the saved counters. The static accessors then read either
 * static fields or fields of that instance. Team lookups index parallel arrays by the enum's
 * integer value, so enum order and array order must match. It also offers two LeanTween scaling
 * helpers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DataManager : MonoBehaviour {

	/// <summary>
	/// ABC (value 8) matches only the empty ninth entry of teamNames. shortNames and the three
	/// colour tables hold eight entries, so only India through SouthAfrica can index them.
	/// </summary>
	public enum Team { India, Austrailia, Pakistan, NewZealand, SriLanka, England, WestIndies, SouthAfrica, ABC }
	/// <summary>
	/// CustomGame shares value 0 with Practice, so once stored the two compare equal and cannot be
	/// told apart.
	/// </summary>
	public enum GameMode { Practice, QuickPlay, WorldCup, CustomGame = Practice }
	public enum TypeOfScreen { MainMenu, Intro, ModeSelectionMenu, PracticeMenu, WorldCupMenu, QuickPlayMenu, ExitScreen, TossScreenGame, PlayScreenGame }
	public enum Difficulty { Easy, Medium, Hard }

	[Serializable]
	public class DidYouKnow {
		public string fact, tts, question, optionA, optionB, optionC, optionD, answer;
	}

	[Serializable]
	class Word {
		public string word, say;
	}

	[Serializable]
	class Data {
		public DidYouKnow[] didYouKnows;
		public Word[] words;
	}

	static DataManager instance = null;

	public Sprite[] teamFlags;
	public GameMode CURRENT_MODE;
	public Team OPPONENT_TEAM;
	/// <summary>
	/// Maps each word to its say text. It is filled in Awake, where a repeated word keeps its last
	/// entry.
	/// </summary>
	public Dictionary<string, string> WORDS_DATA;

	public static DidYouKnow[] didYouKnows;
	public static TypeOfScreen loadToScreen;
	static TypeOfScreen currentScreen;
	static Team playerTeam;
	static int targetScore, targetBalls, targetWickets, dykNo;

	public static int lifetimeScore, totalWins_PracticeMode, totalWins_QuickPlayMode, totalWins_WorldCupMode, winsAsIndia;
	public static int winsAgainst_Austrailia, winsAgainst_Pakistan, winsAgainst_NewZealand, winsAgainst_SriLanka, winsAgainst_England, winsAgainst_WestIndies, winsAgainst_SouthAfrica;
	/// <summary>
	/// These four counters are neither saved nor loaded with the others, so they start at 0 on each
	/// launch.
	/// </summary>
	public static int outCounter, hit4Counter, hit6Counter, oneRunCounter;

	static string[] teamNames = { "India", "Australia", "Pakistan", "New Zealand", "Sri Lanka", "England", "West Indies", "South Africa", "" };
	static string[] shortNames = { "IND", "AUS", "PAK", "NZ", "SL", "ENG", "WI", "SA" };
	/// <summary>
	/// Each entry is a 24-bit 0xRRGGBB value that toColor converts. Index order follows the Team
	/// enum.
	/// </summary>
	static int[] mainColors = { 0x1C4FA1, 0xFFCD00, 0x01602F, 0x1A1A1A, 0x0A2A84, 0x1D428A, 0x7B0041, 0x007A4D };
	static int[] uniformColors_1 = { 0x2E7BE0, 0xF7D417, 0x00A651, 0x111111, 0x1E50C8, 0x6CACE4, 0x7B0041, 0x009A5E };
	static int[] uniformColors_2 = { 0xFF8C00, 0x00843D, 0x8DC63F, 0x2BB3AF, 0xFFC72C, 0x002366, 0xFFC72C, 0xFFB612 };

	public static DataManager getInstance() {
		return instance;
	}

	void Awake() {
		if (instance) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);

		loadToScreen = TypeOfScreen.MainMenu;
		currentScreen = TypeOfScreen.Intro;
		// Both JSON assets are loaded once here. If an asset is missing, Resources.Load returns
		// null and the .text access throws, which ends Awake early.
		didYouKnows = JsonUtility.FromJson<Data> (Resources.Load<TextAsset> ("DidYouKnow").text).didYouKnows;
		WORDS_DATA = new Dictionary<string, string> ();
		foreach (Word w in JsonUtility.FromJson<Data> (Resources.Load<TextAsset> ("Words").text).words) {
			WORDS_DATA [w.word] = w.say;
		}
		// Restores the saved counters; keys that were never saved read as 0.
		LoadAchievementCounters ();
	}

	public static void initWithGameMode(GameMode mode) {
		instance.CURRENT_MODE = mode;
	}

	public static GameMode getCurrentGameMode() {
		return instance.CURRENT_MODE;
	}

	public static void setCurrentScreen(TypeOfScreen screen) {
		currentScreen = screen;
	}

	public static TypeOfScreen getCurrentScreen() {
		return currentScreen;
	}

	public static void setPlayerTeam(Team team) {
		playerTeam = team;
	}

	public static Team getPlayerTeam() {
		return playerTeam;
	}

	public static void setOpponentTeam(Team team) {
		instance.OPPONENT_TEAM = team;
	}

	public static Team getOpponentTeam() {
		return instance.OPPONENT_TEAM;
	}

	/// <summary>
	/// The cast does not check its range, so a number outside 0 to 8 gives an unnamed Team value.
	/// </summary>
	public static Team getTeamByNumber(int number) {
		return (Team)number;
	}

	public static string getTeamName(Team team) {
		return teamNames [(int)team];
	}

	/// <summary>
	/// Matches display names, not enum names: "Australia" gives 1 (Austrailia) and "" gives ABC. An
	/// unknown name gives (Team)-1, which makes the array getters throw.
	/// </summary>
	public static Team getTeamByName(string name) {
		return (Team)Array.IndexOf (teamNames, name);
	}

	public static string getShortName(Team team) {
		return shortNames [(int)team];
	}

	public static Sprite getTeamFlag(Team team) {
		// teamFlags is filled in the inspector and must follow the Team enum order.
		return instance.teamFlags [(int)team];
	}

	public static Color getTeamColor_Main(Team team) {
		return toColor (mainColors [(int)team]);
	}

	public static Color getTeamColor_Uniform_1(Team team) {
		return toColor (uniformColors_1 [(int)team]);
	}

	public static Color getTeamColor_Uniform_2(Team team) {
		return toColor (uniformColors_2 [(int)team]);
	}

	/// <summary>
	/// Splits the value into bytes and scales each to 0..1. For example, 0x80FF00 gives r = 128/255
	/// ≈ 0.5, g = 1 and b = 0, with alpha left at 1.
	/// </summary>
	static Color toColor(int rgb) {
		return new Color (((rgb >> 16) & 255) / 255f, ((rgb >> 8) & 255) / 255f, (rgb & 255) / 255f);
	}

	public static void generateRandomObjective(Difficulty difficulty) {
		// The integer Range excludes 7, so there are 1 to 6 overs, which gives 6 to 36 balls.
		targetBalls = UnityEngine.Random.Range (1, 7) * 6;
		// Easy adds 0, Medium adds 0.5 and Hard adds 1 to a base rate between 0.75 and 1.25.
		float runsPerBall = UnityEngine.Random.Range (0.75f, 1.25f) + 0.5f * (int)difficulty;
		// For example, 12 balls at a Medium rate of 1.0 + 0.5 = 1.5 gives 18 runs, plus 1, for a
		// target of 19.
		targetScore = Mathf.RoundToInt (targetBalls * runsPerBall) + 1;
		// The upper bound is exclusive, so Easy allows 0 to 10 wickets, Medium 0 to 7 and Hard 0
		// to 4. The wicket count never exceeds targetBalls; for example, 6 balls on Easy caps it
		// at 6.
		targetWickets = UnityEngine.Random.Range (0, Mathf.Min (11 - 3 * (int)difficulty, targetBalls + 1));
	}

	public static int getTargetScore() {
		return targetScore;
	}

	public static int getTargetBalls() {
		return targetBalls;
	}

	public static int getTargetWickets() {
		return targetWickets;
	}

	public static void generateDYKNo() {
		// Picks an index from 0 to Length - 1, which requires Awake to have loaded didYouKnows.
		dykNo = UnityEngine.Random.Range (0, didYouKnows.Length);
	}

	public static int getCurrentDYKNo() {
		return dykNo;
	}

	/// <summary>
	/// Its keys match those read by LoadAchievementCounters one for one, so a counter added to one
	/// list must also be added to the other.
	/// </summary>
	public static void SaveAchievementCounters() {
		PlayerPrefs.SetInt ("lifetimeScore", lifetimeScore);
		PlayerPrefs.SetInt ("totalWins_PracticeMode", totalWins_PracticeMode);
		PlayerPrefs.SetInt ("totalWins_QuickPlayMode", totalWins_QuickPlayMode);
		PlayerPrefs.SetInt ("totalWins_WorldCupMode", totalWins_WorldCupMode);
		PlayerPrefs.SetInt ("winsAsIndia", winsAsIndia);
		PlayerPrefs.SetInt ("winsAgainst_Austrailia", winsAgainst_Austrailia);
		PlayerPrefs.SetInt ("winsAgainst_Pakistan", winsAgainst_Pakistan);
		PlayerPrefs.SetInt ("winsAgainst_NewZealand", winsAgainst_NewZealand);
		PlayerPrefs.SetInt ("winsAgainst_SriLanka", winsAgainst_SriLanka);
		PlayerPrefs.SetInt ("winsAgainst_England", winsAgainst_England);
		PlayerPrefs.SetInt ("winsAgainst_WestIndies", winsAgainst_WestIndies);
		PlayerPrefs.SetInt ("winsAgainst_SouthAfrica", winsAgainst_SouthAfrica);
	}

	static void LoadAchievementCounters() {
		lifetimeScore = PlayerPrefs.GetInt ("lifetimeScore");
		totalWins_PracticeMode = PlayerPrefs.GetInt ("totalWins_PracticeMode");
		totalWins_QuickPlayMode = PlayerPrefs.GetInt ("totalWins_QuickPlayMode");
		totalWins_WorldCupMode = PlayerPrefs.GetInt ("totalWins_WorldCupMode");
		winsAsIndia = PlayerPrefs.GetInt ("winsAsIndia");
		winsAgainst_Austrailia = PlayerPrefs.GetInt ("winsAgainst_Austrailia");
		winsAgainst_Pakistan = PlayerPrefs.GetInt ("winsAgainst_Pakistan");
		winsAgainst_NewZealand = PlayerPrefs.GetInt ("winsAgainst_NewZealand");
		winsAgainst_SriLanka = PlayerPrefs.GetInt ("winsAgainst_SriLanka");
		winsAgainst_England = PlayerPrefs.GetInt ("winsAgainst_England");
		winsAgainst_WestIndies = PlayerPrefs.GetInt ("winsAgainst_WestIndies");
		winsAgainst_SouthAfrica = PlayerPrefs.GetInt ("winsAgainst_SouthAfrica");
	}

	public static void scaleElement(GameObject element, Vector3 from, Vector3 to, float time, float delay) {
		// The scale is set at once, so the element stays at from for the whole delay before
		// easeOutBack overshoots slightly and settles on to.
		element.transform.localScale = from;
		LeanTween.scale (element, to, time).setEase (LeanTweenType.easeOutBack).setDelay (delay);
	}

	public static void scaleElementUp(GameObject element, Vector3 scale, float factor, float time, float delay) {
		// Grows to scale × factor in half the time and then returns to scale in the other half.
		// For example, with factor 1.2 and time 0.4, it takes 0.2 s to reach 1.2× and 0.2 s to
		// come back. The delay applies only to the first half.
		LeanTween.scale (element, scale * factor, time / 2f).setEase (LeanTweenType.easeOutQuad).setDelay (delay).setOnComplete (() => {
			LeanTween.scale (element, scale, time / 2f).setEase (LeanTweenType.easeInOutQuad);
		});
	}
}
