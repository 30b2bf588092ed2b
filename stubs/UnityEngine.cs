// Stand-in for the Unity engine: only the members that the game's scripts call, plus the host's
// handle (PlayerLoop, SceneManager.scenes) through which a program builds scenes and plays frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// Copies the object and its components with their fields, as a prefab is copied.
		public static GameObject Instantiate(GameObject original, Transform parent = null)
		{
			var copy = new GameObject { tag = original.tag };
			copy.SetActive(original.activeSelf);
			// Only this object and its own components are copied; children of the original are
			// left behind, unlike Unity, which copies the whole hierarchy.
			copy.transform = (Transform)original.transform.MemberwiseClone();
			copy.transform.gameObject = copy;
			copy.transform.parent = parent;
			foreach (var component in original.components)
			{
				var clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add(clone);
			}
			return copy;
		}

		/// <summary>
		/// Only a GameObject leaves play here, and at once; a component passed in stays, unlike
		/// Unity, which removes that component and destroys objects only after the current frame's
		/// update loop.
		/// </summary>
		public static void Destroy(Object obj) => PlayerLoop.objects.Remove(obj as GameObject);

		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keptOnLoad = true;
	}

	public class GameObject : Object
	{
		public Transform transform;
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool keptOnLoad;
		internal readonly List<Component> components = new();

		public GameObject()
		{
			transform = new Transform { gameObject = this };
			PlayerLoop.objects.Add(this);
		}

		public void SetActive(bool value) => activeSelf = value;

		public T GetComponent<T>() => transform is T own ? own : components.OfType<T>().FirstOrDefault();

		public T GetComponentInParent<T>()
		{
			var found = GetComponent<T>();
			return found != null || transform.parent == null ? found : transform.parent.gameObject.GetComponentInParent<T>();
		}

		// A RectTransform takes the place of the object's Transform.
		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			if (component is Transform own)
			{
				transform = own;
			}
			else
			{
				components.Add(component);
			}
			return component;
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (var component in components.ToArray())
			{
				PlayerLoop.Call(component, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			var steps = Steps(routine);
			if (steps.MoveNext())
			{
				PlayerLoop.coroutines.Add((this, steps));
			}
		}

		public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)GetType().GetMethod(methodName, PlayerLoop.anyInstance).Invoke(this, null));

		// One step a frame; a WaitForSeconds takes steps until its scaled seconds are over.
		private static IEnumerator Steps(IEnumerator routine)
		{
			while (routine.MoveNext())
			{
				float wait = routine.Current is WaitForSeconds waitFor ? waitFor.seconds : 0;
				do
				{
					yield return null;
					wait -= Time.deltaTime;
				}
				while (wait > 0);
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) => this.seconds = seconds;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		public Quaternion localRotation;
		public Transform parent;

		public Vector3 position
		{
			// Adds the parent's position only and ignores its rotation and scale, which Unity
			// applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3();
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => $"({x:0.##}, {y:0.##})";
	}

	// Kept as its Euler angles: nothing here renders.
	public struct Quaternion
	{
		public Vector3 eulerAngles;

		public static Quaternion Euler(Vector3 euler) => new Quaternion { eulerAngles = euler };
	}

	public static class Mathf
	{
		public static int CeilToInt(float f) => (int)Math.Ceiling(f);
	}

	public static class Random
	{
		private static readonly System.Random generator = new();

		public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
		public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }
		private bool paused;

		public void Play() => isPlaying = true;

		public void Pause()
		{
			paused |= isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			isPlaying |= paused;
			paused = false;
		}
	}

	public class Animator : Behaviour { }

	public class Collider : Component { }

	public class Collision
	{
		public Collider collider;
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	// No store app is here: an address to open is written out.
	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("Opens " + url);
	}

	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, int> values = new();

		public static bool HasKey(string key) => values.ContainsKey(key);
		public static int GetInt(string key) => values.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Social
	{
		public static GooglePlayGames.PlayGamesPlatform Active;
		public static GooglePlayGames.PlayGamesLocalUser localUser => Active.localUser;

		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
	}

	// The host's handle, not Unity's API: plays frames and sends messages to the objects in play.
	public static class PlayerLoop
	{
		public static readonly List<GameObject> objects = new();
		internal static readonly List<(MonoBehaviour owner, IEnumerator steps)> coroutines = new();
		private static readonly HashSet<MonoBehaviour> started = new();
		internal const BindingFlags anyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			// A script gets Start once, in the frame it is first found, before its first Update.
			foreach (var behaviour in Behaviours().Where(started.Add))
			{
				// Start and Update are the only per-frame calls; unlike Unity, no script ever gets
				// Awake or OnEnable.
				Call(behaviour, "Start");
			}
			foreach (var behaviour in Behaviours().Where(started.Contains))
			{
				Call(behaviour, "Update");
			}
			foreach (var coroutine in coroutines.ToArray())
			{
				var owner = coroutine.owner.gameObject;
				if (!objects.Contains(owner) || owner.activeSelf && !coroutine.steps.MoveNext())
				{
					coroutines.Remove(coroutine);
				}
			}
			DG.Tweening.DOTween.Advance(Time.deltaTime);
		}

		public static void SendToAll(string methodName, params object[] args)
		{
			foreach (var behaviour in Behaviours())
			{
				Call(behaviour, methodName, args);
			}
		}

		// A new run: nothing in play, time at scale 1, no prefs and no social platform.
		public static void Reset()
		{
			objects.Clear();
			coroutines.Clear();
			DG.Tweening.DOTween.tweens.Clear();
			Time.timeScale = 1;
			Screen.sleepTimeout = 0;
			PlayerPrefs.DeleteAll();
			Social.Active = null;
		}

		internal static void Call(Component component, string methodName, params object[] args) => component.GetType().GetMethod(methodName, anyInstance)?.Invoke(component, args);

		private static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public bool raycastTarget;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// The host's handle: the builder of each scene in the build, by name.
		public static readonly Dictionary<string, Action> scenes = new();

		// Takes out of play all that DontDestroyOnLoad did not keep; an unknown name fails.
		public static void LoadScene(string sceneName)
		{
			var build = scenes[sceneName];
			// The scene changes at once, inside the call, while Unity loads it at the next frame.
			PlayerLoop.objects.RemoveAll(o => !o.keptOnLoad);
			build();
		}
	}
}
