/*
 * Shows the current trivia fact, reads it aloud and reveals the continue button only once speech
 * finishes. Enable runs init, slides the panel in from the side picked by direction, pops its
 * children and plays the trivia expression. OnEnable and OnDisable attach and detach the
 * speech-complete handler. ContinueButton slides the panel out, builds and shows the play screen
 * after 0.5s, and enables putBotOnFloor at 1.4s.
 */
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class DidYouKnowPanel : MonoBehaviour 
{

	public Text factText;

	public GameObject continueButton;

	bool ttsStarted;

	public void init()
	{
		// Each space-separated word that exactly matches a WORDS_DATA key is swapped for its
		// value, for speech only. A word with punctuation attached does not match, and the
		// on-screen text keeps the original fact.
		string[] s = DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].fact.Split (' ');
		for (int i =0; i<s.Length; i++) {
			if(DataManager.getInstance().WORDS_DATA.ContainsKey(s[i]))
			{
				s[i] = DataManager.getInstance().WORDS_DATA[s[i]];
				print(s[i]);
			}
		}

		string correctedFacts = string.Join(" ", s);

		ttsStarted = true;
		// Speech starts 0.2s later. Because Enable activates the object right after init, OnEnable
		// has subscribed to TTScomplete before speaking begins.
		LeanTween.delayedCall(0.2f, ()=>
		                      {
			print("sending trivia Did you know ? "+ correctedFacts );
			AndroidInterface.INSTANCE.SpeakTTS("Did you know ? "+correctedFacts );
		}
		);

		factText.text = DataManager.didYouKnows [DataManager.getCurrentDYKNo ()].fact;
		FAnalytics.INSTANCE.FactTold ();

		// Hidden until OnTTSComplete reports the end of speech.
		continueButton.SetActive (false);
	}

	public void ContinueButton()
	{
		AudioManager.PlaySound_ButtonClick ();
		// Direction -1 sends the panel off to x=-900 with no delay.
		Disable (-1,0);

		LeanTween.delayedCall(0.5f, ()=>
		{
			//show play screen 
			GameManager.getInstance().InitializePlayScreen();
			GameManager.getInstance().EnablePlayScreen(0.4f);
		}
		);

		LeanTween.delayedCall(1.4f, ()=>
		                      {
			GameManager.getInstance().putBotOnFloor.Enable();
		}
		);
	}

	/// <summary>
	/// direction scales the 900 start offset, so 1 enters from the right and -1 from the left;
	/// child pops start 0.3s into the slide.
	/// </summary>
	public void Enable(int direction,float delay)
	{
		init ();
		gameObject.SetActive (true);
		GetComponent<RectTransform> ().anchoredPosition = new Vector2 (900f * direction, 9.4f);
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (0, 9.4f), 0.4f).setEase (LeanTweenType.easeOutBack).setDelay (delay);
		delay += 0.3f;
		foreach (RectTransform obj in GetComponentsInChildren<RectTransform>()) {
			if(obj.gameObject.tag != "DontScale" && obj.gameObject.activeInHierarchy)
			{
				DataManager.scaleElementUp(obj.gameObject,obj.transform.localScale,1.05f,0.8f,delay);
				delay+=0.03f;
			}
		}

		ttsStarted = true;
		LeanTween.delayedCall(0.7f, ()=>
		                      {
			AndroidInterface.INSTANCE.ExpressionPlay(Expressions.Instance.trivia.text);
		}
		);

	}

	public void Disable(int direction,float delay)
	{
		LeanTween.move (GetComponent<RectTransform> (), new Vector2 (900f * direction, 9.4f), 0.4f).setEase (LeanTweenType.easeInOutQuad).setDelay (delay).setOnComplete ( () => 
		                                                                                                                                                                      {
			gameObject.SetActive (false);
		}
		);
	}

	void OnEnable()
	{
		AndroidInterface.INSTANCE.TTScomplete += OnTTSComplete;
	}

	void OnDisable()
	{
		AndroidInterface.INSTANCE.TTScomplete -= OnTTSComplete;
	}

	/// <summary>
	/// ttsStarted is only ever set to true in this class, so any speech completion while the panel
	/// is enabled reveals and pops the button.
	/// </summary>
	void OnTTSComplete(AndroidUnityData audata)
	{
		if (ttsStarted) {
			continueButton.SetActive (true);
			DataManager.scaleElementUp (continueButton.gameObject, continueButton.transform.localScale, 1.05f, 0.8f, 0);
		}
	}
}
