// Stand-in for the Unity engine's player loop and its services (Time, Input, Debug, Application,
// SceneManager, PlayerPrefs, Resources). The host (example/ or a test) registers the scenes, holds
// and releases the input and calls Step once a frame. What a player would see or hear happen once is
// printed as one line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]

namespace UnityEngine
{
	public static class Engine
	{
		public const int FramesPerSecond = 60;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		internal class Invocation
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public double repeat;
		}

		internal static readonly List<GameObject> s_objects = new List<GameObject>();

		internal static readonly List<Routine> s_routines = new List<Routine>();

		internal static readonly List<Invocation> s_invocations = new List<Invocation>();

		private static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();

		private static readonly Dictionary<Tuple<Type, string>, MethodInfo> s_methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

		private static string s_pendingScene;

		private static bool s_building;

		/// <summary>
		/// Every line printed since the last Reset.
		/// </summary>
		public static readonly List<string> Lines = new List<string>();

		/// <summary>
		/// Whether printed lines also go to the console.
		/// </summary>
		public static bool Echo;

		public static string SceneName { get; private set; }

		public static bool QuitRequested { get; internal set; }

		public static GameObject[] Objects
		{
			get { return s_objects.ToArray(); }
		}

		public static IList<string> Labels
		{
			get { return GUILayout.s_labels; }
		}

		internal static void Print(string line)
		{
			Lines.Add(line);
			if (Echo)
			{
				Console.WriteLine(line);
			}
		}

		internal static void RegisterScene(string name, Action build)
		{
			s_scenes[name] = build;
		}

		/// <summary>
		/// Opens a scene now, as the editor does with the scene it plays.
		/// </summary>
		public static void Open(string name)
		{
			Load(name);
			SwitchScene();
		}

		internal static void Load(string name)
		{
			if (!s_scenes.ContainsKey(name))
			{
				throw new ArgumentException("Scene '" + name + "' is not registered");
			}
			s_pendingScene = name;
		}

		/// <summary>
		/// Runs build as a scene file is loaded: Awake waits until everything it makes is in place.
		/// </summary>
		public static void Build(Action build)
		{
			s_building = true;
			try
			{
				build();
			}
			finally
			{
				s_building = false;
			}
			foreach (MonoBehaviour b in Behaviours())
			{
				AwakeIfReady(b);
			}
		}

		internal static void AwakeIfReady(MonoBehaviour b)
		{
			if (!s_building && !b.m_awoken && b.IsAlive && s_objects.Contains(b.gameObject) && b.gameObject.activeInHierarchy)
			{
				b.m_awoken = true;
				b.Send("Awake");
			}
		}

