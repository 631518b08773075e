// Stand-in for the Unity engine's player loop and its static services (Application, Time, Input,
// Debug, Screen). Engine is the part a host drives: it builds scenes through SceneLoader, runs
// frames and delivers keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameSeconds = 0.02f;

		/// <summary>Builds the named scene; set by the host.</summary>
		public static Action<string> SceneLoader;

		public static bool QuitRequested;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		private static HashSet<KeyCode> _keysNext = new HashSet<KeyCode>();
		internal static string pendingLevel;
		private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();

		/// <summary>The key is down during the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			_keysNext.Add(key);
		}

		/// <summary>Takes the object out of the scene: it is neither found nor run until instantiated.</summary>
		public static void MakePrefab(GameObject go)
		{
			roots.Remove(go);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameSeconds);
			for (int i = 0; i < frames && !QuitRequested; i++)
				Frame();
		}

		public static void Frame()
		{
			keysDown = _keysNext;
			_keysNext = new HashSet<KeyCode>();
			foreach (MonoBehaviour mb in Behaviours())
				StartOnce(mb);
			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
			{
				StartOnce(mb);
				if (Alive(mb))
					Invoke(mb, "Update");
			}
			// Here each live script gets FixedUpdate exactly once a frame, after every Update.
			// Unity instead runs FixedUpdate on its own fixed timestep, before Update, zero or
			// more times a frame.
			foreach (MonoBehaviour mb in live)
				if (Alive(mb))
					Invoke(mb, "FixedUpdate");
			keysDown.Clear();
			if (pendingLevel != null)
				LoadNow();
		}

		/// <summary>Clears the scene and the engine's state, as a new run of the player has it.</summary>
		public static void Reset()
		{
			foreach (GameObject go in roots.ToArray())
				DestroyTree(go);
			roots.Clear();
			pendingLevel = null;
			keysDown.Clear();
			_keysNext.Clear();
			QuitRequested = false;
			Time.timeScale = 1f;
			PlayerPrefs.Reload();
			Social.Active = new UnityEngine.SocialPlatforms.Impl.Local();
		}

		/// <summary>Every active object of the scene whose path ends with the given segments.</summary>
		public static List<GameObject> FindAll(string path)
		{
			List<GameObject> found = new List<GameObject>();
			string[] segments = path.Split('/');
			foreach (GameObject root in roots.ToArray())
				FindIn(root, segments, found);
			return found;
		}

		private static void FindIn(GameObject go, string[] segments, List<GameObject> found)
		{
			if (!go.activeInHierarchy)
				return;
			Transform t = go.transform;
			int i = segments.Length - 1;
			while (i >= 0 && t != null && t.gameObject.name == segments[i])
			{
				t = t.parent;
				i--;
			}
			if (i < 0)
				found.Add(go);
			foreach (Transform child in go.transform.children.ToArray())
				FindIn(child.gameObject, segments, found);
		}

		private static void LoadNow()
		{
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in roots.ToArray())
				DestroyTree(go);
			roots.Clear();
			if (SceneLoader != null)
				SceneLoader(level);
		}

		// The scripts of the active objects, children's before their parent's.
		private static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject root in roots.ToArray())
				CollectBehaviours(root, list);
			return list;
		}

		private static void CollectBehaviours(GameObject go, List<MonoBehaviour> list)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Transform child in go.transform.children.ToArray())
				CollectBehaviours(child.gameObject, list);
			foreach (Component c in go.components)
				if (c is MonoBehaviour && ((MonoBehaviour)c).enabled)
					list.Add((MonoBehaviour)c);
		}

		private static bool Alive(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy && InScene(mb.gameObject);
		}

		private static void StartOnce(MonoBehaviour mb)
		{
			if (!mb.started && Alive(mb))
			{
				mb.started = true;
				Invoke(mb, "Start");
			}
		}

		internal static bool InScene(GameObject go)
		{
			Transform t = go.transform;
			while (t.parent != null)
				t = t.parent;
			return !go.destroyed && roots.Contains(t.gameObject);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (!mb.awoken)
			{
				mb.awoken = true;
				Invoke(mb, "Awake");
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!InScene(go) || !go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour)
					Awake((MonoBehaviour)c);
			foreach (Transform child in go.transform.children.ToArray())
				AwakeTree(child.gameObject);
		}

		internal static void Destroyed(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
				Invoke(c, "OnDestroy");
		}

		internal static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
				DestroyTree(child.gameObject);
			foreach (Component c in go.components.ToArray())
				Destroyed(c);
			go.destroyed = true;
			Transform parent = go.transform.parent;
			if (parent != null)
				parent.children.Remove(go.transform);
			else
				roots.Remove(go);
		}

		/// <summary>Copies the object, its children and its components' fields; references inside the copied tree point into the copy.</summary>
		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(original, null, map);
			copy.name = original.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields(pair.Key, pair.Value, map);
			AwakeTree(copy);
			return copy;
		}

		private static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			if (parent != null)
				go.transform.parent = parent;
			go.active = source.active;
			go.layer = source.layer;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
			{
				if (c is Transform)
					continue;
				Component n = (Component)Activator.CreateInstance(c.GetType());
				n.gameObject = go;
				go.components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				CloneTree(child.gameObject, go.transform, map);
			return go;
		}

		private static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					f.SetValue(target, CopyValue(f.GetValue(source), map));
			}
		}

		private static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value is Object && map.ContainsKey((Object)value))
				return map[(Object)value];
			if (value is Array)
			{
				Array a = (Array)((Array)value).Clone();
				for (int i = 0; i < a.Length; i++)
					a.SetValue(CopyValue(a.GetValue(i), map), i);
				return a;
			}
			if (value is IList && value.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in (IList)value)
					list.Add(CopyValue(item, map));
				return list;
			}
			return value;
		}

		/// <summary>Calls the method on every script of the object that has it, with or without its one argument.</summary>
		internal static void Send(GameObject go, string methodName, bool hasArg, object value)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Invoke(c, methodName, hasArg, value);
		}

		/// <summary>Calls a method of the script by name, as the engine and NGUI's delegates do; false when it has none.</summary>
		public static bool Invoke(object target, string methodName, bool hasArg = false, object value = null)
		{
			MethodInfo m = FindMethod(target.GetType(), methodName, hasArg);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
				args[0] = Convert(value, ps[0].ParameterType);
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		private static object Convert(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value) || !(value is IConvertible))
				return value;
			return System.Convert.ChangeType(value, type);
		}

		private static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			string key = type.FullName + ":" + name + ":" + hasArg;
			MethodInfo found;
			if (_methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					int n = m.GetParameters().Length;
					if (m.Name != name || n > 1)
						continue;
					if (found == null || n == (hasArg ? 1 : 0))
						found = m;
				}
			}
			_methods[key] = found;
			return found;
		}
	}

	public static class Application
	{
		/// <summary>
		/// This is true in every context here. In Unity it is false in the editor outside Play
		/// mode.
		/// </summary>
		public static bool isPlaying { get { return true; } }

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadLevel(string name)
		{
			Engine.pendingLevel = name;
		}

		public static void OpenURL(string url)
		{
			// This only prints the address. Unity's OpenURL hands it to the system to open.
			Console.WriteLine("[Application] OpenURL " + url);
		}

		public static void Quit()
		{
			// Unity's Quit closes the player. Here it saves the prefs and sets QuitRequested,
			// which ends Engine.Run's loop after the current frame.
			Console.WriteLine("[Application] Quit");
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;

		/// <summary>
		/// Unity measures the real length of the last frame. Here every frame counts as
		/// FrameSeconds scaled by timeScale: 0.02 at timeScale 1 and 0.01 at 0.5.
		/// </summary>
		public static float deltaTime { get { return Engine.FrameSeconds * timeScale; } }

		/// <summary>
		/// This is fixed at FrameSeconds and read-only here, while Unity's fixedDeltaTime can be
		/// set.
		/// </summary>
		public static float fixedDeltaTime { get { return Engine.FrameSeconds; } }
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key)
		{
			return Engine.keysDown.Contains(key);
		}
	}

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		public static void Log(object message)
		{
			// This writes to standard output rather than to Unity's log.
			Console.WriteLine(message);
		}

		public static void LogWarning(object message)
		{
			Console.WriteLine("Warning: " + message);
		}
	}

	public static class Screen
	{
		/// <summary>
		/// The size is always 720 by 1280 here. Unity gives the current screen or window size in
		/// pixels.
		/// </summary>
		public static int width { get { return 720; } }

		public static int height { get { return 1280; } }
	}
}
