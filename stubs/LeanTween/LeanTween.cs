// Stand-in for LeanTween: tweens and delayed calls that run on the engine's simulated frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public enum LeanTweenType { linear, easeOutQuad, easeInOutQuad, easeInSine, easeOutSine, easeInBack, easeOutBack }

public class LTDescr
{
	internal GameObject target;
	internal Func<Vector3> get;
	internal Action<Vector3> set;
	internal Func<Vector3, Vector3> to;
	internal Vector3 from, end;
	internal float time, delay, elapsed;
	internal bool started, loop;
	internal LeanTweenType ease;
	internal Action done;
	internal Action<float> onFloat;
	internal Action<Vector2> onVector;

	public LTDescr setEase(LeanTweenType ease) { this.ease = ease; return this; }
	public LTDescr setDelay(float delay) { this.delay = delay; return this; }
	public LTDescr setOnComplete(Action onComplete) { done = onComplete; return this; }
	public LTDescr setOnUpdate(Action<float> onUpdate) { onFloat = onUpdate; return this; }
	public LTDescr setOnUpdate(Action<Vector2> onUpdate) { onVector = onUpdate; return this; }
	/// <summary>
	/// Every loop type restarts from the start value in this stub, whereas LeanTween treats types
	/// such as pingPong differently and runs them back and forth.
	/// </summary>
	public LTDescr setLoopType(LeanTweenType loopType) { loop = true; return this; }
}

public static class LeanTween
{
	static List<LTDescr> tweens = new();

	static LTDescr Add(GameObject target, float time, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> to)
	{
		var d = new LTDescr { target = target, time = time, get = get, set = set, to = to };
		tweens.Add(d);
		return d;
	}

	static Vector3 F(float f) => new Vector3(f, 0, 0);

	public static LTDescr move(RectTransform rt, Vector2 to, float time) => Add(rt.gameObject, time, () => rt.anchoredPosition, v => rt.anchoredPosition = v, _ => to);

	public static LTDescr moveLocal(GameObject g, Vector3 to, float time) => Add(g, time, () => g.transform.localPosition, v => g.transform.localPosition = v, _ => to);

	public static LTDescr moveLocalX(GameObject g, float x, float time) => Add(g, time, () => g.transform.localPosition, v => g.transform.localPosition = v, v => new Vector3(x, v.y, v.z));

	public static LTDescr scale(GameObject g, Vector3 to, float time) => Add(g, time, () => g.transform.localScale, v => g.transform.localScale = v, _ => to);

	public static LTDescr scaleY(GameObject g, float y, float time) => Add(g, time, () => g.transform.localScale, v => g.transform.localScale = v, v => new Vector3(v.x, y, v.z));

	public static LTDescr alpha(RectTransform rt, float to, float time)
	{
		var image = rt.GetComponent<Image>();
		var text = rt.GetComponent<Text>();
		return Add(rt.gameObject, time, () => F(image ? image.color.a : text ? text.color.a : 1), v =>
		{
			if (image) image.color.a = v.x;
			if (text) text.color.a = v.x;
		}, _ => F(to));
	}

	public static LTDescr alphaCanvas(CanvasGroup group, float to, float time) => Add(group.gameObject, time, () => F(group.alpha), v => group.alpha = v.x, _ => F(to));

	public static LTDescr value(GameObject g, float from, float to, float time) => Add(g, time, () => F(from), null, _ => F(to));

	public static LTDescr value(GameObject g, Vector2 from, Vector2 to, float time) => Add(g, time, () => from, null, _ => to);

	public static LTDescr delayedCall(float delayTime, Action callback) => Add(null, delayTime, null, null, null).setOnComplete(callback);

	public static void cancel(GameObject g) => tweens.RemoveAll(d => (object)d.target == g);

	public static void cancelAll() => tweens.Clear();

	/// <summary>
	/// Does nothing in this stub, whereas LeanTween resumes paused tweens.
	/// </summary>
	public static void resumeAll() { }

	internal static void Update()
	{
		foreach (var d in tweens.ToArray()) Engine.Try(() => Step(d));
	}

	static void Step(LTDescr d)
	{
		if (!tweens.Contains(d)) return;
		if (d.target is not null && !d.target)
		{
			tweens.Remove(d);
			return;
		}
		d.elapsed += Time.deltaTime;
		if (d.elapsed < d.delay) return;
		if (!d.started)
		{
			d.started = true;
			d.from = d.get?.Invoke() ?? default;
			d.end = d.to?.Invoke(d.from) ?? default;
		}
		float r = d.time > 0 ? Math.Min(1, (d.elapsed - d.delay) / d.time) : 1;
		var v = d.from + (d.end - d.from) * Ease(d.ease, r);
		d.set?.Invoke(v);
		d.onFloat?.Invoke(v.x);
		d.onVector?.Invoke(v);
		if (r < 1) return;
		if (d.loop) d.elapsed = d.delay;
		else
		{
			tweens.Remove(d);
			d.done?.Invoke();
		}
	}

	static float Ease(LeanTweenType e, float t)
	{
		const float c = 1.70158f;
		return e switch
		{
			LeanTweenType.easeOutQuad => t * (2 - t),
			LeanTweenType.easeInOutQuad => t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t),
			LeanTweenType.easeInSine => 1 - MathF.Cos(t * MathF.PI / 2),
			LeanTweenType.easeOutSine => MathF.Sin(t * MathF.PI / 2),
			LeanTweenType.easeInBack => t * t * ((c + 1) * t - c),
			LeanTweenType.easeOutBack => 1 + (t - 1) * (t - 1) * ((c + 1) * (t - 1) + c),
			_ => t
		};
	}
}
