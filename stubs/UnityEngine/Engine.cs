// Stand-in for the Unity engine's frame loop, level loads, input, physics queries, resources,
// preferences and GUI: only the members the game's scripts use, and the host's side in Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	// The host's side: it defines the levels, steps the frames and reads the labels drawn.
	public static class Engine
	{
		// Each level builds its objects; Application.LoadLevel(n) runs levels[n].
		public static List<Action> levels = new List<Action>();
		// The style, then the text if any, of each GUI.Label drawn in the last frame.
		public static List<string> labels = new List<string>();
		internal static List<GameObject> objects = new List<GameObject>();
		// Each running coroutine and the seconds it still waits.
		internal static Dictionary<IEnumerator, float> routines = new Dictionary<IEnumerator, float>();
		internal static int pending = -1;

		// Drops the scene and its coroutines, builds the level, then wakes and starts its scripts.
		public static void Load(int level)
		{
			objects.ForEach(o => o.destroyed = true);
			objects.Clear();
			routines.Clear();
			pending = -1;
			labels.Clear();
			Application.loadedLevel = level;
			levels[level]();
			Begin();
		}

		// One frame, in Unity's order; a level asked for in it is loaded at its end.
		public static void Step(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Begin();
			Send("FixedUpdate");
			Send("Update");
			foreach (IEnumerator routine in routines.Keys.ToList())
				if ((routines[routine] -= deltaTime) <= 0)
					Resume(routine);
			labels.Clear();
			Send("OnGUI");
			Input.EndFrame();
			if (pending >= 0)
				Load(pending);
		}

		// The components of that type on the active objects of the scene.
		internal static List<T> Live<T>() where T : Component => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

		static void Begin()
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.awake))
			{
				script.awake = true;
				Call(script, "Awake");
			}
			foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.started))
			{
				script.started = true;
				Call(script, "Start");
			}
		}

		static void Send(string methodName)
		{
			foreach (MonoBehaviour script in Live<MonoBehaviour>())
				Call(script, methodName);
		}

		// A script's exception is printed and the frame goes on, as in Unity.
		internal static void Call(MonoBehaviour script, string methodName, object value = null)
		{
			MethodInfo method = script.GetType().GetMethod(methodName);
			try
			{
				method?.Invoke(script, value == null ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(e.InnerException);
			}
		}

		// Runs a coroutine to its next yield; WaitForSeconds holds it for that long.
		internal static void Resume(IEnumerator routine)
		{
			try
			{
				if (routine.MoveNext())
				{
					routines[routine] = (routine.Current as WaitForSeconds)?.seconds ?? 0;
					return;
				}
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
			}
			routines.Remove(routine);
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Screen
	{
		public static int width;
		public static int height;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static int loadedLevel;
		public static int levelCount => Engine.levels.Count;

		public static void LoadLevel(int index)
		{
			Engine.pending = index;
		}
	}

	public enum KeyCode
	{
		Space,
		R,
		F1
	}

	public static class Input
	{
		static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);

		// The host presses or releases a key before the next frame.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed ? held.Add(key) : held.Remove(key))
				(pressed ? down : up).Add(key);
		}

		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}
	}

	public static class Physics
	{
		// The nearest collider box along the ray; a box the ray starts in is passed over, as in Unity.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (Collider collider in Engine.Live<Collider>())
			{
				Bounds box = collider.bounds;
				if (box.Contains(origin))
					continue;
				Vector3 min = box.min, max = box.max;
				float near = 0, far = distance;
				for (int i = 0; i < 3; i++)
				{
					if (direction[i] == 0)
					{
						if (origin[i] < min[i] || origin[i] > max[i])
							far = -1;
						continue;
					}
					float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far)
				{
					distance = near;
					hitInfo.point = origin + direction * near;
					found = true;
				}
			}
			return found;
		}
	}

	public static class Resources
	{
		// A texture for a file of that name, of any type, under Resources beside the build.
		public static Object Load(string path, Type systemTypeInstance)
		{
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			return Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0 ? new Texture { name = path } : null;
		}
	}

	// Kept in a file beside the build, so a setting lasts to the next start.
	public static class PlayerPrefs
	{
		static string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");

		static Dictionary<string, string> Read() => File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();

		public static string GetString(string key) => Read().GetValueOrDefault(key, "");

		public static void SetString(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public static class GUI
	{
		public static GUISkin skin;

		public static void Label(Rect position, string text, string style)
		{
			Engine.labels.Add((style + " " + text).Trim());
		}
	}
}
