/*
 * Runs the menu screen. One MenuManager instance is kept as the shared entry point. On start, and
 * again whenever the Android text-to-speech layer reports it is ready, it resets the background
 * and shows either the intro or the mode-selection panel, depending on DataManager.loadToScreen.
 * The button handlers swap panels by hiding whichever panel matches DataManager's current screen
 * and then enabling the requested one.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;

using GoogleMobileAds.Api;

public class MenuManager : MonoBehaviour
{

    public BackAtMenu backAtMenu;
    public IntroPanel introPanel;
    public ParentAppBar parentAppBar;
    public MainMenuPanel mainMenuPanel;
    public ModeSelectionPanel modeSelectionPanel;
    public ExitPanel exitPanel;
    public HowToPlay howToPlay;
    public PracticePanel practicePanel;
    public WorldCupPanel worldCupPanel;
    public QuickPlayPanel quickPlayPanel;
    public AchievementsPanel achievementsPanel;
    public RectTransform gameBG;
    public RectTransform botSelection;

    /// <summary>
    /// Set by the first MenuManager to run Start, and later copies destroy themselves. getInstance
    /// returns null until that first Start has run.
    /// </summary>
    private static MenuManager instance;

    public static MenuManager getInstance()
    {
        return instance;
    }
    void OnEnable()
    {
        // Subscribing here and unsubscribing in OnDisable stops the Android event from reaching a
        // disabled or destroyed menu.
        AndroidInterface.INSTANCE.TTSinit += OnInitTTS;
    }

    void OnDisable()
    {
        AndroidInterface.INSTANCE.TTSinit -= OnInitTTS;
    }

    void OnBotConnected(AndroidUnityData pdata)
    {

    }

    /// <summary>
    /// When TTS is ready, the bot selection overlay is hidden and the panels are reset again
    /// through init, so init can run more than once.
    /// </summary>
    void OnInitTTS()
    {
        botSelection.gameObject.SetActive(false);
        init();
    }

    public void Start()
    {

        // This cleanup and the AtGameStart call come before the singleton check, so they also run
        // for a duplicate that is about to be destroyed.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        AndroidInterface.INSTANCE.AtGameStart();


        if (instance)
        {
            Destroy(this.gameObject);
            return;
        }
        instance = this;


        BTInfo.INSTANCE.ConnSuccess();
        init();
    }

    public void init()
    {
        gameBG.gameObject.SetActive(false);
        // Hides the background and fades it to alpha 0 in 0.01 s, so a later reveal starts from
        // fully transparent.
        LeanTween.alpha(getInstance().gameBG, 0f, 0.01f).setEase(LeanTweenType.easeInOutQuad);


        achievementsPanel.init();
        // Only MainMenu and ModeSelectionMenu are handled. For any other value, every panel keeps
        // whatever active state it already has.
        if (DataManager.loadToScreen == DataManager.TypeOfScreen.MainMenu)
        {
            introPanel.Enable(0.5f);
            mainMenuPanel.gameObject.SetActive(false);
            modeSelectionPanel.gameObject.SetActive(false);
            practicePanel.gameObject.SetActive(false);
            worldCupPanel.gameObject.SetActive(false);
            quickPlayPanel.gameObject.SetActive(false);
            parentAppBar.gameObject.SetActive(false);
            achievementsPanel.gameObject.SetActive(false);
        }
        else if (DataManager.loadToScreen == DataManager.TypeOfScreen.ModeSelectionMenu)
        {
            introPanel.gameObject.SetActive(false);
            mainMenuPanel.gameObject.SetActive(false);

            modeSelectionPanel.Enable(1, 0.5f);
            parentAppBar.Enable(0.5f);

            practicePanel.gameObject.SetActive(false);
            worldCupPanel.gameObject.SetActive(false);
            quickPlayPanel.gameObject.SetActive(false);
            achievementsPanel.gameObject.SetActive(false);
        }
    }




    public void AchievementsButton()
    {
        AudioManager.PlaySound_ButtonClick();
        backAtMenu.Disable();
        // Only the panel matching the current screen is hidden. If the screen is none of these
        // four, nothing is hidden before the achievements panel opens.
        if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.ModeSelectionMenu)
        {
            modeSelectionPanel.Disable(1, 0f);
        }
        else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.PracticeMenu)
        {
            practicePanel.Disable(1, 0f);
        }
        else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.WorldCupMenu)
        {
            worldCupPanel.Disable(1, 0f);
        }
        else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.QuickPlayMenu)
        {
            quickPlayPanel.Disable(1, 0f);
        }
        achievementsPanel.Enable(-1, 0.2f);
    }

    public void InfoButton()
    {
        AudioManager.PlaySound_ButtonClick();
        backAtMenu.Disable();
        if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.ModeSelectionMenu)
        {
            modeSelectionPanel.Disable(1, 0f);
        }
        else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.PracticeMenu)
        {
            practicePanel.Disable(1, 0f);
        }
        else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.WorldCupMenu)
        {
            worldCupPanel.Disable(1, 0f);
        }
        else if (DataManager.getCurrentScreen() == DataManager.TypeOfScreen.QuickPlayMenu)
        {
            quickPlayPanel.Disable(1, 0f);
        }
        howToPlay.Enable(-1, 0.2f);
    }

    public void showExitPanel()
    {
        // Hides the mode-selection panel whatever screen is current, then enables the exit panel.
        modeSelectionPanel.Disable(-1, 0f);
        exitPanel.Enable(1, 0.1f);
    }
}
