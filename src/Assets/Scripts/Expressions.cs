/*
 * Scene-wide holder of TextAsset expression data, whose text other panels pass to
 * AndroidInterface.ExpressionPlay. Instance returns an existing component found in the scene or
 * creates a new GameObject with one. Start keeps that instance alive across scene loads. It also
 * exposes a fixed ordering of the digits 0 to 9.
 */
using UnityEngine;

public class Expressions : MonoBehaviour {

	public TextAsset spalsh; 
	public TextAsset mainMenu;
	public TextAsset practiceMode;
	public TextAsset bothTeams;
	public TextAsset enterWorldCup;
	public TextAsset enterWorldCup_NoTTS;
	public TextAsset playerTeamSelected;
	public TextAsset worldCupFinal;
	public TextAsset worldCupSemi;
	public TextAsset enterQuickPlay; 
	public TextAsset tossSelect; 
	public TextAsset tossResult;
	public TextAsset anyWin;
	public TextAsset worldcupWin;
	public TextAsset anyLoose;

	public TextAsset inGame;
	public TextAsset six1;
	public TextAsset six2;
	public TextAsset six3;
	public TextAsset six4;
	public TextAsset six5;
	public TextAsset four1;
	public TextAsset four2;
	public TextAsset four3;
	public TextAsset four4;
	public TextAsset trivia;
	public TextAsset googly;

	public TextAsset out1;
	public TextAsset out2;
	public TextAsset out3;
	public TextAsset out4;
	public TextAsset out5;

	public TextAsset oneRun;
	public TextAsset twoRun;
	public TextAsset threeRun;
	public TextAsset noRun;
	public TextAsset legBye;
	public TextAsset noBall;
	public TextAsset wideBall;
	public TextAsset startGame;

	public TextAsset bookFlip;
	public TextAsset bookFlipRgb;

	public TextAsset pausePanel;
	public TextAsset teaTime;
	public TextAsset nextOver;
	public TextAsset quitGame;
	public TextAsset motionNull;
	public TextAsset[] flipSequence;
	public TextAsset[] flipSequence_1;
	public TextAsset[] flipSequence_2;
	public TextAsset[] flipSequence_3;
	public TextAsset[] flipSequence_4;

	/// <summary>
	/// A permutation of the digits 0 to 9, each used exactly once.
	/// </summary>
	private int[] flipNumbers = new int[] {1,2,8,3,7,4,5,6,0,9};
	
	private static Expressions instance;
	
	
	/// <summary>
	/// Resolved lazily on first access; a component created here has none of its TextAsset fields
	/// assigned.
	/// </summary>
	public static Expressions Instance
	{
		get 
		{
			if(instance == null)
			{
				instance = GameObject.FindObjectOfType<Expressions>();
				if(instance == null)
				{
					GameObject go = new GameObject("Expressions");
					instance = go.AddComponent<Expressions>();
				}
			}
			return Expressions.instance;    
		}
	}
	// Use this for initialization
	void Start () 
	{
		DontDestroyOnLoad(Expressions.Instance);
	}


	/// <summary>
	/// Returns the array itself, so changes a caller makes are seen by every later caller.
	/// </summary>
	public int[] FLIP_NUMBERS
	{
		get
		{
			return flipNumbers;
		}
	}
}
