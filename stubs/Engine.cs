// Stand-in for the Unity engine (not the real thing): the frame loop, Time, Application and PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float frameLength = 0.02f;
		public static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Object> toDestroy = new List<Object>();
		internal static double time, fixedTime;
		internal static int levelToLoad = -1;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		public static void Reset()
		{
			foreach (GameObject g in objects) g.destroyed = true;
			objects.Clear(); coroutines.Clear(); toDestroy.Clear(); levels.Clear();
			time = fixedTime = 0; levelToLoad = -1;
			Time.timeScale = 1; Time.fixedDeltaTime = 0.02f; Time.deltaTime = 0; Time.frameCount = 0;
			Application.loadedLevel = 0; Application.quitRequested = false;
			PlayerPrefs.ints.Clear(); PlayerPrefs.strings.Clear();
			Input.Clear(); Input.axes.Clear();
			Physics2D.Reset();
			Random.InitState(0);
		}

		public static GameObject Prefab(GameObject root)
		{
			root.prefab = true;
			return root;
		}

		internal static List<GameObject> Active() { return objects.Where(g => g.activeInHierarchy).ToList(); }

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Active().SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(m => m && m.enabled).ToList();
		}

		internal static MethodInfo Method(Type type, string name, bool withArgument)
		{
			string key = type.FullName + "." + name + withArgument;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= (withArgument ? 1 : 0));
			return m;
		}

		internal static object Invoke(MonoBehaviour target, MethodInfo method, object[] args)
		{
			try { return method.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
		}

		internal static void LogException(Exception e) { Console.Error.WriteLine(e); }

		internal static bool Send(MonoBehaviour m, string name, object argument = null)
		{
			MethodInfo method = Method(m.GetType(), name, argument != null);
			if (method == null) return false;
			object result = Invoke(m, method, method.GetParameters().Length == 1 ? new[] { argument } : null);
			if (result is IEnumerator) m.StartCoroutine((IEnumerator)result);
			return true;
		}

		static void Resume(Func<Coroutine, bool> due)
		{
			foreach (Coroutine c in coroutines.ToList())
				if (!c.stopped && due(c)) c.Step();
			coroutines.RemoveAll(c => c.stopped || !c.alive);
		}

		public static void Frame()
		{
			StartFresh();
			Time.frameCount++;
			// Every frame lasts 0.02 seconds of unscaled time here, while Unity measures the real
			// frame duration.
			Time.deltaTime = frameLength * Time.timeScale;
			time += Time.deltaTime;
			while (Time.timeScale > 0 && fixedTime + Time.fixedDeltaTime <= time + 1e-6)
			{
				fixedTime += Time.fixedDeltaTime;
				foreach (MonoBehaviour m in Behaviours()) Send(m, "FixedUpdate");
				Physics2D.Step();
				Resume(c => c.waitFor is WaitForFixedUpdate);
			}
			foreach (MonoBehaviour m in Behaviours()) if (m.started) Send(m, "Update");
			Resume(c => c.frame < Time.frameCount && !(c.waitFor is WaitForFixedUpdate || c.waitFor is WaitForEndOfFrame) && (!(c.waitFor is WaitForSeconds) || c.resumeTime <= time + 1e-6));
			StartFresh();
			Resume(c => c.waitFor is WaitForEndOfFrame);
			DestroyPending();
			if (levelToLoad >= 0)
			{
				int level = levelToLoad;
				levelToLoad = -1;
				foreach (GameObject g in objects.Where(g => g.transform.parent == null && !g.prefab).ToList()) toDestroy.Add(g);
				DestroyPending();
				foreach (GameObject g in objects) g.destroyed = true;
				objects.Clear();
				Application.loadedLevel = level;
				levels[level]();
			}
			StartFresh();
			Input.Clear();
		}

		static void StartFresh()
		{
			for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(m => !m.started).ToList()).Count > 0;)
				foreach (MonoBehaviour m in fresh)
				{
					m.started = true;
					// Only Start is sent here; Unity also calls Awake and OnEnable before Start,
					// which this stub engine does not.
					Send(m, "Start");
				}
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 1e-4f; t += frameLength) Frame();
		}

		static void DestroyPending()
		{
			while (toDestroy.Count > 0)
			{
				List<Object> batch = toDestroy.ToList();
				toDestroy.Clear();
				foreach (Object o in batch)
				{
					if (!o) continue;
					if (o is GameObject)
					{
						var all = ((GameObject)o).transform.Hierarchy();
						foreach (Transform t in all)
							foreach (MonoBehaviour m in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(m, "OnDestroy");
						((GameObject)o).transform.Attach(null);
						foreach (Transform t in all)
						{
							t.gameObject.destroyed = true;
							foreach (Component c in t.gameObject.components) c.destroyed = true;
							objects.Remove(t.gameObject);
						}
					}
					else
					{
						var c = (Component)o;
						if (c is MonoBehaviour) Send((MonoBehaviour)c, "OnDestroy");
						c.destroyed = true;
						c.gameObject.components.Remove(c);
					}
				}
			}
		}

		internal static List<Transform> Hierarchy(this Transform t)
		{
			var list = new List<Transform> { t };
			foreach (Transform c in t.children) list.AddRange(c.Hierarchy());
			return list;
		}
	}

	public static class Time
	{
		public static float timeScale { get; set; }
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get; set; }
		public static int frameCount { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
	}

	public static class Application
	{
		/// <summary>
		/// This stub always returns true; Unity returns true only when running in the Editor.
		/// </summary>
		public static bool isEditor { get { return true; } }
		public static int loadedLevel { get; internal set; }
		public static bool quitRequested { get; internal set; }
		public static void LoadLevel(int index) { Engine.levelToLoad = index; }
		/// <summary>
		/// This stub prints the URL instead of opening it in a browser as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		/// <summary>
		/// This stub only prints a line and sets quitRequested, which ends the command loop in
		/// Program; Unity closes the player.
		/// </summary>
		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			quitRequested = true;
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// These values are kept only in memory and are cleared by Engine.Reset, unlike Unity's
		/// PlayerPrefs, which persist between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		internal static Dictionary<string, string> strings = new Dictionary<string, string>();
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static string GetString(string key) { string v; return strings.TryGetValue(key, out v) ? v : ""; }
		public static void SetString(string key, string value) { strings[key] = value; }
	}
}
