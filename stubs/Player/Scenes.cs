// Stand-in for the Unity player's scenes: LoadingScene, BotConnection, MenuScene, GameScene and WorldCupScene built in code, wired as the editor would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static partial class Player
{
	static readonly HashSet<string> panels = new HashSet<string>();

	static void AddScenes()
	{
		SceneManager.AddScene("LoadingScene", Loading);
		SceneManager.AddScene("BotConnection", BotConnection);
		SceneManager.AddScene("MenuScene", Menu);
		SceneManager.AddScene("GameScene", Game);
		SceneManager.AddScene("WorldCupScene", WorldCup);
	}

	static GameObject Go(GameObject p, string name, bool active = true)
	{
		GameObject g = new GameObject(name);
		if (p) g.transform.SetParent(p.transform, false);
		g.SetActive(active);
		return g;
	}

	static GameObject Panel(GameObject p, string name, bool active = true, string text = null)
	{
		panels.Add(name);
		GameObject g = Go(p, name, active);
		if (text != null) Txt(g, "Text", text);
		return g;
	}

	static T P<T>(GameObject p, string name, bool active = true, string text = null) where T : Component => Add<T>(Panel(p, name, active, text));

	static T Add<T>(GameObject g) where T : Component
	{
		T c = g.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			if (f.GetValue(c) == null)
			{
				Type t = f.FieldType;
				// Null public Sprite, AudioClip and TextAsset fields get placeholders named after
				// the field; in Unity an unassigned reference stays null.
				object v = t == typeof(Sprite) ? new Sprite { name = f.Name } : t == typeof(AudioClip) ? new AudioClip { name = f.Name } : t == typeof(TextAsset) ? Asset(f.Name) : null;
				if (v != null) f.SetValue(c, v);
			}
		return c;
	}

	static TextAsset Asset(string name) => new TextAsset(name) { name = name };

	static Sprite[] Sprites(Func<int, string> name, int n) => Enumerable.Range(0, n).Select(i => new Sprite { name = name(i) }).ToArray();

	static Sprite[] Flags() => Sprites(i => DataManager.getTeamName((DataManager.Team)i), 8);

	static void F(object o, string field, object v) => o.GetType().GetField(field).SetValue(o, v);

	static T W<T>(Component c, GameObject p, string f) where T : Component
	{
		GameObject g = Go(p, f);
		T x = g.GetComponent<T>();
		if (!x) x = g.AddComponent<T>();
		if (c) F(c, f, x);
		return x;
	}

	static void Ws<T>(Component c, GameObject p, params string[] fs) where T : Component
	{
		foreach (string f in fs) W<T>(c, p, f);
	}

	static Text Txt(GameObject p, string name, string text = "")
	{
		Text t = Go(p, name).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(GameObject p, string name, Sprite s = null)
	{
		Image i = Go(p, name).AddComponent<Image>();
		i.sprite = s;
		return i;
	}

	static RectTransform RT(Component c) => c.GetComponent<RectTransform>();

	static RectTransform RT(GameObject g) => g.GetComponent<RectTransform>();

	static Button Btn(GameObject p, string name, Object target, string method, object arg = null, string label = null, bool active = true)
	{
		GameObject g = Go(p, name, active);
		g.AddComponent<Image>();
		Button b = g.AddComponent<Button>();
		b.onClick.AddPersistentListener(target, method, arg);
		if (label != null) Txt(g, "Text", label);
		return b;
	}

	static GameObject Canvas() => Go(null, "Canvas");

	static (Button[], Image[]) Teams(GameObject p, Component target)
	{
		GameObject list = Go(Go(p, "ScrollView"), "Teams");
		list.tag = "DontScale";
		Sprite[] flags = Flags();
		Button[] bs = new Button[8];
		Image[] sel = new Image[8];
		for (int i = 0; i < 8; i++)
		{
			bs[i] = Btn(list, "Team" + i, target, "TeamSelectionButton", i);
			Img(bs[i].gameObject, "Flag", flags[i]);
			sel[i] = Img(bs[i].gameObject, "Selector");
			sel[i].gameObject.SetActive(false);
		}
		return (bs, sel);
	}

	static void Notifications(GameObject c)
	{
		NotificationsManager n = Add<NotificationsManager>(Go(c, "NotificationsManager"));
		GameObject bar = Panel(n.gameObject, "NotificationBar");
		bar.tag = "DontScale";
		n.notificationBar = RT(bar);
		n.nameText = Txt(bar, "nameText");
		n.descriptionText = Txt(bar, "descriptionText");
		n.notifBarActivePosition = Vector2.zero;
		n.notifBarInActivePosition = new Vector2(0, 200);
	}

	static void Loading()
	{
		Add<AndroidInterface>(Go(null, "AndroidInterface"));
		Add<DataManager>(Go(null, "DataManager")).teamFlags = Flags();
		Add<AudioManager>(Go(null, "AudioManager"));
		Expressions ex = Add<Expressions>(Go(null, "Expressions"));
		int[] fn = ex.FLIP_NUMBERS;
		for (int k = 0; k < 5; k++)
			F(ex, k == 0 ? "flipSequence" : "flipSequence_" + k, Enumerable.Range(0, 10).Select(i => Asset("flip_" + fn[(i + 2 * k) % 10] + "a")).ToArray());
		Add<FAnalytics>(Go(null, "FAnalytics"));
		Add<AchievementsManager>(Go(null, "AchievementsManager"));
		LoadPanel lp = P<LoadPanel>(Canvas(), "LoadPanel");
		foreach (string f in new[] { "belletixLogo", "triangle", "glow", "eIText" }) F(lp, f, RT(Img(lp.gameObject, f)));
		BotDisconnectPanel bd = P<BotDisconnectPanel>(null, "BotDisconnectPanel", true, "Your robot got disconnected.");
		Btn(bd.gameObject, "CloseButton", bd, "OnClose", null, "Close");
		Resources.Add("BotDisconnectPanel", bd.gameObject);
	}

	static void BotConnection()
	{
		BluetoothConnectionScreen s = Add<BluetoothConnectionScreen>(Go(Canvas(), "BluetoothConnectionScreen"));
		GameObject g = s.gameObject;
		s.searchingDevicePanel = Panel(g, "SearchingDevicePanel", false, "Searching for your robot...");
		BluetoothDeviceListPanel dl = P<BluetoothDeviceListPanel>(g, "DeviceListPanel", false, "Choose your robot");
		s.deviceListPanel = dl.gameObject;
		dl.mBTCompatibility = Add<BTCompatibility>(dl.gameObject);
		s.deviceListContent = dl.content = Go(dl.gameObject, "Content").transform;
		dl.loadingText = Txt(dl.gameObject, "LoadingText", "Loading...").gameObject;
		dl.loadingText.SetActive(false);
		Btn(dl.gameObject, "RefreshButton", dl, "OnClick_RefreshDeviceListButton", null, "Refresh");
		dl.backButton = Btn(dl.gameObject, "BackButton", dl, "OnClick_BackButton", null, "Back", false).gameObject;
		s.connectingPanel = Panel(g, "ConnectingPanel", false, "Connecting to your robot...");
		s.deviceConnectedPanel = P<DeviceConnectedPanel>(g, "DeviceConnectedPanel", false, "Robot connected!").gameObject;
		s.deviceConnectedAnimationPanel = Go(s.deviceConnectedPanel, "Robot").AddComponent<Animator>();
		DeviceNOTConnectedPanel nc = P<DeviceNOTConnectedPanel>(g, "DeviceNOTConnectedPanel", false, "Could not connect to your robot. Is it on and near?");
		s.deviceNOTConnectedPanel = nc.gameObject;
		Btn(nc.gameObject, "TryAgainButton", nc, "OnClick_TryAgainButton_DeviceNotConnected", null, "Try again");
		Btn(nc.gameObject, "BackButton", nc, "OnClick_BackButton_DeviceNotConnected", null, "Back");
		s.parentalLogin = Panel(g, "ParentalLogin", false, "Please ask a parent to log in on the Miko app.");
		Btn(s.parentalLogin, "OkButton", s, "OnClickOkExit", null, "OK");
		s.enableGame = Panel(g, "EnableGame", false, "Please enable Bat-ball from the My Miko app.");
		Btn(s.enableGame, "OkButton", s, "OnExit", null, "OK");
		s.mandetoryUpdate = Panel(g, "MandetoryUpdate", false, "A new version of Bat-ball is required. Please update.");
		Btn(s.mandetoryUpdate, "UpdateButton", s, "GameUpdate", null, "Update");
		Loader l = P<Loader>(g, "LoaderScreen", false);
		s.loaderScreen = l.gameObject;
		l.loaderIcon = RT(Img(l.gameObject, "loaderIcon"));
		l.loaderIconIn = RT(Img(l.gameObject, "loaderIconIn"));
		l.textMsg = Txt(l.gameObject, "textMsg", "Please wait...").gameObject;
		GameObject pb = Go(null, "BluetoothMenuButton");
		pb.AddComponent<Image>();
		Button b = pb.AddComponent<Button>();
		BluetoothMenuButton bm = Add<BluetoothMenuButton>(pb);
		b.onClick.AddPersistentListener(bm, "OnClick_MenuButton");
		bm.menuIcon = Img(pb, "menuIcon");
		bm.title = Txt(pb, "title");
		Engine.MakeAsset(pb);
		s.bluetoothMenuButtonPrefab = pb;
	}

	static void Menu()
	{
		GameObject c = Canvas();
		MenuManager m = Add<MenuManager>(Go(null, "MenuManager"));
		GameObject bg = Panel(c, "GameBG", false);
		bg.AddComponent<Image>();
		m.gameBG = RT(bg);
		m.backAtMenu = Add<BackAtMenu>(Go(c, "BackAtMenu"));

		IntroPanel ip = m.introPanel = P<IntroPanel>(c, "IntroPanel", false);
		GameObject holder = Go(ip.gameObject, "Holder");
		ip.book = RT(Img(holder, "book"));
		ip.title = RT(Txt(holder, "title", "Bat-ball"));
		ip.player = RT(Img(holder, "player"));
		ip.ball = RT(Img(holder, "ball"));

		ParentAppBar ab = m.parentAppBar = P<ParentAppBar>(c, "ParentAppBar", false);
		Btn(ab.gameObject, "AchievementsButton", m, "AchievementsButton", null, "Achievements");
		Btn(ab.gameObject, "InfoButton", m, "InfoButton", null, "How to play");
		m.mainMenuPanel = P<MainMenuPanel>(c, "MainMenuPanel", false);

		ModeSelectionPanel ms = m.modeSelectionPanel = P<ModeSelectionPanel>(c, "ModeSelectionPanel", false, "Choose a game");
		foreach (var (f, label) in new[] { ("practice", "Practice"), ("worldCup", "World Cup"), ("quickPlay", "Quick Play") })
		{
			Button b = Btn(ms.gameObject, f + "Button", ms, char.ToUpper(f[0]) + f.Substring(1) + "Button", null, label);
			F(ms, f + "ButtonB", b);
			F(ms, f + "Button", RT(b));
		}

		ExitPanel ep = m.exitPanel = P<ExitPanel>(c, "ExitPanel", false, "Do you want to quit Bat-ball?");
		ep.yesButton = Btn(ep.gameObject, "YesButton", ep, "OnYes", null, "Yes");
		ep.noButton = Btn(ep.gameObject, "NoButton", ep, "OnNo", null, "No");

		HowToPlay hp = m.howToPlay = P<HowToPlay>(c, "HowToPlay", false, "How to play: chase the target. Press Play to stop the flipping book: the page decides the ball (0 out, 5 dot ball, 7 no ball, 8 leg bye, 9 wide, other pages score their runs).");
		Btn(hp.gameObject, "BackButton", hp, "BackButton", null, "Back");

		PracticePanel pp = m.practicePanel = P<PracticePanel>(c, "PracticePanel", false);
		GameObject g = pp.gameObject;
		pp.titleText = Txt(g, "titleText");
		foreach (string s in new[] { "Player", "Opponent" })
		{
			Button b = Btn(g, "select" + s, pp, "Select" + s + "Button");
			F(pp, "select" + s + "Image", b.GetComponent<Image>());
			W<Text>(pp, b.gameObject, s.ToLower() + "TeamButtonText").gameObject.AddComponent<Outline>();
			F(pp, "select" + s + "CloseButton", Img(b.gameObject, "close"));
		}
		(pp.teamButtons, pp.teamButtonSelectors) = Teams(g, pp);
		pp.teamFlagImages = pp.teamButtons.Select(b => b.transform.GetChild(0).GetComponent<Image>()).ToArray();
		pp.scrollBar = Go(g, "Scrollbar").AddComponent<Scrollbar>();
		Btn(g, "LeftButton", pp, "OnPointerDown", true, "<");
		Btn(g, "RightButton", pp, "OnPointerDown", false, ">");
		pp.playButton = Btn(g, "PlayButton", pp, "PlayButton", null, "Play");

		WorldCupPanel wp = m.worldCupPanel = P<WorldCupPanel>(c, "WorldCupPanel", false);
		wp.titleText = Txt(wp.gameObject, "titleText");
		(wp.teamButtons, wp.teamButtonSelectors) = Teams(wp.gameObject, wp);
		wp.playButton = Btn(wp.gameObject, "PlayButton", wp, "PlayButton", null, "Play");
		wp.continueButton = Btn(wp.gameObject, "ContinueButton", wp, "ContinueButton", null, "Continue World Cup").gameObject;

		QuickPlayPanel qp = m.quickPlayPanel = P<QuickPlayPanel>(c, "QuickPlayPanel", false);
		VersusRow(qp, qp.gameObject, "playerTeamFlag", "playerTeamText", "opponentTeamFlag", "opponentTeamText");
		qp.playButton = Btn(qp.gameObject, "PlayButton", qp, "PlayButton", null, "Play");

		AchievementsPanel ap = m.achievementsPanel = P<AchievementsPanel>(c, "AchievementsPanel", false, "Achievements");
		GameObject sv = Go(ap.gameObject, "ScrollView");
		sv.tag = "DontScale";
		ap.achievementBox = Go(sv, "AchievementBox");
		SingleAchievementPanel row = ap.singleAP_Prefab = P<SingleAchievementPanel>(ap.gameObject, "Achievement", false);
		row.statusIcon = Img(row.gameObject, "statusIcon");
		Ws<Text>(row, row.gameObject, "nameText", "descriptionText");
		Btn(ap.gameObject, "BackButton", ap, "BackButton", null, "Back");

		SelectBot sb = P<SelectBot>(c, "BotSelection", true, "Select your robot");
		m.botSelection = RT(sb);
		sb.connectingBot = Txt(sb.gameObject, "connectingBot");
		Dropdown dd = Go(sb.gameObject, "Dropdown").AddComponent<Dropdown>();
		dd.captionText = Txt(dd.gameObject, "Label");
		sb.connectButton = Btn(sb.gameObject, "ConnectButton", sb, "OnConnect", dd, "Connect", false).gameObject;
		sb.refreshButton = Btn(sb.gameObject, "RefreshButton", sb, "RefreshRobotList", null, "Refresh").gameObject;

		Notifications(c);
	}

	static void VersusRow(Component c, GameObject p, string flagA, string textA, string flagB, string textB)
	{
		W<Image>(c, p, flagA);
		W<Text>(c, p, textA);
		Txt(p, "vs", "vs");
		W<Image>(c, p, flagB);
		W<Text>(c, p, textB);
	}

	static Text[] Balls(GameObject p) => Enumerable.Range(1, 6).Select(i => Txt(p, "Ball" + i)).ToArray();

	static void Game()
	{
		GameObject c = Canvas();
		GameManager gm = Add<GameManager>(Go(null, "GameManager"));

		TossPanel tp = gm.tossPanel = P<TossPanel>(c, "TossPanel");
		GameObject box = Panel(tp.gameObject, "TossBox", false, "Heads or tails?");
		tp.tossBox = RT(box);
		Btn(box, "HeadsButton", tp, "TossSelectButton", 0, "Heads");
		Btn(box, "TailsButton", tp, "TossSelectButton", 1, "Tails");
		box = Panel(tp.gameObject, "WonTossBox", false, "You won the toss! Bat or ball?");
		tp.wonTossBox = RT(box);
		Btn(box, "BatButton", tp, "BatButton", null, "Bat");
		Btn(box, "BallButton", tp, "BallButton", null, "Ball");
		box = Panel(tp.gameObject, "ChoseToBatBox", false, "You chose to bat.");
		tp.choseToBatBox = RT(box);
		tp.choseToBat_FlagImage = Img(box, "choseToBat_FlagImage");
		box = Panel(tp.gameObject, "LostTossBox", false);
		tp.lostTossBox = RT(box);
		W<Image>(tp, box, "lostTossBox_FlagImage");
		Ws<Text>(tp, box, "lostTossBox_TossResultText", "lostTossBox_TeamNameText", "lostTossBox_ScoreTeamNameText", "lostTossBox_ScoreText");
		Txt(box, "Overs", "Overs:");
		Ws<Text>(tp, box, "lostTossBox_OversText", "lostTossBox_TargetText");
		tp.playButton = RT(Btn(box, "PlayButton", tp, "PlayButton", null, "Play", false));

		DidYouKnowPanel dy = gm.didYouKnowPanel = P<DidYouKnowPanel>(c, "DidYouKnowPanel", true, "Did you know?");
		dy.factText = Txt(dy.gameObject, "factText");
		dy.continueButton = Btn(dy.gameObject, "ContinueButton", dy, "ContinueButton", null, "Continue").gameObject;

		gm.targetPanel = P<TargetPanel>(c, "TargetPanel", true, "Target");
		Ws<Text>(gm.targetPanel, gm.targetPanel.gameObject, "targetRunsText", "targetOversText", "objectiveText");

		ScoreBoardPanel sp = gm.scoreBoardPanel = P<ScoreBoardPanel>(c, "ScoreBoardPanel");
		GameObject g = sp.gameObject;
		Ws<Text>(sp, g, "teamNameText", "teamScoreText");
		Txt(g, "Slash", "/");
		W<Text>(sp, g, "wicketsText");
		Txt(g, "Overs", "Overs:");
		sp.oversText = W<Text>(sp, g, "ballsText");
		Txt(g, "Need", "Need:");
		W<Text>(sp, g, "requiredText");

		PlayGamePanel pg = gm.playGamePanel = P<PlayGamePanel>(c, "PlayGamePanel");
		g = pg.gameObject;
		pg.field = Img(g, "field");
		pg.fieldings = Sprites(i => "fieldings_" + i, 4);
		gm.flippingBook = Img(g, "flippingBook");
		Ws<Text>(pg, g, "flippingText", "scoreText");
		pg.resultText = Txt(Go(g, "ResultBox"), "resultText");
		pg.playButton = Btn(g, "PlayButton", pg, "PlayButton", null, "Play");
		pg.playButtonDumy = Btn(g, "PlayButtonDumy", pg, "PlayButton");
		pg.pauseButton = Btn(g, "PauseButton", gm, "PauseButton", null, "Pause");
		pg.playButton.interactable = pg.playButtonDumy.interactable = pg.pauseButton.interactable = false;

		CurrentOverPanel co = gm.currentOverPanel = P<CurrentOverPanel>(c, "CurrentOverPanel");
		VersusRow(co, co.gameObject, "playerTeamFlag", "playerTeamText", "opponentTeamFlag", "opponentTeamText");
		co.ballsText = Balls(co.gameObject);

		PutBotOnFloor pf = gm.putBotOnFloor = P<PutBotOnFloor>(c, "PutBotOnFloor", false, "Put your robot on the floor.");
		Btn(pf.gameObject, "ContinueButton", pf, "ContinueButton", null, "Continue");

		PausePanel pa = gm.pausePanel = P<PausePanel>(c, "PausePanel", true, "Paused");
		pa.titleText = Txt(pa.gameObject, "titleText");
		Btn(pa.gameObject, "ResumeButton", pa, "ResumeButton", null, "Resume");
		Btn(pa.gameObject, "QuitButton", pa, "QuitToMenu", null, "Quit to menu");

		CommercialPanel cp = gm.commercialPanel = P<CommercialPanel>(c, "CommercialPanel");
		cp.titleText = Txt(cp.gameObject, "titleText", "Tea time! Try these games:");
		Ws<Image>(cp, cp.gameObject, "game1");
		Ws<Text>(cp, cp.gameObject, "game1Text");
		Ws<Image>(cp, cp.gameObject, "game2");
		Ws<Text>(cp, cp.gameObject, "game2Text");
		cp.commercialGames = Sprites(i => "commercialGames_" + i, 4);
		Btn(cp.gameObject, "ContinueButton", cp, "ContinueButton", null, "Continue");

		OverCompletePanel oc = gm.overCompletePanel = P<OverCompletePanel>(c, "OverCompletePanel");
		g = oc.gameObject;
		Ws<Text>(oc, g, "title", "scoreBoard_teamNameText", "scoreBoard_teamScoreText");
		Txt(g, "Overs", "Overs:");
		Ws<Text>(oc, g, "scoreBoard_oversText");
		Txt(g, "Need", "Need:");
		Ws<Text>(oc, g, "scoreBoard_requiredText");
		oc.ballsText = Balls(g);
		Btn(g, "ContinueButton", oc, "ContinueButton", null, "Continue");

		GooglyPanel gp = gm.googlyPanel = P<GooglyPanel>(c, "GooglyPanel", true, "Googly question!");
		gp.questionText = Txt(gp.gameObject, "questionText");
		foreach (char o in "ABCD") W<Text>(gp, Btn(gp.gameObject, "Option" + o, gp, "AnswerButton", o + "").gameObject, "option" + o + "Text");
		gp.answerText = Txt(gp.gameObject, "answerText");

		MatchCompletePanel mc = gm.matchCompletePanel = P<MatchCompletePanel>(c, "MatchCompletePanel");
		Ws<Text>(mc, mc.gameObject, "titleText", "resultText");
		VersusRow(mc, mc.gameObject, "playerTeamFlag", "playerTeamText", "opponentTeamFlag", "opponentTeamText");
		mc.continueButton = Btn(mc.gameObject, "ContinueButton", mc, "ContinueButton", null, "Continue").gameObject;

		Character ch = gm.character = Add<Character>(Go(c, "Character"));
		ch.tag = "DontScale";
		ch.gameObject.AddComponent<CanvasGroup>();
		List<Image> c1 = new List<Image>(), c2 = new List<Image>();
		foreach (FieldInfo f in typeof(Character).GetFields().Where(f => f.FieldType == typeof(RectTransform)))
		{
			GameObject p = Panel(ch.gameObject, "P" + f.Name.Substring(1), false);
			f.SetValue(ch, RT(p));
			c1.Add(Img(p, "color1"));
			c2.Add(Img(p, "color2"));
		}
		ch.color1Images = c1.ToArray();
		ch.color2Images = c2.ToArray();
		Notifications(c);
	}

	static void WorldCup()
	{
		GameObject c = Canvas();
		WorldCupManager wm = Add<WorldCupManager>(Go(null, "WorldCupManager"));
		WorldCupTablePanel t = wm.worldCupTablePanel = P<WorldCupTablePanel>(c, "WorldCupTablePanel", false);
		GameObject g = t.gameObject;
		t.titleText = Txt(g, "titleText", "World Cup");
		foreach (var (f, label) in new[] { ("groupA", "Group A"), ("groupB", "Group B"), ("final", "Finals") })
			F(t, f + "Button", Btn(g, f + "Button", t, char.ToUpper(f[0]) + f.Substring(1) + "Button", null, label));
		string[] cols = { "TeamName", "Wins", "Losses", "Played", "Points" };
		for (int k = 0; k < 2; k++)
		{
			string x = "group" + "AB"[k];
			GameObject gp = Panel(g, "Group" + "AB"[k], false);
			F(t, x + "Panel", gp);
			GameObject h = Panel(gp, "Header");
			foreach (string s in new[] { "Team", "W", "L", "P", "Pts" }) Txt(h, s, s);
			Image[] fl = new Image[4];
			Text[,] cs = new Text[5, 4];
			for (int i = 0; i < 4; i++)
			{
				GameObject row = Panel(gp, "Row" + (i + 1));
				row.AddComponent<Image>();
				fl[i] = Img(row, "Flag");
				for (int j = 0; j < 5; j++) cs[j, i] = Txt(row, cols[j]);
			}
			F(t, x + "FlagImage", fl);
			for (int j = 0; j < 5; j++) F(t, x + cols[j], Enumerable.Range(0, 4).Select(i => cs[j, i]).ToArray());
			GameObject nm = Panel(gp, "NextMatch", true, "Next match:");
			F(t, x + "NextMatch_Panel", nm);
			VersusRow(t, nm, x + "NextMatch_TeamA_Flag", x + "NextMatch_TeamA_Text", x + "NextMatch_TeamB_Flag", x + "NextMatch_TeamB_Text");
			F(t, x + "NextMatch_PlayButton", Btn(nm, "PlayButton", t, "PlayButton", k, "Play"));
			F(t, x + "NextMatch_FinishedPanel", Panel(gp, "Finished", false, "Group matches are over."));
		}
		t.finalPanel = Panel(g, "Finals", false);
		foreach (var (x, n, label) in new[] { ("final1stSemi", 2, "1st semi-final:"), ("final2ndSemi", 3, "2nd semi-final:"), ("finalFinal", 4, "Final:") })
		{
			GameObject p = Panel(t.finalPanel, x, true, label);
			F(t, x + "_Panel", p);
			VersusRow(t, p, x + "_TeamAFlag", x + "_TeamAText", x + "_TeamBFlag", x + "_TeamBText");
			F(t, x + "_PlayButton", Btn(p, "PlayButton", t, "PlayButton", n, "Play", false));
		}
		WorldCupCompletePanel wc = wm.worldCupCompletePanel = P<WorldCupCompletePanel>(c, "WorldCupCompletePanel", false);
		Ws<Text>(wc, wc.gameObject, "titleText");
		W<Image>(wc, wc.gameObject, "flagImage");
		W<Text>(wc, wc.gameObject, "teamNameText");
		Btn(wc.gameObject, "ContinueButton", wc, "ContinueButton", null, "Continue");
		Notifications(c);
	}
}
