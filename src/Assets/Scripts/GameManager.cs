/*
 * Runs one match: it sets up the toss and the panels, tracks score, balls and wickets in static
 * fields, and decides whether the chase is won, lost or sent to the googly panel. The first Start
 * keeps its instance as the one getInstance returns; a later one destroys its own object. Start
 * calls init, which hides the play panels and opens the toss flow for the current game mode.
 * InitializePlayScreen resets the counters before play, and checkForEnd judges the result once the
 * counters change. A win runs checkAchievements, which raises the win counters, saves them and
 * unlocks achievements.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class GameManager : MonoBehaviour {

	/// <summary>
	/// Set by the first Start; stays null until then, so getInstance returns null before any Start
	/// has run.
	/// </summary>
	static GameManager instance = null;

	public TossPanel tossPanel;
	public DidYouKnowPanel didYouKnowPanel;
	public TargetPanel targetPanel;
	public ScoreBoardPanel scoreBoardPanel;
	public PlayGamePanel playGamePanel;
	public CurrentOverPanel currentOverPanel;
	public PutBotOnFloor putBotOnFloor;
	public PausePanel pausePanel;
	public CommercialPanel commercialPanel;
	public OverCompletePanel overCompletePanel;
	public GooglyPanel googlyPanel;
	public MatchCompletePanel matchCompletePanel;

	public Character character;

	/// <summary>
	/// Score, wickets and balls are static, so they outlive this object and any scene load; only
	/// InitializePlayScreen resets them to zero.
	/// </summary>
	public static int currentScore;
	public static int currentWickets;
	public static int currentBalls;

	public static bool gameEnded;

	public static bool isWorldCupMatch;
	public static bool isPracticeMode;
	public static bool isQuickPlayMode;

	public Image flippingBook;

	public static string opponentTeamName;
	public static string playerTeamName = null;

	/// <summary>
	/// Set to "player" or "opponent" by checkForEnd; the googly path leaves it unchanged.
	/// </summary>
	public static string winner;

	[HideInInspector]
	public TextAsset[] currentPageSequence;

	public static GameManager getInstance() {
		return instance;
	}
	
	// Use this for initialization
	void Start () {

		// Runs before the duplicate check, so a second instance also frees assets and forces a
		// collection before destroying itself.
		Resources.UnloadUnusedAssets ();
		GC.Collect ();

		if (instance)
		{
			Destroy (gameObject);
			return;
		}
		
		instance = this;
		init();

		// Only the kept instance reaches this, which keeps the screen awake during the match.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

	}
	
	private void init() {

		playerTeamName = DataManager.getTeamName(DataManager.getPlayerTeam());
		opponentTeamName = DataManager.getTeamName(DataManager.getOpponentTeam());
		character.init(DataManager.getPlayerTeam ());

		DataManager.generateDYKNo ();
		gameEnded = false;
		
		tossPanel.Enable ();
		// Disabling the play panels here means the toss panel is the only gameplay panel visible
		// at start; the -1 delay is passed on to each panel's Disable.
		DisablePlayScreen (-1f);
		didYouKnowPanel.gameObject.SetActive (false);
		commercialPanel.gameObject.SetActive (false);
		pausePanel.gameObject.SetActive (false);
		overCompletePanel.gameObject.SetActive (false);
		googlyPanel.gameObject.SetActive (false);
		matchCompletePanel.gameObject.SetActive (false);
		// CustomGame and WorldCup both open the normal toss box, QuickPlay opens the lost-toss
		// box, and any other mode opens neither.
		if (DataManager.getCurrentGameMode() == DataManager.GameMode.CustomGame) {
			tossPanel.showTossBox();
		}
		else if (DataManager.getCurrentGameMode() == DataManager.GameMode.WorldCup) {
			tossPanel.showTossBox();
		}
		else if(DataManager.getCurrentGameMode() == DataManager.GameMode.QuickPlay) {
			tossPanel.showLostTossBox();
		}

		AudioManager.PlaySound_AmbientSounds ();

	}

	public static string getCurrentOvers() {
		// Whole overs come from integer division and leftover balls become a tenth; for example 14
		// balls gives 2 + 2/10 = 2.2, so "2.2", and 6 balls gives "1".
		return (currentBalls / 6 + (currentBalls % 6) / 10f) + "";
	}

	public void checkForEnd() {

		// The win test comes first, so reaching the target on the last ball or with the tenth
		// wicket still counts as a win.
		if (currentScore >= DataManager.getTargetScore()) {
			gameEnded = true;
			DisablePlayScreen(0f);
			winner = "player";
			matchCompletePanel.init();
			matchCompletePanel.Enable(0.3f);
			LeanTween.delayedCall (0.5f, AudioManager.PlaySound_GameWin);
			DataManager.lifetimeScore += currentScore;
			// Achievement 10 unlocks once the running lifetime score reaches 1000, whatever the
			// result of this match.
			if(AchievementsManager.gameAchievements[10].status == false) {
				if(DataManager.lifetimeScore >= 1000) {
					AchievementsManager.getInstance().AchievementComplete(10);
				}
			}
			checkAchievements();
		}
		else if(currentBalls >= DataManager.getTargetBalls() || currentWickets >= 10) {
			// Balls running out is checked before wickets, so when both happen together this
			// branch handles the end.
			if(currentBalls >= DataManager.getTargetBalls()) {
				gameEnded = true;
				DisablePlayScreen(0f);
				// A shortfall of 6 or less sends the match to the googly panel and returns early,
				// without setting a winner or adding to the lifetime score; for example target 120
				// and score 115 gives 5, so the googly panel opens.
				if((DataManager.getTargetScore() - currentScore) <= 6) {
					googlyPanel.init();
					googlyPanel.Enable(0.3f);
					return;
				}
				else {
					winner = "opponent";
					LeanTween.delayedCall (0.5f, AudioManager.PlaySound_GameLost);
					matchCompletePanel.init();
					matchCompletePanel.Enable(0.3f);
					DataManager.lifetimeScore += currentScore;
					if(AchievementsManager.gameAchievements[10].status == false) {
						if(DataManager.lifetimeScore >= 1000) {
							AchievementsManager.getInstance().AchievementComplete(10);
						}
					}
					// The loss path saves the counters itself because it does not go through
					// checkAchievements.
					DataManager.SaveAchievementCounters();
				}
			}
			else if(currentWickets >= 10) {
				gameEnded = true;
				DisablePlayScreen(0f);
				if((DataManager.getTargetScore() - currentScore) <= 6) {
					googlyPanel.init();
					googlyPanel.Enable(0.3f);
					return;
				}
				else {
					winner = "opponent";
					LeanTween.delayedCall (0.5f, AudioManager.PlaySound_GameLost);
					matchCompletePanel.init();
					matchCompletePanel.Enable(0.3f);
					DataManager.lifetimeScore += currentScore;
					if(AchievementsManager.gameAchievements[10].status == false) {
						if(DataManager.lifetimeScore >= 1000) {
							AchievementsManager.getInstance().AchievementComplete(10);
						}
					}
					DataManager.SaveAchievementCounters();
				}
			}

		}

	}

	public static void checkAchievements() {
		// Only one of these three unlocks per call: with 2 wickets lost, 13 is skipped, 12 unlocks
		// if still open, and 11 is tried only when 12 is already done.
		if(AchievementsManager.gameAchievements[13].status == false && currentWickets == 0) {
			AchievementsManager.getInstance().AchievementComplete(13);
		}
		else if(AchievementsManager.gameAchievements[12].status == false && currentWickets <= 3) {
			AchievementsManager.getInstance ().AchievementComplete (12);
		}
		else if(AchievementsManager.gameAchievements[11].status == false && currentWickets <= 5) {
			AchievementsManager.getInstance().AchievementComplete(11);
		}

		// Counters rise before they are saved and before the thresholds below are checked, so the
		// fifth win unlocks its achievement in the same call.
		if (isPracticeMode) {
			DataManager.totalWins_PracticeMode ++;
		}
		if (isQuickPlayMode) {
			DataManager.totalWins_QuickPlayMode ++;
		}
		if (DataManager.getPlayerTeam() == DataManager.Team.India) {
			DataManager.winsAsIndia ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.Austrailia) {
			DataManager.winsAgainst_Austrailia ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.Pakistan) {
			DataManager.winsAgainst_Pakistan ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.NewZealand) {
			DataManager.winsAgainst_NewZealand ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.SriLanka) {
			DataManager.winsAgainst_SriLanka ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.England) {
			DataManager.winsAgainst_England ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.WestIndies) {
			DataManager.winsAgainst_WestIndies ++;
		}
		if (DataManager.getOpponentTeam () == DataManager.Team.SouthAfrica) {
			DataManager.winsAgainst_SouthAfrica ++;
		}

		DataManager.SaveAchievementCounters ();
		
		// Each win-count achievement needs five wins as India or against one opponent, and each is
		// checked on its own, so several can unlock at once.
		if(AchievementsManager.gameAchievements[15].status == false && DataManager.winsAsIndia >= 5) {
			AchievementsManager.getInstance().AchievementComplete(15);
		}
		if(AchievementsManager.gameAchievements[16].status == false && DataManager.winsAgainst_Austrailia >= 5) {
			AchievementsManager.getInstance().AchievementComplete(16);
		}
		if(AchievementsManager.gameAchievements[17].status == false && DataManager.winsAgainst_NewZealand >= 5) {
			AchievementsManager.getInstance().AchievementComplete(17);
		}
		if(AchievementsManager.gameAchievements[18].status == false && DataManager.winsAgainst_SouthAfrica >= 5) {
			AchievementsManager.getInstance().AchievementComplete(18);
		}
		if(AchievementsManager.gameAchievements[19].status == false && DataManager.winsAgainst_SriLanka >= 5) {
			AchievementsManager.getInstance().AchievementComplete(19);
		}
		if(AchievementsManager.gameAchievements[20].status == false && DataManager.winsAgainst_WestIndies >= 5) {
			AchievementsManager.getInstance().AchievementComplete(20);
		}
		if(AchievementsManager.gameAchievements[21].status == false && DataManager.winsAgainst_England >= 5) {
			AchievementsManager.getInstance().AchievementComplete(21);
		}
		if(AchievementsManager.gameAchievements[22].status == false && DataManager.winsAgainst_Pakistan >= 5) {
			AchievementsManager.getInstance().AchievementComplete(22);
		}

		if(AchievementsManager.gameAchievements[26].status == false && DataManager.totalWins_PracticeMode >= 5) {
			AchievementsManager.getInstance().AchievementComplete(26);
		}
		if(AchievementsManager.gameAchievements[27].status == false && DataManager.totalWins_PracticeMode >= 10) {
			AchievementsManager.getInstance().AchievementComplete(27);
		}
		if(AchievementsManager.gameAchievements[28].status == false && DataManager.totalWins_QuickPlayMode >= 5) {
			AchievementsManager.getInstance().AchievementComplete(28);
		}
		if(AchievementsManager.gameAchievements[29].status == false && DataManager.totalWins_QuickPlayMode >= 10) {
			AchievementsManager.getInstance().AchievementComplete(29);
		}
		if (AchievementsManager.gameAchievements [0].status == false) {
			// Achievement 0 unlocks on the first win in any of the three modes; the World Cup
			// counter is read here but not raised in this method.
			if(DataManager.totalWins_PracticeMode + DataManager.totalWins_QuickPlayMode + DataManager.totalWins_WorldCupMode >= 1) {
				AchievementsManager.getInstance().AchievementComplete(0);
			}
		}
	}
	
	public void InitializePlayScreen() {
		currentScore = 0;
		currentBalls = 0;
		currentWickets = 0;
		
		targetPanel.init();
		scoreBoardPanel.init();
		currentOverPanel.init();

		// The int overload of Random.Range excludes its upper bound, so val is 0 to 4 and each of
		// the five sequences can be chosen.
		int val = UnityEngine.Random.Range (0, 5);
		switch (val) {
		case 0:
			// The chosen sequence is stored on the kept instance, not necessarily on this object.
			GameManager.getInstance ().currentPageSequence = Expressions.Instance.flipSequence;
			break;
		case 1:
			GameManager.getInstance ().currentPageSequence = Expressions.Instance.flipSequence_1;
			break;
		case 2:
			GameManager.getInstance ().currentPageSequence = Expressions.Instance.flipSequence_2;
			break;
		case 3:
			GameManager.getInstance ().currentPageSequence = Expressions.Instance.flipSequence_3;
			break;
		case 4:
			GameManager.getInstance ().currentPageSequence = Expressions.Instance.flipSequence_4;
			break;
		}
	}

	public void PauseButton() {
		AudioManager.PlaySound_ButtonClick ();
		// The play panels hide at once before the pause panel fades in after 0.3.
		DisablePlayScreen (0f);
		pausePanel.Enable (0.3f);
	}

	public void EnablePlayScreen(float delay) {
		targetPanel.Enable (delay);
		scoreBoardPanel.Enable (delay);
		playGamePanel.Enable (delay);
		currentOverPanel.Enable (delay);
		// Records the play screen as current only when the panels are enabled; DisablePlayScreen
		// does not change the recorded screen.
		DataManager.setCurrentScreen (DataManager.TypeOfScreen.PlayScreenGame);
	}

	public void DisablePlayScreen(float delay) {
		// Page flipping is stopped before the play panel is disabled, so it does not keep running
		// while hidden.
		playGamePanel.stopPageFlip ();
		targetPanel.Disable (delay);
		scoreBoardPanel.Disable (delay);
		playGamePanel.Disable (delay);
		currentOverPanel.Disable (delay);
	}

}