		private static void SwitchScene()
		{
			string name = s_pendingScene;
			s_pendingScene = null;
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.m_destroyed && go.transform.parent == null && !go.m_kept)
				{
					Object.Destroy(go);
				}
			}
			SceneName = name;
			Print("[scene] " + name);
			Build(s_scenes[name]);
		}

		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects)
			{
				foreach (Component component in go.m_components)
				{
					if (component is MonoBehaviour)
					{
						list.Add((MonoBehaviour)component);
					}
				}
			}
			return list;
		}

		private static bool Runs(MonoBehaviour b)
		{
			return b.IsAlive && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>
		/// One frame: time moves on, then Awake where it still waits, Start, Update, the coroutines
		/// and invokes that are due, OnGUI, and a pending scene switch.
		/// </summary>
		public static void Step()
		{
			Time.s_frame++;
			List<MonoBehaviour> behaviours = Behaviours();
			foreach (MonoBehaviour b in behaviours)
			{
				AwakeIfReady(b);
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (Runs(b) && !b.m_started)
				{
					b.m_started = true;
					b.Send("Start");
				}
			}
			foreach (MonoBehaviour b in behaviours)
			{
				if (Runs(b) && b.m_started)
				{
					b.Send("Update");
				}
			}
			foreach (Routine r in s_routines.ToArray())
			{
				if (!r.owner.IsAlive || !r.owner.gameObject.activeInHierarchy)
				{
					s_routines.Remove(r);
				}
				else if (s_routines.Contains(r) && Time.s_frame >= r.frame && Time.now + 1e-9 >= r.until)
				{
					Advance(r);
				}
			}
			foreach (Invocation v in s_invocations.ToArray())
			{
				if (!v.owner.IsAlive)
				{
					s_invocations.Remove(v);
				}
				else if (s_invocations.Contains(v) && Time.now + 1e-9 >= v.due)
				{
					if (v.repeat > 0)
					{
						v.due += v.repeat;
					}
					else
					{
						s_invocations.Remove(v);
					}
					v.owner.Send(v.name);
				}
			}
			GUILayout.s_labels.Clear();
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Runs(b))
				{
					b.Send("OnGUI");
				}
			}
			if (s_pendingScene != null)
			{
				SwitchScene();
			}
		}

		/// <summary>
		/// Resumes a routine up to its next yield and notes when it is due again: WaitForEndOfFrame
		/// later in this frame, WaitForSeconds once the time has passed, anything else next frame.
		/// </summary>
		internal static void Advance(Routine r)
		{
			if (!r.body.MoveNext())
			{
				s_routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.until = wait == null ? 0 : Time.now + wait.m_seconds;
			r.frame = r.body.Current is WaitForEndOfFrame ? Time.s_frame : Time.s_frame + 1;
		}

		internal static MethodInfo Method(Type type, string name)
		{
			Tuple<Type, string> key = Tuple.Create(type, name);
			MethodInfo method;
			if (!s_methods.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null; t = t.BaseType)
				{
					method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				s_methods[key] = method;
			}
			return method;
		}

		/// <summary>
		/// Sends a message to every active behaviour, as the engine does with OnApplicationQuit.
		/// </summary>
		internal static void Broadcast(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
			{
				if (Runs(b))
				{
					b.Send(message);
				}
			}
		}

		/// <summary>
		/// Back to a machine that has just started: no objects, scenes, prefabs, saved values, input
		/// or platform state, and the time at zero.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToArray())
			{
				if (!go.m_destroyed)
				{
					Object.Destroy(go);
				}
			}
			s_routines.Clear();
			s_invocations.Clear();
			s_scenes.Clear();
			s_pendingScene = null;
			SceneName = null;
			QuitRequested = false;
			Lines.Clear();
			GUILayout.s_labels.Clear();
			Time.s_frame = 0;
			Input.s_held.Clear();
			Input.s_down.Clear();
			Input.s_up.Clear();
			PlayerPrefs.s_values.Clear();
			Resources.s_assets.Clear();
			Application.s_reachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			OVRInput.s_down.Clear();
			OVRManager.s_menuFrame = -1;
			Oculus.Platform.Entitlements.s_entitled = false;
			Oculus.Platform.Leaderboards.Reset();
			ControllerAndroid.Reset();
		}
	}

	public static class Time
	{
		internal static int s_frame;

		internal static double now
		{
			get { return s_frame / (double)Engine.FramesPerSecond; }
		}

		public static float time
		{
			get { return (float)now; }
		}

		public static float deltaTime
		{
			get { return 1f / Engine.FramesPerSecond; }
		}
	}

	/// <summary>
	/// Buttons and keys by name ("Cancel", "Space"), held and released by the host between frames;
	/// down and up each last the one frame after the change.
	/// </summary>
	public static class Input
	{
		internal static readonly HashSet<string> s_held = new HashSet<string>();

		internal static readonly Dictionary<string, int> s_down = new Dictionary<string, int>();

		internal static readonly Dictionary<string, int> s_up = new Dictionary<string, int>();

		public static void Hold(string name)
		{
			if (s_held.Add(name))
			{
				s_down[name] = Time.s_frame + 1;
			}
		}

		public static void Release(string name)
		{
			if (s_held.Remove(name))
			{
				s_up[name] = Time.s_frame + 1;
			}
		}

		private static bool InFrame(Dictionary<string, int> frames, string name)
		{
			int frame;
			return frames.TryGetValue(name, out frame) && frame == Time.s_frame;
		}

		public static bool GetButtonDown(string buttonName)
		{
			return InFrame(s_down, buttonName);
		}

		public static bool GetButton(string buttonName)
		{
			return s_held.Contains(buttonName);
		}

		public static bool GetButtonUp(string buttonName)
		{
			return InFrame(s_up, buttonName);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return InFrame(s_down, key.ToString());
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Engine.Print("[log] " + message);
		}
	}

	public static class Application
	{
		internal static NetworkReachability s_reachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static NetworkReachability internetReachability
		{
			get { return s_reachability; }
		}

		/// <summary>
		/// The application pauses and quits: the behaviours hear OnApplicationPause and
		/// OnApplicationQuit, and the host stops.
		/// </summary>
		public static void Quit()
		{
			Engine.Broadcast("OnApplicationPause");
			Engine.Broadcast("OnApplicationQuit");
			Engine.Print("[quit] the application quits");
			Engine.QuitRequested = true;
		}
	}

	/// <summary>
	/// Saved values, kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		public static bool HasKey(string key)
		{
			return s_values.ContainsKey(key);
		}

		public static void SetInt(string key, int value)
		{
			s_values[key] = value;
		}

		public static int GetInt(string key)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetFloat(string key, float value)
		{
			s_values[key] = value;
		}

		public static float GetFloat(string key)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is float ? (float)value : 0f;
		}

		public static void SetString(string key, string value)
		{
			s_values[key] = value;
		}

		public static string GetString(string key)
		{
			object value;
			return s_values.TryGetValue(key, out value) && value is string ? (string)value : string.Empty;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }

		public TextAsset(string text)
		{
			this.text = text;
		}
	}

	/// <summary>
	/// Prefabs that the host adds by path, and text files from the Resources folder copied beside
	/// the build.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();

		/// <summary>
		/// Takes the object and its children out of the scene and keeps it as the prefab at path.
		/// </summary>
		public static void Add(string path, GameObject prefab)
		{
			TakeOut(prefab);
			s_assets[path] = prefab;
		}

		private static void TakeOut(GameObject go)
		{
			Engine.s_objects.Remove(go);
			foreach (Transform child in go.transform.m_children)
			{
				TakeOut(child.gameObject);
			}
		}

		public static T Load<T>(string path) where T : Object
		{
			if (typeof(T) == typeof(TextAsset))
			{
				string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
				return File.Exists(file) ? (T)(Object)new TextAsset(File.ReadAllText(file)) : null;
			}
			Object asset;
			if (!s_assets.TryGetValue(path, out asset))
			{
				return null;
			}
			return asset as T ?? (T)(Object)((GameObject)asset).GetComponent(typeof(T));
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// The host registers what a scene file would hold: build makes the scene's objects.
		/// </summary>
		public static void RegisterScene(string sceneName, System.Action build)
		{
			Engine.RegisterScene(sceneName, build);
		}

		/// <summary>
		/// The switch happens at the end of the frame.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			Engine.Load(sceneName);
		}
	}
}

namespace UnityEngine.UI
{
}

namespace UnityEngine.Rendering
{
}
