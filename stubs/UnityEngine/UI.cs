// Stand-in for Unity's UI and media (UnityEngine.UI, UnityEngine.Events, sounds, placeholder assets): components that hold what a person sees and hears.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class TextAsset : Object
	{
		public string text { get; }
		public TextAsset(string text) { this.text = text; }
		public override string ToString() => text;
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
	}

	public class Animator : Behaviour { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// Unity would start audio output here; this stub plays nothing and only sets isPlaying and
		/// appends a "sound" or "sound loop" line with the clip's name to Engine.shown.
		/// </summary>
		public void Play()
		{
			isPlaying = true;
			Engine.shown.Add((loop ? "sound loop: " : "sound: ") + clip.name);
		}

		public void Stop()
		{
			if (isPlaying) Engine.shown.Add("sound stopped: " + clip.name);
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip clip) => Engine.shown.Add("sound: " + clip.name);
	}
}

namespace UnityEngine.Events
{

	public class UnityEvent
	{
		public List<(Object target, string method, object arg)> persistentCalls = new();

		public void AddPersistentListener(Object target, string method, object arg = null) => persistentCalls.Add((target, method, arg));

		public void Invoke()
		{
			foreach (var (t, m, a) in persistentCalls.ToArray()) if (t) Engine.Call(t, m, a == null ? [] : [a]);
		}

		internal UnityEvent Copy(Func<object, object> map) => new() { persistentCalls = persistentCalls.Select(c => ((Object)map(c.target), c.method, map(c.arg))).ToList() };
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
		public Sprite sprite, overrideSprite;
	}

	public class Button : Behaviour
	{
		public bool interactable = true;
		public UnityEvent onClick = new();
	}

	public class Scrollbar : Behaviour
	{
		public float value;
	}

	public class Outline : Behaviour { }

	public class Dropdown : Behaviour
	{
		public class OptionData
		{
			public string text;
		}

		public List<OptionData> options = new();
		public Text captionText;

		public void AddOptions(List<string> options)
		{
			this.options.AddRange(options.Select(s => new OptionData { text = s }));
			if (this.options.Count > 0) captionText.text = this.options[0].text;
		}

		public void ClearOptions() => options.Clear();
	}
}
