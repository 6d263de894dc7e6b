// Stand-in for the Unity engine's plain parts: time, input, screen, application, PlayerPrefs, physics,
// camera, navigation, audio, animation, GUI. Audio, animation and GUI only remember what they are told.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// These are plain fields that stay where the host puts them. In Unity they are
		/// engine-driven, read-only properties, apart from timeScale.
		/// </summary>
		public static float deltaTime, time, timeSinceLevelLoad, timeScale = 1;
	}

	public enum KeyCode { Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum PlayMode { StopSameLayer, StopAll }
	public enum RuntimePlatform { Android }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>Set by the host for one frame at a time.</summary>
	public static class Input
	{
		public static HashSet<string> keysDown = new HashSet<string> (), keysUp = new HashSet<string> ();
		public static List<Touch> touches = new List<Touch> ();
		public static int touchCount => touches.Count;
		public static Touch GetTouch (int index) => touches[index];
		public static bool GetKeyDown (KeyCode key) => GetKeyDown (key.ToString ());
		public static bool GetKeyUp (KeyCode key) => keysUp.Contains (key.ToString ());
		public static bool GetKeyDown (string name) => keysDown.Contains (name);
		public static void Clear () { keysDown.Clear (); keysUp.Clear (); touches.Clear (); }
	}

	public static class Screen
	{
		public static int width = 1280, height = 720, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>
		/// This stub always reports Android, whatever machine it runs on. Unity reports the
		/// platform it is actually running on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void LoadLevel (string name) => SceneManager.LoadScene (name);
		public static AsyncOperation LoadLevelAsync (string levelName)
		{
			AsyncOperation op = new AsyncOperation { level = levelName };
			Engine.loads.Add (op);
			return op;
		}
		public static void Quit ()
		{
			Console.WriteLine ("[quit]");
			Engine.quit = true;
		}
		public static void OpenURL (string url) => Console.WriteLine ("[open] " + url);
	}

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
		internal string level;
	}

	/// <summary>Kept in the file whose path the host sets; missing keys give 0, 0 and "".</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;
		static bool dirty;

		public static string path
		{
			get => file;
			set
			{
				file = value;
				values.Clear ();
				if (File.Exists (value))
					foreach (string[] l in File.ReadAllLines (value).Select (l => l.Split ('\t', 3)))
						values[l[0]] = l[1] == "int" ? int.Parse (l[2]) : l[1] == "float" ? float.Parse (l[2], CultureInfo.InvariantCulture) : l[2];
			}
		}

		public static IEnumerable<string> Lines => values.Select (p => p.Key + "\t" + (p.Value is int ? "int" : p.Value is float ? "float" : "string") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture));

		static void Set (string key, object value)
		{
			if (!Equals (values.GetValueOrDefault (key), value))
				dirty = true;
			values[key] = value;
		}

		public static void SetInt (string key, int value) => Set (key, value);
		public static void SetFloat (string key, float value) => Set (key, value);
		public static void SetString (string key, string value) => Set (key, value);
		public static int GetInt (string key) => values.GetValueOrDefault (key) is int i ? i : 0;
		public static float GetFloat (string key) => values.GetValueOrDefault (key) is float f ? f : 0;
		public static string GetString (string key) => values.GetValueOrDefault (key) as string ?? "";
		public static bool HasKey (string key) => values.ContainsKey (key);

		public static void Save ()
		{
			if (dirty && file != null)
				File.WriteAllLines (file, Lines);
			dirty = false;
		}
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
		public static void LogError (object message) => Console.WriteLine ("error: " + message);
		/// <summary>
		/// This stub only prints the two points. Unity draws the line in the Scene view.
		/// </summary>
		public static void DrawLine (Vector3 start, Vector3 end, Color color) => Console.WriteLine ($"[line] {start} to {end}");
	}

	/// <summary>A sphere of the set radius at its object's position.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class CharacterController : Collider
	{
		/// <summary>
		/// The motion is added to the position with no collision check and nothing returned.
		/// Unity's Move slides along colliders and returns collision flags.
		/// </summary>
		public void Move (Vector3 motion) => transform.position += motion;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		/// <summary>The nearest collider that the ray enters within maxDistance.</summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = RaycastAll (ray, maxDistance).OrderBy (h => h.distance).FirstOrDefault ();
			return hitInfo.collider != null;
		}

		/// <summary>Every collider that the ray enters within maxDistance; one it starts inside is passed over.</summary>
		public static RaycastHit[] RaycastAll (Ray ray, float maxDistance)
		{
			List<RaycastHit> hits = new List<RaycastHit> ();
			foreach (Collider c in Engine.Live ().SelectMany (g => g.components.OfType<Collider> ()))
			{
				Vector3 oc = ray.origin - c.transform.position;
				float b = Vector3.Dot (oc, ray.direction), k = oc.sqrMagnitude - c.radius * c.radius, disc = b * b - k;
				float t = -b - MathF.Sqrt (Math.Max (0, disc));
				if (k > 0 && disc >= 0 && t >= 0 && t <= maxDistance)
					hits.Add (new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t });
			}
			return hits.ToArray ();
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => Engine.Live ().Where (g => g.tag == "MainCamera").Select (g => g.GetComponent<Camera> ()).FirstOrDefault (c => c != null && c.enabled);
		/// <summary>The ray from the camera along its view; the host only looks through the centre.</summary>
		public Ray ViewportPointToRay (Vector3 position) => new Ray (transform.position, transform.forward);
	}

	/// <summary>Walks straight to its destination at its speed while resumed.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		Vector3 target;
		bool set, stopped;
		public Vector3 destination { get => target; set { target = value; set = true; } }
		internal bool walking => set && !stopped;
		public void Stop () => stopped = true;
		public void Resume () => stopped = false;
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class AnimationClip : Object { }
	public class GUIStyle { }

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public bool isPlaying;
		public AudioClip lastShot;
		public void Play () => isPlaying = true;
		/// <summary>
		/// This stub drops volumeScale and leaves isPlaying unchanged. Unity plays the clip at
		/// volume times volumeScale.
		/// </summary>
		public void PlayOneShot (AudioClip clip, float volumeScale) => lastShot = clip;
	}

	public class Animation : Behaviour
	{
		public string playing;
		public void Play (string animation, PlayMode mode) => playing = animation;
	}

	public class Animator : Behaviour
	{
		public Dictionary<string, int> integers = new Dictionary<string, int> ();
		public void SetInteger (string name, int value) => integers[name] = value;
	}

	public class GUITexture : Behaviour
	{
		public Color color = new Color (0.5f, 0.5f, 0.5f, 0.5f);
	}

	public static class GUI
	{
		/// <summary>The labels of the last frame, for the host to show.</summary>
		public static List<string> labels = new List<string> ();
		public static void Label (Rect position, string text, GUIStyle style) => labels.Add (text);
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Color color = Color.white;
		public float fillAmount = 1;
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Button : Behaviour
	{
		/// <summary>The handler that the scene binds to the button.</summary>
		public Action onClick;
		public Image image => GetComponent<Image> ();
	}

	/// <summary>Keeps its value between 0 and 1, a slider's minimum and maximum unless set.</summary>
	public class Slider : Behaviour
	{
		float current;
		public float value { get => current; set => current = Math.Clamp (value, 0f, 1f); }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
		public static EventSystem current = new EventSystem ();
		/// <summary>Set by the host's click.</summary>
		public GameObject currentSelectedGameObject;
	}
}
