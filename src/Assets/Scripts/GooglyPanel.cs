/*
 * Asks the current entry's multiple-choice question, reads it aloud, reveals the four options once
 * speech ends and settles the match on the first answer. init fills the texts, hides the options
 * and speaks after 0.5s. AnswerButton sets GameManager.winner, adds the match score to the
 * lifetime total, updates achievements and speaks a verdict. When that verdict finishes speaking,
 * OnTTSComplete hands over to the match-complete panel. The win and loss flags are reset each time
 * the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class GooglyPanel : MonoBehaviour 
{
	public Text questionText;
	public Text optionAText;
	public Text optionBText;
	public Text optionCText;
	public Text optionDText;
	public Text answerText;

	bool isSpeakStart;
	bool isGameWon;
	bool isGameLost;

	public void init()
	{
		// The same word substitution as the trivia panel: only the spoken copy changes, and the
		// displayed question stays as stored.
		string[] q = DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].question.Split (' ');

		for (int i =0; i<q.Length; i++) {
			if(DataManager.getInstance().WORDS_DATA.ContainsKey(q[i]))
			{
				q[i] = DataManager.getInstance().WORDS_DATA[q[i]];
				print(q[i]);
			}
		}
		
		string correctedQuestion = string.Join(" ", q);

		questionText.text = DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].question;

		FAnalytics.INSTANCE.GooglyQuestionAppear ();

		optionAText.text = "A. " + DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].optionA;
		optionBText.text = "B. " + DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].optionB;
		optionCText.text = "C. " + DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].optionC;
		optionDText.text = "D. " + DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].optionD;

		// The parents of the option texts are deactivated so the choices stay hidden until the
		// question has been read.
		optionAText.transform.parent.gameObject.SetActive (false);
		optionBText.transform.parent.gameObject.SetActive (false);
		optionCText.transform.parent.gameObject.SetActive (false);
		optionDText.transform.parent.gameObject.SetActive (false);

		// This flag is only ever set to true in this class, so every later speech completion, the
		// verdict included, re-activates the options too.
		isSpeakStart = true;

		//delay for action
		LeanTween.delayedCall (0.5f, () => 
		                       {
			AndroidInterface.INSTANCE.SpeakTTS(correctedQuestion);
			AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.googly.text);
		}
		);

	}
	
	/// <summary>
	/// Once a win or loss is recorded, further taps are ignored, so only the first answer counts.
	/// The answer is judged by exact string equality with the stored answer.
	/// </summary>
	public void AnswerButton(string answer)
	{
		if (isGameWon || isGameLost) return;

		AudioManager.PlaySound_ButtonClick ();
		FAnalytics.INSTANCE.GooglyQuestionAnswered ();

		if (answer ==  DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].answer)
		{
			FAnalytics.INSTANCE.GooglyQuestionCorrect ();
			GameManager.winner = "player";
			isGameWon = true;

			//delay for action
			LeanTween.delayedCall (0.4f, () => 
			                       {
				AndroidInterface.INSTANCE.SpeakTTS("Thats the correct answer.");
			}
			);

			// Achievement 14 is granted on the first correct googly answer.
			if(AchievementsManager.gameAchievements[14].status==false)
			{
				AchievementsManager.getInstance().AchievementComplete(14);
			}

			// For example, a lifetime score of 950 plus a match score of 60 gives 1010, which
			// reaches 1000 and completes achievement 10 if it is still open.
			DataManager.lifetimeScore+= GameManager.currentScore;

			if(AchievementsManager.gameAchievements[10].status==false &&  DataManager.lifetimeScore>=1000)
			{
				AchievementsManager.getInstance().AchievementComplete(10);
			}
			// Only the win path calls checkAchievements; the loss path just saves the counters.
			GameManager.checkAchievements();
			
		}
		else
		{
			GameManager.winner = "opponent";
			isGameLost= true;

			//delay for action
			LeanTween.delayedCall (0.4f, () => 
			                       {
				AndroidInterface.INSTANCE.SpeakTTS("Oh No! thats a wrong answer.");
			}
			);


			DataManager.lifetimeScore+= GameManager.currentScore;
			if(AchievementsManager.gameAchievements[10].status==false &&  DataManager.lifetimeScore>=1000)
			{
				AchievementsManager.getInstance().AchievementComplete(10);
			}

			DataManager.SaveAchievementCounters();
		}
	}

	/// <summary>
	/// -1 shows the panel with no motion; otherwise it slides in from x=900 and pops its children
	/// from 0.2s on, each 0.03s apart.
	/// </summary>
	public void Enable(float delay)
	{
		gameObject.SetActive (true);

		if (delay == -1) 
		{
			return;
		}

		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f, 5f);
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (0, 5), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);
		delay += 0.2f;
		
		foreach (RectTransform obj in GetComponentsInChildren<RectTransform>()) {
			
			if(obj.gameObject.tag != "DontScale" && obj.gameObject.activeInHierarchy)
			{
				DataManager.scaleElementUp(obj.gameObject,obj.transform.localScale,1.05f,0.8f,delay);
				delay+=0.03f;
			}
		}
	}
	
	
	
	public void Disable(float delay)
	{
		if (delay == -1) 
		{
			gameObject.SetActive (false);
			return;
		}
		
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (-900, 5), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete ( () => 
		                                                                                                                                                         {
			gameObject.SetActive (false);
		}
		);
	}

	/// <summary>
	/// Clearing both flags here lets a reused panel accept an answer again in a new match.
	/// </summary>
	void OnEnable()
	{
		isGameWon = false;
		isGameLost = false;
		AndroidInterface.INSTANCE.TTScomplete += OnTTSComplete;
	}

	void OnDisable()
	{
		AndroidInterface.INSTANCE.TTScomplete -= OnTTSComplete;
	}
	
	/// <summary>
	/// The question's speech arrives with both flags false and only reveals the options. The
	/// verdict's speech arrives with one flag set and moves to the match-complete panel after 0.4s,
	/// playing the matching sound at the same moment.
	/// </summary>
	void OnTTSComplete(AndroidUnityData audata)
	{
		if (isSpeakStart) {
			optionAText.transform.parent.gameObject.SetActive (true);
			optionBText.transform.parent.gameObject.SetActive (true);
			optionCText.transform.parent.gameObject.SetActive (true);
			optionDText.transform.parent.gameObject.SetActive (true);
		}

		if (isGameWon) {
			LeanTween.delayedCall(0.4f,AudioManager.PlaySound_GameWin);
			
			GameManager.getInstance().matchCompletePanel.init();
			
			LeanTween.delayedCall(0.4f, ()=>{
				Disable(0);
				GameManager.getInstance().matchCompletePanel.Enable(0.3f);
			});
		}
		
		if (isGameLost) {
			GameManager.getInstance().matchCompletePanel.init();
			LeanTween.delayedCall (0.4f, AudioManager.PlaySound_GameLost);
			
			LeanTween.delayedCall(0.4f, ()=>{
				Disable(0);
				GameManager.getInstance().matchCompletePanel.Enable(0.3f);
			});
		}
	}
}
