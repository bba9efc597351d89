/*
 * End-to-end xUnit tests that play the game through G's helpers. They check the screen text, the
 * robot lines in the output, the static state of GameManager, DataManager, AchievementsManager and
 * WorldCupManager, PlayerPrefs, and the rows on the local server. Tests that call Start more than
 * once, or call Restart, check what survives a new run: a Start with fresh false, or Restart,
 * keeps the prefs, and the server file is shared by every test in the run.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text.Json.Nodes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static G;

public class Tests
{
	[Fact]
	public void Splash()
	{
		Assert.Contains("-- LoadingScene --\nLoadPanel", Start());
		Assert.DoesNotContain("BotConnection", Do("wait 2"));
		Assert.Contains("scene: BotConnection", Do("wait 1"));
	}

	[Fact]
	public void ConnectRefusedWhenNotLoggedInNoRobotOrUpdateNeeded()
	{
		Start(s => s["loggedIn"] = false);
		string o = Do("wait 9");
		Assert.Contains("ParentalLogin: Please ask a parent", o);
		// Appending the next output checks that the search panel stays absent for six more seconds
		// as well.
		Assert.DoesNotContain("SearchingDevicePanel", o + Do("wait 6"));
		Assert.DoesNotContain("DeviceListPanel", Last);

		Start(s => s["robots"] = new JsonArray());
		Assert.Contains("DeviceListPanel: Choose your robot | No devices have been paired", Do("wait 9"));
		Assert.DoesNotContain("BluetoothMenuButton", Last);

		Start(s => s["requiredVersion"] = "2.0");
		Do("wait 9");
		Assert.Contains("MandetoryUpdate: A new version", Do("click BluetoothMenuButton.OnClick_MenuButton Miko-Blue"));
		Assert.DoesNotContain("robot connected", All + Do("wait 6"));
		Assert.Contains("-- BotConnection --", Last);
	}

	[Fact]
	public void ConnectChosenRobot()
	{
		Start();
		string o = Do("wait 9");
		Assert.Contains("[click BluetoothMenuButton.OnClick_MenuButton Miko-Blue] [click BluetoothMenuButton.OnClick_MenuButton Miko-Red]", o);
		Assert.Contains("ConnectingPanel", Do("click BluetoothMenuButton.OnClick_MenuButton Miko-Red"));
		// With the default settings Miko-Red fails after three seconds, and trying again fails the
		// same way and never reaches DeviceConnectedPanel.
		Assert.Contains("DeviceNOTConnectedPanel: Could not connect", Do("wait 3"));
		Assert.DoesNotContain("robot connected", All);
		Do("click BluetoothConnectionScreen.OnClick_TryAgainButton_DeviceNOTConnected");
		Assert.Contains("DeviceNOTConnectedPanel: Could not connect", Do("wait 3"));
		Assert.DoesNotContain("DeviceConnectedPanel", All + Do("wait 3"));
		Assert.DoesNotContain("robot connected", All);
		o = Do("click DeviceNOTConnectedPanel.OnClick_TryAgainButton_DeviceNotConnected");
		Assert.Contains("scene: BotConnection", o);
		Assert.Contains("SearchingDevicePanel: Searching", o);
		Do("wait 5");
		// A robot added to the live settings does not show on the next wait. It shows only after
		// refresh, which first clears the buttons and lists Miko-Green two seconds later.
		MikoApp.settings.robots.Add(new MikoRobot { name = "Miko-Green", inReach = true });
		Assert.DoesNotContain("Miko-Green", Do("wait 1"));
		Assert.DoesNotContain("BluetoothMenuButton", Do("click BluetoothDeviceListPanel.OnClick_RefreshDeviceListButton"));
		Assert.Contains("click BluetoothMenuButton.OnClick_MenuButton Miko-Green", Do("wait 2"));
		Assert.Contains("ConnectingPanel", Do("click BluetoothMenuButton.OnClick_MenuButton Miko-Blue"));
		Assert.Contains("robot connected: Miko-Blue", All);
		Assert.Contains("scene: MenuScene", Do("wait 5"));
	}

	[Fact]
	public void ConnectSoleRobotByItselfAfterSuccess()
	{
		System.Action<JsonNode> one = s => s["robots"] = JsonNode.Parse("[{\"name\":\"Miko-Blue\",\"inReach\":true}]");
		Start(one);
		Assert.DoesNotContain("robot connected", Do("wait 10"));
		Connect();
		Start(one, false);
		Assert.Contains("robot connected: Miko-Blue", Do("wait 10"));
		Assert.Contains("scene: MenuScene", Do("wait 5"));
		Start(s => s["robots"] = new JsonArray(), false);
		Assert.Contains("DeviceListPanel: Choose your robot | No devices have been paired", Do("wait 10"));
		Assert.DoesNotContain("ConnectingPanel", All + Do("wait 5"));
	}

	[Fact]
	public void SelectBotAndDisconnectPanel()
	{
		// dropsAfter 25 lets the connection made from SelectBot hold for a while before
		// BotDisconnectPanel appears. Closing that panel sets Engine.quit.
		Start(s => s["robots"][0]["dropsAfter"] = 25);
		Connect();
		Assert.Contains("Finding available robots.", Do("click SelectBot.RefreshRobotList"));
		Assert.Contains("click SelectBot.OnConnect", Do("wait 3"));
		// The dropdown lists both robots from the settings, in their order.
		Assert.Equal(new[] { "Miko-Blue", "Miko-Red" }, Object.FindObjectOfType<Dropdown>().options.Select(x => x.text));
		string o = Do("click SelectBot.OnConnect") + Do("wait 3");
		Assert.Contains("robot connected: Miko-Blue", o);
		Assert.Contains("robot shows: spalsh", o);
		Assert.DoesNotContain("BotSelection", Last);
		Assert.DoesNotContain("BotDisconnectPanel", Last);
		Assert.Contains("BotDisconnectPanel: Your robot got disconnected.\n  [Close: click BotDisconnectPanel.OnClose]", Until(o => o.Contains("BotDisconnectPanel")));
		Do("click BotDisconnectPanel.OnClose");
		Assert.True(Engine.quit);

		// With the first game's flag set to 0, the menu shows the "enable game" message. With a
		// robot that drops after 0.5, the could-not-connect panel shows during the run but the
		// disconnect panel never does.
		Start(s => { s["user"]["games"][0]["flag"] = 0; s["robots"][0]["dropsAfter"] = 0.5; });
		Assert.Contains("BotSelection: Select your robot | Please enable game from My Miko app.", Connect());
		Assert.Contains("DeviceNOTConnectedPanel: Could not connect", All);
		Assert.DoesNotContain("BotDisconnectPanel", All);
	}

	[Fact]
	public void MenuStart()
	{
		// Run 0 is fresh and runs 1 and 2 keep the prefs. How-to-play shows on the first two menus
		// and mode selection on the third, so the "tutorial" pref ends at 2.
		for (int i = 0; i < 3; i++)
		{
			Start(null, i == 0);
			Connect();
			string o = Do("wait 8");
			Assert.Contains("robot shows: spalsh", All);
			Assert.Equal(i < 2, o.Contains("HowToPlay: How to play"));
			Assert.Equal(i == 2, o.Contains("ModeSelectionPanel: Choose a game"));
		}
		Assert.Equal(2, PlayerPrefs.GetInt("tutorial"));
		Assert.Contains("robot says: Welcome to Bat-ball", All);
		string a = Do("click MenuManager.AchievementsButton");
		Assert.Contains("AchievementsPanel: Achievements", a);
		Assert.DoesNotContain("ModeSelectionPanel", a);
		Assert.Contains("ModeSelectionPanel: Choose a game", Do("click AchievementsPanel.BackButton"));
		Assert.Contains("HowToPlay: How to play", Do("click MenuManager.InfoButton"));
		Assert.DoesNotContain("ModeSelectionPanel", Last);
		Assert.Contains("ModeSelectionPanel: Choose a game", Do("click HowToPlay.BackButton"));
	}

	[Fact]
	public void Exit()
	{
		Menu();
		Assert.Contains("ExitPanel: Do you want to quit Bat-ball?", Do("key Escape"));
		Assert.DoesNotContain("ModeSelectionPanel", Last);
		Assert.Contains("ModeSelectionPanel", Do("click ExitPanel.OnNo"));
		Assert.DoesNotContain("ExitPanel", Last);
		foreach (string m in new[] { "Practice", "WorldCup", "QuickPlay" })
		{
			Assert.Contains(m + "Panel", Do("click ModeSelectionPanel." + m + "Button"));
			Assert.Contains("ModeSelectionPanel: Choose a game", Do("key Escape"));
			Assert.DoesNotContain(m + "Panel", Last);
		}
		Do("key Escape");
		string o = Do("click ExitPanel.OnYes");
		Assert.Contains("robot says: Come back soon.", o);
		Assert.Contains("robot app: Batball exited", o);
		Assert.True(Engine.quit);
	}

	[Fact]
	public void PracticeSetUp()
	{
		Menu();
		Do("click ModeSelectionPanel.PracticeButton");
		// The first choice sets the player's team, here India. The panel then asks for an opponent
		// and hides India's button and the Play button until an opponent is picked.
		Assert.Contains("robot says: India", Do("click PracticePanel.TeamSelectionButton 0"));
		Assert.Contains("PracticePanel: Select Opponent Team", Last);
		Assert.DoesNotContain("click PracticePanel.TeamSelectionButton 0", Last);
		Assert.DoesNotContain("click PracticePanel.PlayButton", Last);
		Do("click PracticePanel.TeamSelectionButton 2");
		Assert.Contains("[Pakistan: click PracticePanel.SelectOpponentButton]", Last);
		Assert.Contains("click PracticePanel.PlayButton", Last);
		// Clicking the chosen opponent clears it: Play is hidden again and team 2 can be picked
		// again.
		Assert.Contains("[Select Opponent: click PracticePanel.SelectOpponentButton]", Do("click PracticePanel.SelectOpponentButton"));
		Assert.DoesNotContain("click PracticePanel.PlayButton", Last);
		Assert.Contains("click PracticePanel.TeamSelectionButton 2", Last);
		Assert.DoesNotContain("click PracticePanel.TeamSelectionButton 0", Last);
		Do("click PracticePanel.TeamSelectionButton 3");
		Assert.Contains("[India: click PracticePanel.SelectPlayerButton] [New Zealand: click PracticePanel.SelectOpponentButton]", Last);
		Do("click PracticePanel.SelectPlayerButton");
		Assert.Contains("PracticePanel: Select Your Team", Last);
		Assert.Contains("[Select Player: click PracticePanel.SelectPlayerButton] [Select Opponent: click PracticePanel.SelectOpponentButton]", Last);
		Assert.Contains("click PracticePanel.TeamSelectionButton 0", Last);
		// Pointer down with false moves the scrollbar to 0.2, and with true back to 0, compared to
		// three decimal places.
		Scrollbar bar = Object.FindObjectOfType<PracticePanel>().scrollBar;
		Do("click PracticePanel.OnPointerDown false");
		Assert.Equal(0.2f, bar.value, 3);
		Do("click PracticePanel.OnPointerDown true");
		Assert.Equal(0f, bar.value, 3);
		Do("click PracticePanel.TeamSelectionButton 5");
		Do("click PracticePanel.TeamSelectionButton 7");
		Assert.Contains("robot says: England verses South Africa", Do("click PracticePanel.PlayButton"));
		Assert.Contains("TossBox: Heads or tails?", Do("wait 2"));
		string o = Do("click TossPanel.TossSelectButton 1");
		Assert.Contains("robot shows image: 104", o);
		// The box shows the opponent's score as n - 1, so the target n is one run more. The balls
		// are a multiple of 6 up to 36 and the overs are b / 6: for b = 18 it shows 3.
		int n = DataManager.getTargetScore(), b = DataManager.getTargetBalls();
		Assert.True(b % 6 == 0 && b > 0 && b <= 36);
		Assert.Contains($"LostTossBox: South Africa won the toss and chose to bat. | South Africa | South Africa | {n - 1} / {DataManager.getTargetWickets()} | Overs: | {b / 6} | Target: Score {n} runs in {b} balls to defeat South Africa!", o);
	}

	[Fact]
	public void QuickPlayAndPause()
	{
		string o = Quick();
		Assert.Contains("scene: GameScene", o);
		Assert.DoesNotContain("Heads or tails", o);
		Assert.Contains($"LostTossBox: {GameManager.opponentTeamName} won the toss", o);
		Assert.Contains($"Target: Score {DataManager.getTargetScore()} runs in {DataManager.getTargetBalls()} balls", o);
		Drive("PlayGamePanel.PlayButton");
		Assert.Matches("You got out!|dot ball|No ball|Leg Byes|wide ball|You scored", Do("click PlayGamePanel.PlayButton"));
		Until(x => x.Contains("click GameManager.PauseButton"));
		o = Do("click GameManager.PauseButton");
		Assert.Contains($"PausePanel: Paused | {GameManager.playerTeamName} vs {GameManager.opponentTeamName}", o);
		Assert.DoesNotContain("PlayGamePanel", o);
		o = Do("click PausePanel.ResumeButton");
		Assert.DoesNotContain("PausePanel", o);
		Assert.Contains("robot shows: flip_", o);
		Assert.Contains("click PlayGamePanel.PlayButton", o);
		Do("click GameManager.PauseButton");
		o = Do("click PausePanel.QuitToMenu") + Do("wait 1");
		Assert.Contains("scene: MenuScene", o);
		Assert.Contains("ModeSelectionPanel: Choose a game", Last);
	}

	/// <summary>
	/// Cuts the output from its last table panel to the end, so tables from two runs can be
	/// compared.
	/// </summary>
	static string Table(string o) => o.Substring(o.LastIndexOf("WorldCupTablePanel:"));

	[Fact]
	public void WorldCup()
	{
		Menu();
		Do("click ModeSelectionPanel.WorldCupButton");
		Assert.DoesNotContain("click WorldCupPanel.ContinueButton", Last);
		Assert.Contains("robot says: Pakistan", Do("click WorldCupPanel.TeamSelectionButton 2"));
		Do("click WorldCupPanel.PlayButton");
		string o = Do("wait 2");
		Assert.Contains("-- WorldCupScene --", o);
		// After choosing Pakistan, its row starts at all zeros, and only the Image behind its name
		// is tinted, with green below 0.9.
		Assert.Matches(@"Row\d: Pakistan \| 0 \| 0 \| 0 \| 0", o);
		Assert.Matches(@"NextMatch: Next match: \| [^\n]*Pakistan[^\n]*\n *\[Play: click WorldCupTablePanel.PlayButton", o);
		WorldCupTablePanel t = Object.FindObjectOfType<WorldCupTablePanel>();
		foreach (Text x in t.groupATeamName.Concat(t.groupBTeamName))
			Assert.Equal(x.text == "Pakistan", x.transform.parent.GetComponent<Image>().color.g < 0.9f);
		Do("click WorldCupTablePanel.PlayButton " + WorldCupManager.getInstance().playerTeamInGroup);
		Assert.Contains("scene: GameScene", Last);
		Play();
		Do("click MatchCompletePanel.ContinueButton");
		o = Do("wait 3");
		Assert.Contains("-- WorldCupScene --", o);
		// After one match, four rows show 1 played, and every team in both groups has played once.
		Assert.Equal(4, Regex.Matches(o, @"Row\d: [^|]+ \| \d \| \d \| 1 \| \d").Count);
		Assert.All(WorldCupManager.getInstance().groupTableA.Concat(WorldCupManager.getInstance().groupTableB), x => Assert.Equal(1, x.played));
		Restart();
		Connect();
		Drive("ModeSelectionPanel.PracticeButton");
		Do("click ModeSelectionPanel.WorldCupButton");
		Do("click WorldCupPanel.ContinueButton");
		// After Restart, continuing the World Cup shows the same table as before, so the table is
		// stored and loaded again.
		Assert.Equal(Table(o), Table(Do("wait 3")));
		WorldCupManager w = WorldCupManager.getInstance();
		Assert.All(w.groupTableA.Concat(w.groupTableB), x => Assert.Equal(x.teamName, x.flagImage?.name));
		for (int m = 0; m < 3; m++)
		{
			Do("click WorldCupTablePanel.PlayButton");
			Play();
			Do("click MatchCompletePanel.ContinueButton");
			Do("wait 3");
		}
		w = WorldCupManager.getInstance();
		Assert.Contains("finalFinal: Final: | " + DataManager.getTeamName(w.finalMatch.teamA), Last);
		foreach (WorldCupManager.TeamPanel[] g in new[] { w.groupTableA, w.groupTableB })
		{
			// Each team has played 3 and won or lost each one, and 6 wins per group means k * 3 /
			// 2 = 6 matches, so k = 4 teams.
			Assert.All(g, x => Assert.Equal((3, 3), (x.played, x.wins + x.losses)));
			Assert.Equal(6, g.Sum(x => x.wins));
		}
		Restart();
		Connect();
		Drive("ModeSelectionPanel.PracticeButton");
		Do("click ModeSelectionPanel.WorldCupButton");
		Do("click WorldCupPanel.ContinueButton");
		Do("wait 3");
		// After another Restart the next match is played, and the World Cup ends with a won or
		// lost panel.
		Do("click WorldCupTablePanel.PlayButton 4");
		Play();
		Do("click MatchCompletePanel.ContinueButton");
		Assert.Matches("WorldCupCompletePanel: You (Won|Lost) the World Cup!", Do("wait 3"));
	}

	[Fact]
	public void Match()
	{
		Practice(83);
		Drive("TossPanel.PlayButton");
		string fact = DataManager.didYouKnows[DataManager.getCurrentDYKNo()].fact, o = Do("click TossPanel.PlayButton");
		Assert.Contains("DidYouKnowPanel: Did you know? | " + fact, o);
		// The robot speaks the fact with "ODI" turned into "O D I" and "T20" into "T twenty". Its
		// spoken lines never hold "ODI", and it says the fact only once, even three seconds later.
		Assert.Contains("robot says: Did you know ? " + fact.Replace("ODI", "O D I").Replace("T20", "T twenty"), o);
		Assert.DoesNotContain("ODI", string.Join("", Regex.Matches(o, "robot says: .*")));
		Assert.Single(Regex.Matches(All + Do("wait 3"), "Did you know \\? "));
		Assert.DoesNotContain("DidYouKnowPanel.ContinueButton", o);
		Drive("PutBotOnFloor.ContinueButton");
		Assert.Contains("robot says: Please put me on the floor.", All);
		Assert.DoesNotContain("flip_", All);
		// Before the put-on-floor continue there is no flip and the Play button cannot be pressed.
		// After continue, Play is offered.
		Assert.Contains("no PlayGamePanel.PlayButton button", Do("click PlayGamePanel.PlayButton"));
		Assert.Contains("click PlayGamePanel.PlayButton", Do("click PutBotOnFloor.ContinueButton"));
		var pages = new HashSet<int>();
		var overs = new List<int>();
		var teas = new List<int>();
		bool legal = false;
		Play((c, o, b) =>
		{
			if (c == "PlayGamePanel.PlayButton")
			{
				int p = b[3];
				// The flip page before the click sets the outcome. Page 0 is out, 5 a dot ball, 7
				// a no ball and 9 a wide (one run, ball not counted), 8 leg byes, and any other
				// page scores that many runs: page 4 gives score +4 and balls +1.
				var (text, runs, ball, w) = p switch { 0 => ("You got out!", 0, 1, 1), 5 => ("It was a dot ball.", 0, 1, 0), 7 => ("It was a No ball.", 1, 0, 0), 8 => ("Leg Byes! You scored 1 runs.", 1, 1, 0), 9 => ("It was a wide ball.", 1, 0, 0), _ => ($"You scored {p} runs.", p, 1, 0) };
				Assert.Contains(text, o);
				Assert.Equal((runs, ball, w), (GameManager.currentScore - b[0], GameManager.currentBalls - b[1], GameManager.currentWickets - b[2]));
				pages.Add(p);
				// legal records whether the latest delivery counted as a ball, which the over
				// check after the match depends on.
				legal = ball == 1;
			}
			if (o.Contains("OverCompletePanel: Over")) Assert.Contains($"OverCompletePanel: Over {GameManager.currentBalls / 6} complete!", o);
			if (c == "OverCompletePanel.ContinueButton") overs.Add(GameManager.currentBalls);
			if (c == "CommercialPanel.ContinueButton") teas.Add(GameManager.currentBalls);
			if (o.Contains("CommercialPanel: Tea time!") && teas.Count == 0)
			{
				// On the first tea break the two games come from slots 0 or 1 and 2 or 3. Thirty
				// more calls of Enable(0) must show all four, each text matching its sprite name.
				Assert.Matches("commercialGames_[01] \\| commercialGames_[23]", o);
				CommercialPanel cp = GameManager.getInstance().commercialPanel;
				var seen = new SortedSet<string>();
				for (int i = 0; i < 30; i++)
				{
					cp.Enable(0);
					Assert.Equal(cp.game1Text.text + cp.game2Text.text, cp.game1.overrideSprite.name + cp.game2.overrideSprite.name);
					seen.Add(cp.game1Text.text);
					seen.Add(cp.game2Text.text);
				}
				Assert.Equal(new[] { "commercialGames_0", "commercialGames_1", "commercialGames_2", "commercialGames_3" }, seen);
				Do("wait 1");
			}
		});
		int end = GameManager.currentBalls;
		Assert.Equal(10, pages.Count);
		// An over panel appears after every 6 counted balls, except when the match ends on that
		// counted ball. With end = 18 and a last legal ball the list is 6, 12; if the last
		// delivery was a wide, it is 6, 12, 18.
		Assert.Equal(Enumerable.Range(1, end / 6).Select(i => 6 * i).Where(x => x < end || !legal), overs);
		// Tea breaks come after 12 and 24 balls.
		Assert.Equal(new[] { 12, 24 }, teas);
		Assert.Contains($"MatchCompletePanel: {GameManager.playerTeamName} won the match!", Last);
		Assert.Contains("scene: MenuScene", Do("click MatchCompletePanel.ContinueButton"));
		Assert.Contains("ModeSelectionPanel: Choose a game", Do("wait 1"));
		int wins = DataManager.totalWins_PracticeMode;
		Assert.Equal(1, wins);
		// Zeroing the win count in memory and restarting proves the 1 is loaded back from storage.
		DataManager.totalWins_PracticeMode = 0;
		Restart();
		Assert.Equal(wins, DataManager.totalWins_PracticeMode);
	}

	static string Googly(bool right)
	{
		Drive("PlayGamePanel.PlayButton");
		// Setting the balls to the target and the score three short, then calling checkForEnd,
		// brings up the googly question. A wrong answer leaves the player three runs below the
		// target, which is two below the opponent's n - 1, so the opponent wins by 2 runs.
		GameManager.currentBalls = DataManager.getTargetBalls();
		GameManager.currentScore = DataManager.getTargetScore() - 3;
		GameManager.getInstance().checkForEnd();
		string a = DataManager.didYouKnows[DataManager.getCurrentDYKNo()].answer;
		Until(o => o.Contains("click GooglyPanel.AnswerButton " + a));
		Assert.Contains("GooglyPanel: Googly question!", Last);
		// The wrong answer is B when the right one is A, and A otherwise.
		Do("click GooglyPanel.AnswerButton " + (right ? a : a == "A" ? "B" : "A"));
		return Until(o => o.Contains("click MatchCompletePanel.ContinueButton"));
	}

	[Fact]
	public void Rules()
	{
		Quick();
		Drive("PlayGamePanel.PlayButton");
		bool[] Got() => AchievementsManager.gameAchievements.Select(x => x.status).ToArray();
		// Each pair sets the wicket count and names the single achievement among 11 to 13 that
		// must change, or none for -1. 4 wickets gives 11, 3 gives 12, and 0 gives 13, while 6 and
		// 1 change nothing.
		foreach (var (w, n) in new[] { (6, -1), (4, 11), (3, 12), (1, -1), (0, 13) })
		{
			bool[] before = Got();
			GameManager.currentWickets = w;
			GameManager.checkAchievements();
			Assert.Equal(n < 0 ? new int[0] : new[] { n }, Enumerable.Range(11, 3).Where(i => Got()[i] != before[i]));
		}
		Assert.False(AchievementsManager.gameAchievements[14].status);
		Assert.Contains($"MatchCompletePanel: {GameManager.playerTeamName} won the match!", Googly(true));
		// Only the right googly answer sets achievement 14. Achievement 10 stays unset.
		Assert.True(AchievementsManager.gameAchievements[14].status);
		Assert.False(AchievementsManager.gameAchievements[10].status);
		Do("click MatchCompletePanel.ContinueButton");
		Do("click ModeSelectionPanel.QuickPlayButton");
		Do("click QuickPlayPanel.PlayButton");
		Assert.Contains($"MatchCompletePanel: {GameManager.opponentTeamName} won the match! | {GameManager.opponentTeamName} defeated {GameManager.playerTeamName} by 2 runs!", Googly(false));

		foreach (DataManager.Difficulty d in new[] { DataManager.Difficulty.Easy, DataManager.Difficulty.Medium, DataManager.Difficulty.Hard })
		{
			var balls = new SortedSet<int>();
			float rate = 0;
			for (int i = 0; i < 300; i++)
			{
				DataManager.generateRandomObjective(d);
				balls.Add(DataManager.getTargetBalls());
				Assert.InRange(DataManager.getTargetWickets(), 0, 10);
				// This averages the opponent's runs per ball, (score - 1) / balls, over 300 draws.
				// The range shifts by 0.5 for each step of the enum's int value: a value of 1 must
				// land between 1.25 and 1.75.
				rate += (DataManager.getTargetScore() - 1f) / DataManager.getTargetBalls() / 300;
			}
			Assert.Equal(new[] { 6, 12, 18, 24, 30, 36 }, balls);
			Assert.InRange(rate, 0.75f + 0.5f * (int)d, 1.25f + 0.5f * (int)d);
		}
	}

	[Fact]
	public void AchievementsSync()
	{
		Quick();
		Play();
		Do("wait 8");
		// After one quick match, every earned achievement got a notification, a PlayerPrefs flag
		// Achievement_No_i set to 1, and a server row with ID i + 31 for game 8.
		int[] got = Enumerable.Range(0, 30).Where(i => AchievementsManager.gameAchievements[i].status).ToArray();
		Assert.NotEmpty(got);
		foreach (int n in got) Assert.Contains("NotificationBar: Achievement Complete: " + AchievementsManager.gameAchievements[n].name, All);
		Assert.Equal(got, Enumerable.Range(0, 30).Where(i => PlayerPrefs.GetInt("Achievement_No_" + i) == 1));
		JsonArray rows = Post("orientdb/achievements/select", "iGameId", "8", "vRobotId", Uid).AsArray();
		Assert.Equal(got.Select(n => n + 31), rows.Where(r => (int)r["status"] == 1).Select(r => (int)r["ID"]));
		AchievementsManager.gameAchievements = new AchievementsManager.Achievement[30];
		// Server ID 60 is achievement 60 - 31 = 29. After the in-memory list is cleared and a
		// fresh Start, it is loaded next to the earlier ones, and the local flags stay.
		Post("orientdb/achievements/add", "iGameId", "8", "vRobotId", Uid, "ID", "60", "status", "1");
		Start();
		Do("wait 1");
		Assert.Equal(got.Append(29), Enumerable.Range(0, 30).Where(i => AchievementsManager.gameAchievements[i].status));
		Assert.Equal(1, PlayerPrefs.GetInt("Achievement_No_" + got[0]));
	}

	[Fact]
	public void Analytics()
	{
		Practice();
		Play();
		Assert.Contains("analytics event: Practice_mode", All);
		// After one practice match the server row for this user has one session, one practice game
		// and one fact. A new Start copies every field into the local "batballanalysis" pref to
		// three decimals.
		JsonNode row = Post("orientdb/analytics/select", "Game", "Batball", "User", Uid)[0];
		Assert.Equal(1, (int)row["Session"]);
		Assert.Equal(1, (int)row["Practice_mode"]);
		Assert.Equal(1, (int)row["Facts"]);
		Start();
		Do("wait 1");
		JsonNode local = JsonNode.Parse(PlayerPrefs.GetString("batballanalysis"));
		foreach (var (k, v) in row.AsObject()) Assert.Equal((double)v, (double)local[k], 3);

		Start();
		// Port 1 is set only in memory, so the requests made during the match show up in
		// Engine.log while the match still finishes. The settings file keeps Port, so Restart
		// reconnects to the server.
		MikoApp.settings.serverPort = 1;
		Connect();
		Drive("ModeSelectionPanel.PracticeButton");
		Do("click ModeSelectionPanel.QuickPlayButton");
		Do("click QuickPlayPanel.PlayButton");
		Assert.Contains("won the match!", Play());
		Assert.Contains(Engine.log, l => l.StartsWith("orientdb/analytics/select "));
		Assert.Contains(Engine.log, l => l.StartsWith("orientdb/analytics/add "));
		Do("click MatchCompletePanel.ContinueButton");
		Do("click ModeSelectionPanel.QuickPlayButton");
		Do("click QuickPlayPanel.PlayButton");
		Play();
		float total = PlayerPrefs.GetFloat("Total");
		Assert.InRange(total, 1, Time.realtimeSinceStartup);
		// Session is set to 0 on the server. After Restart the row shows Session 1 again and a
		// Total matching the local pref to one decimal place.
		Post("orientdb/analytics/add", "Game", "Batball", "User", Uid, "Session", "0");
		Restart();
		Do("wait 1");
		row = Post("orientdb/analytics/select", "Game", "Batball", "User", Uid)[0];
		Assert.Equal(1, (int)row["Session"]);
		Assert.Equal(total, (double)row["Total"], 1);
	}
}
