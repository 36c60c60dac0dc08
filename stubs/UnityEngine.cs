// Stand-in for the Unity engine, which can't run here: not Unity. It keeps one flat world of objects,
// sends the scripts' messages by name as Unity does, runs a frame when the start asks and builds
// scenes from the builders that the start registers. Only the members that the scripts and the
// start call are here: no physics, rendering, audio or transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).persistent = true;
		}

		public static void DestroyImmediate(Object target)
		{
			Engine.Destroy((GameObject)target);
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().FirstOrDefault();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal readonly List<Component> components = new List<Component>();
		internal bool persistent;
		internal bool destroyed;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			Engine.Add(this);
		}

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			active = value;
			if (value)
			{
				Engine.AwakeAll();
			}
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			Engine.Add(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public static GameObject Find(string name)
		{
			return Engine.Objects.FirstOrDefault(o => o.active && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.Objects.FirstOrDefault(o => o.active && o.tag == tag);
		}

		public override string ToString()
		{
			return name + (components.Count > 0 ? ": " + string.Join(", ", components) : "");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public override string ToString()
		{
			return GetType().Name;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;

		public override string ToString()
		{
			return GetType().Name + (enabled ? "" : " (disabled)");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Console.WriteLine(message);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Later(this, methodName, time);
		}

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Engine.Send(this, methodName));
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(new Engine.Routine { owner = this, body = routine });
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	/// <summary>
	/// The stand-in's player loop, driven by the start; Unity has no such class.
	/// </summary>
	public static class Engine
	{
		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator body;
			internal int frame;
			internal double until;
		}

		class Call
		{
			internal MonoBehaviour owner;
			internal string method;
			internal double due;
		}

		/// <summary>The scene builders, by build index.</summary>
		public static readonly List<Action> Scenes = new List<Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Call> calls = new List<Call>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static int loadedLevel;
		internal static int pendingLevel = -1;
		internal static AsyncOperation loading;
		static double clock;
		static int frame;
		static bool building;

		public static IReadOnlyList<GameObject> Objects
		{
			get { return objects; }
		}

		internal static void Add(GameObject gameObject)
		{
			objects.Add(gameObject);
		}

		internal static void Add(Component component)
		{
			if (component is MonoBehaviour behaviour)
			{
				behaviours.Add(behaviour);
			}
		}

		/// <summary>Runs one frame of step seconds, scaled by Time.timeScale.</summary>
		public static void Frame(float step)
		{
			Input.NextFrame();
			if (pendingLevel >= 0)
			{
				Load();
			}
			Time.deltaTime = step * Time.timeScale;
			clock += Time.deltaTime;
			frame++;
			for (bool any = true; any;)
			{
				any = false;
				foreach (MonoBehaviour behaviour in Live(b => !b.started))
				{
					behaviour.started = any = true;
					Send(behaviour, "Start");
				}
			}
			foreach (MonoBehaviour behaviour in Live(b => b.started))
			{
				Send(behaviour, "Update");
			}
			foreach (Routine routine in routines.ToArray())
			{
				if (frame > routine.frame && clock >= routine.until - 1e-6)
				{
					Run(routine);
				}
			}
			foreach (Call call in calls.Where(c => clock >= c.due - 1e-6).OrderBy(c => c.due).ToArray())
			{
				calls.Remove(call);
				Send(call.owner, call.method);
			}
			GUI.drawn = null;
			foreach (MonoBehaviour behaviour in Live(b => b.started))
			{
				Send(behaviour, "OnGUI");
			}
		}

		/// <summary>Sends OnTriggerEnter or OnTriggerExit to the scripts of both objects.</summary>
		public static void Trigger(GameObject mover, GameObject zone, bool enter)
		{
			string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
			foreach (MonoBehaviour behaviour in mover.components.OfType<MonoBehaviour>().ToArray())
			{
				Send(behaviour, message, zone.GetComponent<Collider>());
			}
			foreach (MonoBehaviour behaviour in zone.components.OfType<MonoBehaviour>().ToArray())
			{
				Send(behaviour, message, mover.GetComponent<Collider>());
			}
		}

		/// <summary>Calls a method by name, private ones too; as in Unity, an exception is logged and play goes on.</summary>
		public static object Send(MonoBehaviour target, string message, params object[] args)
		{
			if (!methods.TryGetValue((target.GetType(), message), out MethodInfo method))
			{
				method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[(target.GetType(), message)] = method;
			}
			try
			{
				return method?.Invoke(target, args.Length > 0 ? args : null);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine(target.GetType().Name + "." + message + ": " + e.InnerException.Message);
				return null;
			}
		}

		/// <summary>Awake for the scripts of active objects that have not had it, once the builder has wired the fields.</summary>
		internal static void AwakeAll()
		{
			if (building)
			{
				return;
			}
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.awoken && b.gameObject.activeSelf).ToArray())
			{
				behaviour.awoken = true;
				Send(behaviour, "Awake");
			}
		}

		internal static void Later(MonoBehaviour owner, string method, float delay)
		{
			calls.Add(new Call { owner = owner, method = method, due = clock + delay });
		}

		internal static void Run(Routine routine)
		{
			routines.Remove(routine);
			if (routine.body == null || !routine.owner.gameObject.activeSelf || !routine.body.MoveNext())
			{
				return;
			}
			routine.frame = frame;
			routine.until = clock + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
			routines.Add(routine);
		}

		internal static void Destroy(GameObject gameObject)
		{
			gameObject.destroyed = true;
			objects.Remove(gameObject);
			behaviours.RemoveAll(b => b.gameObject == gameObject);
			routines.RemoveAll(r => r.owner.gameObject == gameObject);
			calls.RemoveAll(c => c.owner.gameObject == gameObject);
		}

		static IEnumerable<MonoBehaviour> Live(Func<MonoBehaviour, bool> filter)
		{
			foreach (MonoBehaviour behaviour in behaviours.ToArray())
			{
				if (behaviour.enabled && behaviour.gameObject.activeSelf && !behaviour.gameObject.destroyed && filter(behaviour))
				{
					yield return behaviour;
				}
			}
		}

		static void Load()
		{
			foreach (GameObject gameObject in objects.Where(o => !o.persistent).ToArray())
			{
				Destroy(gameObject);
			}
			loadedLevel = pendingLevel;
			pendingLevel = -1;
			building = true;
			Scenes[loadedLevel]();
			building = false;
			AwakeAll();
			if (loading != null)
			{
				loading.progress = 1;
				loading.isDone = true;
				loading = null;
			}
		}
	}

	public class AsyncOperation
	{
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		/// <summary>Set by Quit; the start's loop ends on it.</summary>
		public static bool hasQuit;

		public static int loadedLevel
		{
			get { return Engine.loadedLevel; }
		}

		/// <summary>Loads on the next frame.</summary>
		public static void LoadLevel(int index)
		{
			Engine.pendingLevel = index;
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("OpenURL " + url);
		}

		public static void Quit()
		{
			Console.WriteLine("Quit");
			hasQuit = true;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static KeyCode? sent;
		static KeyCode? released;

		public static bool GetKeyUp(KeyCode key)
		{
			return released == key;
		}

		public static float GetAxis(string axisName)
		{
			axes.TryGetValue(axisName, out float value);
			return value;
		}

		/// <summary>The start's typed key: it reads as released for the next frame alone.</summary>
		public static void SendKeyUp(KeyCode key)
		{
			sent = key;
		}

		/// <summary>The start's typed axis value, held until set again.</summary>
		public static void SetAxis(string axisName, float value)
		{
			axes[axisName] = value;
		}

		internal static void NextFrame()
		{
			released = sent;
			sent = null;
		}
	}

	/// <summary>Kept in PlayerPrefs.txt in the working directory, read at the first use, written by Save.</summary>
	public static class PlayerPrefs
	{
		const string path = "PlayerPrefs.txt";
		static readonly Dictionary<string, int> values = File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key)
		{
			values.TryGetValue(key, out int value);
			return value;
		}

		public static void SetInt(string key, int value)
		{
			values[key] = value;
		}

		public static void Save()
		{
			File.WriteAllLines(path, values.Select(p => p.Key + "=" + p.Value));
		}

		public static void DeleteAll()
		{
			values.Clear();
		}

		public static string Listing()
		{
			return string.Join(" ", values.Select(p => p.Key + "=" + p.Value));
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>Plays nothing: it counts the calls and keeps the last delay.</summary>
	public class AudioSource : Behaviour
	{
		int plays;
		float delay;

		public void PlayDelayed(float delay)
		{
			plays++;
			this.delay = delay;
		}

		public override string ToString()
		{
			return base.ToString() + (plays > 0 ? " played " + plays + "x after " + delay + " s" : "");
		}
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

		public bool GetBool(string name)
		{
			flags.TryGetValue(name, out bool value);
			return value;
		}

		public void SetBool(string name, bool value)
		{
			flags[name] = value;
		}

		public override string ToString()
		{
			return base.ToString() + string.Concat(flags.Select(f => " " + f.Key + "=" + f.Value));
		}
	}

	public class Collider : Component
	{
	}

	public class Renderer : Component
	{
		Material[] list = new Material[0];

		/// <summary>A copy, as in Unity: editing it changes nothing until it is assigned back.</summary>
		public Material[] materials
		{
			get { return (Material[])list.Clone(); }
			set { list = (Material[])value.Clone(); }
		}

		public override string ToString()
		{
			return "Renderer " + string.Join("/", list.Select(m => m.name));
		}
	}

	public class Material : Object
	{
	}

	public class Texture2D : Object
	{
	}

	/// <summary>Only the alpha is kept; nothing is drawn, so black and every other hue look alike.</summary>
	public struct Color
	{
		public float a;

		public static Color black
		{
			get { return new Color { a = 1 }; }
		}
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	/// <summary>Nothing is drawn: the rectangle is not kept.</summary>
	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public static class GUI
	{
		public static Color color;

		/// <summary>What was drawn this frame, for the start's show; nothing is rendered.</summary>
		public static string drawn;

		public static void DrawTexture(Rect position, Texture2D image)
		{
			drawn = image.name + " alpha " + Math.Max(0, color.a).ToString("0.00");
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
	}

	public static class SceneManager
	{
		/// <summary>Loads on the next frame; the operation is done once the scene is built.</summary>
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
		{
			Application.LoadLevel(sceneBuildIndex);
			return Engine.loading = new AsyncOperation();
		}

		public static Scene GetActiveScene()
		{
			return new Scene { buildIndex = Application.loadedLevel };
		}
	}
}

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float value;

		public override string ToString()
		{
			return "Slider " + value.ToString("0.##");
		}
	}

	public class Text : Behaviour
	{
		public string text = "";

		public override string ToString()
		{
			return "Text \"" + text + "\"";
		}
	}

	public class Image : Behaviour
	{
	}

	public class Button : Behaviour
	{
		public bool interactable = true;

		public override string ToString()
		{
			return "Button" + (interactable ? "" : " (not interactable)");
		}
	}
}

namespace UnityEngine.Advertisements
{
	/// <summary>An empty placeholder, so that LevelSelector's using line resolves; the scripts call nothing here.</summary>
	public static class Advertisement
	{
	}
}
