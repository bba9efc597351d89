// Stand-in for the Unity engine (UnityEngine): GameObject tree, components and their lifecycle, coroutines, on a simulated clock.
#pragma warning disable CS0660, CS0661
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }
		public static implicit operator bool(Object o) => o is not null && !o.destroyed;
		public static bool operator ==(Object a, Object b) => a ? (object)a == b : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);
		internal virtual Object Clone() => (Object)MemberwiseClone();

		public static void Destroy(Object o)
		{
			// Only a GameObject can be destroyed here: passing a component throws an invalid-cast
			// exception, whereas Unity removes just that component from its object.
			if (o) Engine.doomed.Add((GameObject)o);
		}

		public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).keep = true;

		public static T FindObjectOfType<T>() where T : Object => Engine.all.Where(g => g.Live).SelectMany(g => g.comps).OfType<T>().FirstOrDefault();

		public static T Instantiate<T>(T original, Transform parent = null) where T : Object => Copy(original, parent, null);

		/// <summary>
		/// The rotation is ignored here. With a parent given, the position ends up as a local
		/// offset from that parent, whereas Unity applies the rotation and treats the position as
		/// world space.
		/// </summary>
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent = null) where T : Object => Copy(original, parent, position);

		static T Copy<T>(T o, Transform parent, Vector3? at) where T : Object
		{
			var src = o as GameObject ?? (o as Component).gameObject;
			var map = new Dictionary<Object, Object>();
			foreach (var t in src.GetComponentsInChildren<Transform>(true))
				foreach (var x in t.gameObject.comps.Prepend<Object>(t.gameObject)) map[x] = x.Clone();
			foreach (var x in map.Values)
				for (var t = x.GetType(); t != null; t = t.BaseType)
					foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						f.SetValue(x, Remap(f.GetValue(x), map));
			var g = (GameObject)map[src];
			g.name += "(Clone)";
			g.transform.p = null;
			if (at is Vector3 v) g.transform.localPosition = v;
			g.transform.SetParent(parent, false);
			return (T)map[o];
		}

		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v is Object o && map.TryGetValue(o, out var n)) return n;
			if (v is UnityEvent e) return e.Copy(x => Remap(x, map));
			if (v is Array a)
			{
				a = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
				return a;
			}
			if (v is not IList l || !v.GetType().IsGenericType) return v;
			var c = (IList)Activator.CreateInstance(v.GetType());
			foreach (var x in l) c.Add(Remap(x, map));
			return c;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> comps = new();
		internal bool asset, keep, dying;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject gameObject => this;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
		internal bool Live => !dying && !asset && activeInHierarchy;

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			Engine.all.Add(this);
			// Every object gets a RectTransform here, whereas Unity gives an ordinary GameObject a
			// plain Transform.
			transform = AddComponent<RectTransform>();
		}

		internal override Object Clone()
		{
			var g = (GameObject)base.Clone();
			g.asset = g.keep = false;
			Engine.all.Add(g);
			return g;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
			Refresh();
		}

		internal void Refresh()
		{
			foreach (var m in GetComponentsInChildren<MonoBehaviour>(true)) m.Sync();
		}

		public T GetComponent<T>() => comps.OfType<T>().FirstOrDefault();

		public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Tree(includeInactive).SelectMany(g => g.comps.OfType<T>()).ToArray();

		IEnumerable<GameObject> Tree(bool inactive) => inactive || activeInHierarchy ? transform.kids.ToArray().SelectMany(k => k.gameObject.Tree(inactive)).Prepend(this) : [];

		public T AddComponent<T>() where T : Component
		{
			var c = Activator.CreateInstance<T>();
			c.gameObject = this;
			comps.Add(c);
			(c as MonoBehaviour)?.Sync();
			return c;
		}

		public static GameObject Find(string name) => Engine.all.FirstOrDefault(g => g.Live && g.name == name);

		public void SendMessage(string methodName, object value)
		{
			// A component without the named method is silently skipped here, whereas Unity by
			// default logs an error when no component receives the message.
			foreach (var c in comps.OfType<MonoBehaviour>().ToArray()) Engine.Call(c, methodName, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
	}

	public class Transform : Component
	{
		internal Transform p;
		internal List<Transform> kids = new();
		Vector3 euler;
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Transform parent => p;
		public int childCount => kids.Count;
		public Transform GetChild(int index) => kids[index];
		/// <summary>
		/// World position here is only the sum of local offsets up the parent chain, whereas Unity
		/// also applies each parent's rotation and scale.
		/// </summary>
		public Vector3 position { get => p ? p.position + localPosition : localPosition; set => localPosition = p ? value - p.position : value; }

		public void SetParent(Transform parent, bool worldPositionStays = true)
		{
			var w = position;
			p?.kids.Remove(this);
			p = parent;
			parent?.kids.Add(this);
			if (worldPositionStays) position = w;
			gameObject.Refresh();
		}

		public void Rotate(float x, float y, float z) => euler += new Vector3(x, y, z);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 anchoredPosition { get => localPosition; set => localPosition = new Vector3(value.x, value.y, localPosition.z); }
	}

	public class Behaviour : Component
	{
		bool on = true;
		public bool enabled { get => on; set { on = value; (this as MonoBehaviour)?.Sync(); } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, running, started;

		internal override Object Clone()
		{
			var m = (MonoBehaviour)base.Clone();
			m.awoken = m.running = m.started = false;
			return m;
		}

		internal void Sync()
		{
			if (Engine.building) return;
			if (!awoken && gameObject.Live)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			bool want = awoken && enabled && gameObject.Live;
			if (want == running) return;
			running = want;
			Engine.Call(this, want ? "OnEnable" : "OnDisable");
			if (!gameObject.Live) StopAllCoroutines();
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Engine.log.Add("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var c = new Coroutine { owner = this, e = routine };
			Engine.routines.Add(c);
			c.Step();
			return c;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null) routine.done = true;
		}

		public void StopAllCoroutines()
		{
			foreach (var c in Engine.routines) if (c.owner == (object)this) c.done = true;
		}

		public void Invoke(string methodName, float time) => Engine.After(time, () => { if (this) Engine.Call(this, methodName); });

		public static void print(object message) => Debug.Log(message);
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal bool done;
		Coroutine inner;
		double until;
		int frame = -1;

		internal void Step()
		{
			if (done || Engine.time < until || inner is { done: false } || frame == Engine.frames) return;
			frame = Engine.frames;
			if (!Engine.Try(() => { if (!e.MoveNext()) done = true; else Wait(e.Current); })) done = true;
		}

		void Wait(object y)
		{
			inner = y as Coroutine ?? (y is IEnumerator i ? owner.StartCoroutine(i) : null);
			until = y is WaitForSeconds w ? Engine.time + w.seconds - 1e-6 : 0;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Engine
	{
		public static List<string> shown = new(), log = new();
		public static bool quit;
		internal static double time;
		internal static int frames;
		internal static bool building;
		internal static string scene = "", loading;
		internal static List<GameObject> all = new(), doomed = new();
		internal static List<Coroutine> routines = new();
		internal static HashSet<KeyCode> down = new(), pressed = new();
		static List<(double at, Action a)> later = new();
		static Dictionary<(Type, string, int), MethodInfo> methods = new();

		public static void Frame()
		{
			time += 1 / 30.0;
			frames++;
			(down, pressed) = (pressed, down);
			for (bool again = true; again;)
			{
				again = false;
				foreach (var m in Behaviours())
					if (m.running && !m.started)
					{
						m.started = again = true;
						Call(m, "Start");
					}
			}
			foreach (var m in Behaviours()) if (m.running && m.started) Call(m, "Update");
			for (int i = routines.Count; i-- > 0;) routines[i].Step();
			routines.RemoveAll(c => c.done);
			List<(double at, Action a)> due;
			lock (later)
			{
				due = later.Where(x => x.at <= time + 1e-6).OrderBy(x => x.at).ToList();
				later.RemoveAll(due.Contains);
			}
			foreach (var x in due) Try(x.a);
			LeanTween.Update();
			for (int i = 0; i < doomed.Count; i++) Kill(doomed[i]);
			doomed.Clear();
			if (loading != null) Load();
			down.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 30); i > 0; i--) Frame();
		}

		public static void After(float seconds, Action a)
		{
			lock (later) later.Add((time + seconds, a));
		}

		public static void PressKey(KeyCode k) => pressed.Add(k);

		public static void MakeAsset(GameObject go)
		{
			foreach (var t in go.GetComponentsInChildren<Transform>(true)) t.gameObject.asset = true;
		}

		public static List<GameObject> Roots() => all.Where(g => g.transform.parent == null && !g.asset).ToList();

		public static void Reset()
		{
			all.ForEach(Mark);
			all.Clear();
			doomed.Clear();
			routines.Clear();
			shown.Clear();
			log.Clear();
			pressed.Clear();
			down.Clear();
			Resources.assets.Clear();
			JsonUtility.ids.Clear();
			LeanTween.cancelAll();
			lock (later) later.Clear();
			time = frames = 0;
			quit = building = false;
			scene = "";
			loading = null;
		}

		static MonoBehaviour[] Behaviours() => all.SelectMany(g => g.comps).OfType<MonoBehaviour>().ToArray();

		static void Load()
		{
			foreach (var r in Roots()) if (!r.keep) Kill(r);
			scene = loading;
			loading = null;
			shown.Add("scene: " + scene);
			building = true;
			Try(SceneManager.scenes[scene]);
			building = false;
			foreach (var m in Behaviours()) m.Sync();
		}

		static void Kill(GameObject g)
		{
			if (g.destroyed) return;
			var tree = g.GetComponentsInChildren<Transform>(true);
			foreach (var t in tree) t.gameObject.dying = true;
			var ms = g.GetComponentsInChildren<MonoBehaviour>(true);
			foreach (var m in ms) m.Sync();
			foreach (var m in ms) if (m.awoken) Call(m, "OnDestroy");
			g.transform.p?.kids.Remove(g.transform);
			foreach (var t in tree)
			{
				Mark(t.gameObject);
				all.Remove(t.gameObject);
			}
		}

		static void Mark(GameObject g)
		{
			g.destroyed = true;
			g.comps.ForEach(c => c.destroyed = true);
		}

		internal static bool Try(Action a)
		{
			try
			{
				a();
				return true;
			}
			catch (Exception e)
			{
				log.Add("Exception: " + (e is TargetInvocationException { InnerException: { } i } ? i : e));
				return false;
			}
		}

		internal static void Call(object o, string name, params object[] args)
		{
			var m = Method(o.GetType(), name, args.Length) ?? Method(o.GetType(), name, 0);
			if (m != null) Try(() => m.Invoke(o, m.GetParameters().Length == 0 ? null : args));
		}

		static MethodInfo Method(Type t, string name, int n)
		{
			if (!methods.TryGetValue((t, name, n), out var m))
				for (var x = t; x != null && m == null; x = x.BaseType)
					m = methods[(t, name, n)] = x.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(i => i.Name == name && i.GetParameters().Length == n);
			return m;
		}
	}
}
