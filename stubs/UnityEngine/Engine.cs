// Stand-in for Unity's player loop, time, input, scenes and prefs (not Unity): written from the calls that the game's scripts make,
// with the host-side calls that Unity's editor and player would make (build a scene, set a field, hold a key, click, run frames).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static string pendingScene;
		static Dictionary<GameObject, float> destroyAt = new Dictionary<GameObject, float>();
		static List<Routine> routines = new List<Routine>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static int frameCount;

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator steps;
			public float resumeAt;
			public int frame;
		}

		public static void Frame()
		{
			if (pendingScene != null)
			{
				LoadScene();
			}
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.awoken))
			{
				script.awoken = true;
				Send(script, "Awake");
			}
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(s => !s.started && s.enabled))
			{
				script.started = true;
				Send(script, "Start");
			}
			if (Time.timeScale > 0)
			{
				Call("FixedUpdate");
				Physics2D.Step();
			}
			Call("Update");
			foreach (Animator animator in Object.FindObjectsOfType<Animator>().Where(a => a.enabled))
			{
				animator.ChooseState();
			}
			foreach (Routine routine in routines.ToList())
			{
				if (routine.owner.destroyed || !routine.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(routine);
				}
				else if (routine.frame < frameCount && Time.time >= routine.resumeAt)
				{
					Resume(routine);
				}
			}
			Call("LateUpdate");
			foreach (GameObject due in destroyAt.Where(d => d.Value <= Time.time).Select(d => d.Key).ToList())
			{
				destroyAt.Remove(due);
				Remove(due);
			}
			Time.Advance();
			frameCount++;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / 0.02f); i++)
			{
				Frame();
			}
		}

		public static void Hold(string key, bool down)
		{
			if (down)
			{
				Input.held.Add(key);
			}
			else
			{
				Input.held.Remove(key);
			}
		}

		public static bool Click(Button button)
		{
			if (!button.gameObject.activeInHierarchy || !button.interactable)
			{
				return false;
			}
			button.onClick.Invoke();
			return true;
		}

		public static void SetField(object target, string field, object value) =>
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

		public static GameObject Prefab(GameObject original)
		{
			objects.Remove(original);
			foreach (Transform child in original.transform.children)
			{
				Prefab(child.gameObject);
			}
			return original;
		}

		static void Call(string method)
		{
			foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>())
			{
				if (script.started && script.enabled && script.gameObject.activeInHierarchy)
				{
					Send(script, method);
				}
			}
		}

		internal static void Send(Component target, string method, object argument = null)
		{
			if (target.destroyed)
			{
				return;
			}
			if (!methods.TryGetValue((target.GetType(), method), out MethodInfo info))
			{
				info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(target.GetType(), method)] = info;
			}
			info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, info.GetParameters().Length == 0 ? null : new[] { argument }, null);
		}

		internal static void SendAll(GameObject target, string method, object argument)
		{
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList())
			{
				Send(script, method, argument);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
		{
			Routine routine = new Routine { owner = owner, steps = steps };
			routines.Add(routine);
			Resume(routine);
		}

		static void Resume(Routine routine)
		{
			if (!routine.steps.MoveNext())
			{
				routines.Remove(routine);
				return;
			}
			routine.frame = frameCount;
			routine.resumeAt = Time.time + ((routine.steps.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static void Destroy(GameObject obj, float delay)
		{
			if (!destroyAt.ContainsKey(obj))
			{
				destroyAt[obj] = Time.time + delay;
			}
		}

		static void Remove(GameObject obj)
		{
			obj.destroyed = true;
			obj.components.ForEach(c => c.destroyed = true);
			objects.Remove(obj);
			obj.transform.parent?.children.Remove(obj.transform);
			foreach (Transform child in obj.transform.children.ToList())
			{
				Remove(child.gameObject);
			}
		}

		static void LoadScene()
		{
			objects.ToList().ForEach(Remove);
			destroyAt.Clear();
			routines.Clear();
			Physics2D.Clear();
			Application.loadedLevelName = pendingScene;
			Time.LevelLoaded();
			Action build = SceneManager.scenes[pendingScene];
			pendingScene = null;
			build();
		}
	}

	public static class Time
	{
		static decimal now, sinceLoad;
		public static float timeScale = 1;
		/// <summary>
		/// Each frame takes a fixed 0.02 seconds scaled by timeScale, and Update and FixedUpdate
		/// each run once per frame. Unity measures deltaTime from real frame time and may run
		/// FixedUpdate several times or not at all.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
		public static float time => (float)now;
		public static float timeSinceLevelLoad => (float)sinceLoad;

		internal static void Advance()
		{
			now += 0.02m * (decimal)timeScale;
			sinceLoad += 0.02m * (decimal)timeScale;
		}

		internal static void LevelLoaded() => sinceLoad = 0;
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();

		/// <summary>
		/// Any axis name reads the left and right keys and jumps straight to -1, 0 or 1; Unity
		/// reads the named axis and smooths keyboard input over time.
		/// </summary>
		public static float GetAxis(string axisName) => (held.Contains("right") ? 1 : 0) - (held.Contains("left") ? 1 : 0);

		/// <summary>
		/// Any button name reads the space key.
		/// </summary>
		public static bool GetButton(string buttonName) => held.Contains("space");

		public static bool GetKey(string name) => held.Contains(name);
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string openedURL { get; private set; }

		public static void LoadLevel(string name)
		{
			if (SceneManager.scenes.ContainsKey(name))
			{
				Engine.pendingScene = name;
			}
			else
			{
				Console.Error.WriteLine("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			}
		}

		public static void OpenURL(string url)
		{
			// The address is recorded and printed instead of being opened as Unity does.
			openedURL = url;
			Console.WriteLine(url);
		}
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values are kept in memory only; Unity saves PlayerPrefs between runs.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static bool HasKey(string key) => values.ContainsKey(key);

		public static int GetInt(string key) => values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value) => values[key] = value;

		public static void DeleteAll() => values.Clear();
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);

		/// <summary>
		/// Nothing is drawn, unlike Unity's scene-view lines.
		/// </summary>
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Gizmos
	{
		public static Color color;

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void Register(string name, Action build) => scenes[name] = build;
	}
}
