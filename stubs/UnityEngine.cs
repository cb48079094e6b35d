// Stand-in for the Unity engine and its UI and event-system modules: not the engine, only the
// members that src/ and example/ call, so that the game's scripts run in a console program.
// Engine.Frame runs one frame of the engine's loop; rendering, physics and input are not here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Only a null reference tests false here; Unity also tests a destroyed object false.
		/// </summary>
		public static implicit operator bool(Object o) => (object)o != null;
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag;
		bool active = true;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			// Every object gets a RectTransform here, where Unity gives objects made with new
			// GameObject a plain Transform.
			transform = AddComponent<RectTransform>();
			all.Add(this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable, OnDisable and, on first
		/// activation, Awake.
		/// </summary>
		public void SetActive(bool value) => active = value;

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public void SendMessage(string methodName, object value = null)
		{
			// A behaviour without the method is skipped silently here; Unity's SendMessage by
			// default logs an error when no component receives it.
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) Engine.Call(b, methodName, value);
		}

		public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		/// <summary>
		/// Assigning parent keeps localPosition here, so the world position moves, while Unity's
		/// parent setter keeps the world position. Position here also ignores the parent's rotation
		/// and scale.
		/// </summary>
		public Transform parent;
		public Vector3 position
		{
			get => parent ? parent.position + localPosition : localPosition;
			set => localPosition = parent ? value - parent.position : value;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void Invoke(string methodName, float time) => Engine.Later(time, () => Engine.Call(this, methodName));
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public void Play() => Console.WriteLine("Sound " + clip.name + " volume " + volume + " pitch " + pitch);
		public void PlayDelayed(float delay) => Engine.Later(delay, Play);
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collision(GameObject other) => gameObject = other;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float sqrMagnitude => x * x + y * y;
		public void Normalize() { float m = MathF.Sqrt(sqrMagnitude); x /= m; y /= m; }
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public override string ToString() => "(" + x + ", " + y + ")";
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
		public static float Distance(Vector3 a, Vector3 b) { Vector3 d = a - b; return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z); }
		public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new Color(1, 0, 0, 1);
		public static Color black => new Color(0, 0, 0, 1);
	}

	public static class Mathf
	{
		public static float MoveTowards(float current, float target, float maxDelta) =>
			Math.Abs(target - current) <= maxDelta ? target : current + Math.Sign(target - current) * maxDelta;
		public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
		public static float Abs(float f) => Math.Abs(f);
	}

	public struct Keyframe
	{
		public float time, value;
		public Keyframe(float time, float value) { this.time = time; this.value = value; }
	}

	public class AnimationCurve
	{
		public Keyframe[] keys;
		public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

		/// <summary>
		/// Keys are joined by straight lines here, where Unity eases between them by their
		/// tangents; a curve without keys throws here but gives 0 in Unity.
		/// </summary>
		public float Evaluate(float time)
		{
			if (time <= keys[0].time) return keys[0].value;
			for (int i = 1; i < keys.Length; i++)
			{
				Keyframe a = keys[i - 1], b = keys[i];
				if (time <= b.time) return a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time);
			}
			return keys[keys.Length - 1].value;
		}
	}

	public class RangeAttribute : Attribute
	{
		public RangeAttribute(float min, float max) { }
	}

	public class HideInInspector : Attribute { }

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Time
	{
		public static float deltaTime, time;
	}

	/// <summary>Kept in memory; Save writes them to a file in the working folder that the next run reads.</summary>
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs = File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => prefs[key] = value;
		public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value));
		public static void DeleteAll() => prefs.Clear();
	}

	/// <summary>The engine's loop: Start, then Update of the live behaviours, then due Invoke calls and tweens.</summary>
	public static class Engine
	{
		static List<(float due, Action act)> invokes = new List<(float, Action)>();
		static List<Func<float, bool>> tweens = new List<Func<float, bool>>();

		internal static void Later(float delay, Action act) => invokes.Add((Time.time + delay, act));
		internal static void AddTween(Func<float, bool> tick) => tweens.Add(tick);

		internal static void Call(MonoBehaviour b, string method, object value = null)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, m.GetParameters().Select(p => value ?? p.DefaultValue).ToArray());
		}

		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			List<MonoBehaviour> live = GameObject.all.Where(g => g.activeInHierarchy)
				.SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.enabled).ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started))
			{
				b.started = true;
				Call(b, "Start");
			}
			foreach (MonoBehaviour b in live) Call(b, "Update");
			foreach (var i in invokes.Where(i => i.due <= Time.time).ToList())
			{
				invokes.Remove(i);
				i.act();
			}
			foreach (Func<float, bool> t in tweens.ToList())
				if (!t(deltaTime)) tweens.Remove(t);
		}

		internal static void Clear()
		{
			GameObject.all.Clear();
			invokes.Clear();
			tweens.Clear();
		}
	}

	namespace SceneManagement
	{
		public static class SceneManager
		{
			/// <summary>Told the scene's name once the objects of the scene left are dropped; example/ builds the new one.</summary>
			public static Action<string> sceneLoaded;

			public static void LoadScene(string sceneName)
			{
				// The scene changes inside this call, where Unity completes LoadScene in the next
				// frame.
				Debug.Log("Scene " + sceneName);
				Engine.Clear();
				sceneLoaded?.Invoke(sceneName);
			}
		}
	}

	namespace UI
	{
		public class Text : Behaviour
		{
			public string text = "";
			public Color color;
		}

		public class Image : Behaviour
		{
			public RectTransform rectTransform => GetComponent<RectTransform>();
		}

		public class Selectable : Behaviour
		{
			public bool interactable = true;
		}

		public class Shadow : Behaviour
		{
			public Color effectColor;
		}
	}

	namespace EventSystems
	{
		public class PointerEventData
		{
			public Vector2 position;
		}

		public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
		public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
		public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	}
}
