/*
 * Keeps one audio object alive across scene loads and offers static methods that play the clips
 * assigned to it in the inspector. Awake keeps the first instance, destroys any later copy, and
 * then adds two AudioSources. One plays overlapping one-shot effects and the other loops ambient
 * sound. Every static method reaches its clips and sources through the static instance, so none of
 * them may be called before the first Awake has run.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {

	static AudioManager instance = null;

	public AudioClip buttonClick, titleMusic, ambientSounds, gameWin, gameLost;
	public AudioClip out_1, out_2, out_3, out_4, out_5;
	public AudioClip noRuns, oneRun, twoRuns, threeRuns, fourRuns_1, fourRuns_2, sixRuns_1, sixRuns_2;
	public AudioClip legByes, noBall, wideBall;

	AudioSource effectsSource, ambientSource;

	void Awake() {
		// A copy that arrives with a reloaded scene destroys itself before adding sources, so the
		// clips and sources of the first instance stay in use.
		if (instance) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		effectsSource = gameObject.AddComponent<AudioSource> ();
		ambientSource = gameObject.AddComponent<AudioSource> ();
		ambientSource.loop = true;
	}

	/// <summary>
	/// PlayOneShot lets several effects overlap on the single effects source without cutting each
	/// other off.
	/// </summary>
	static void play(AudioClip clip) {
		instance.effectsSource.PlayOneShot (clip);
	}

	public static void PlaySound_ButtonClick() {
		play (instance.buttonClick);
	}

	/// <summary>
	/// Title music goes through the one-shot effects source, so it plays once and does not loop.
	/// </summary>
	public static void PlaySound_TitleMusic() {
		play (instance.titleMusic);
	}

	public static void PlaySound_AmbientSounds() {
		// Assigning the clip and calling Play restarts ambient audio from its beginning. The
		// source was set to loop in Awake, so it keeps playing until StopSound_AmbientSounds.
		instance.ambientSource.clip = instance.ambientSounds;
		instance.ambientSource.Play ();
	}

	public static void StopSound_AmbientSounds() {
		instance.ambientSource.Stop ();
	}

	public static void PlaySound_GameWin() {
		play (instance.gameWin);
	}

	public static void PlaySound_GameLost() {
		play (instance.gameLost);
	}

	public static void PlaySound_Out_1() {
		play (instance.out_1);
	}

	public static void PlaySound_Out_2() {
		play (instance.out_2);
	}

	public static void PlaySound_Out_3() {
		play (instance.out_3);
	}

	public static void PlaySound_Out_4() {
		play (instance.out_4);
	}

	public static void PlaySound_Out_5() {
		play (instance.out_5);
	}

	public static void PlaySound_NoRuns() {
		play (instance.noRuns);
	}

	public static void PlaySound_OneRun() {
		play (instance.oneRun);
	}

	public static void PlaySound_TwoRuns() {
		play (instance.twoRuns);
	}

	public static void PlaySound_ThreeRuns() {
		play (instance.threeRuns);
	}

	public static void PlaySound_FourRuns_1() {
		play (instance.fourRuns_1);
	}

	public static void PlaySound_FourRuns_2() {
		play (instance.fourRuns_2);
	}

	public static void PlaySound_SixRuns_1() {
		play (instance.sixRuns_1);
	}

	public static void PlaySound_SixRuns_2() {
		play (instance.sixRuns_2);
	}

	public static void PlaySound_LegByes() {
		play (instance.legByes);
	}

	public static void PlaySound_NoBall() {
		play (instance.noBall);
	}

	public static void PlaySound_WideBall() {
		play (instance.wideBall);
	}
}
