// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems), which can't run here: the members the game's scripts call, plus the
// player loop (Engine) through which the host in example/ builds the scenes and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		//destroys the object at the end of the frame in which t seconds of game time have passed
		public static void Destroy (Object obj, float t = 0)
		{
			Engine.destroys.Add (Tuple.Create (obj, Time.time + t));
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		/// <summary>
		/// Returns nothing here, where Unity's returns a Coroutine; as in Unity, the routine runs
		/// to its first yield at once.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			var coroutine = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (coroutine);
			coroutine.Step ();
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		float resumeTime;

		//runs the routine to its next yield once its wait is over; false when it has ended
		internal bool Step ()
		{
			if (Time.time < resumeTime)
				return true;
			if (!routine.MoveNext ())
				return false;
			var wait = routine.Current as WaitForSeconds;
			resumeTime = wait == null ? 0 : Time.time + wait.seconds;
			return true;
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		bool active = true;
		public Transform transform;

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = (Transform)AddComponent (components.FirstOrDefault (typeof (Transform).IsAssignableFrom) ?? typeof (Transform));
			foreach (var type in components.Except (new[] { transform.GetType () }))
				AddComponent (type);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		/// <summary>
		/// Only the flag changes here; Unity would also call OnEnable or OnDisable on the object's
		/// scripts.
		/// </summary>
		public void SetActive (bool value)
		{
			active = value;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)AddComponent (typeof (T));
		}

		public Component AddComponent (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			component.name = name;
			components.Add (component);
			return component;
		}

		//calls the method by name on every script of this object
		public void SendMessage (string methodName, object value = null)
		{
			// A method that no script has is skipped without any message, whereas Unity's default
			// SendMessage logs an error when there is no receiver.
			foreach (var script in components.OfType<MonoBehaviour> ().ToArray ())
				Engine.Call (script, methodName, value);
		}

		//only objects active in the hierarchy of the loaded scene are found
		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition, localEulerAngles, localScale = new Vector3 (1, 1, 1);

		public Transform parent {
			get { return parentTransform; }
			set {
				if (parentTransform != null)
					parentTransform.children.Remove (this);
				parentTransform = value;
				if (value != null)
					value.children.Add (this);
			}
		}

		public Vector3 position {
			// The position only adds up the parents' local positions, ignoring their rotation and
			// scale, unlike Unity.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild (int index)
		{
			return children [index];
		}

		/// <summary>
		/// Matches only a direct child's name, whereas Unity's also accepts a path such as a/b.
		/// </summary>
		public Transform FindChild (string name)
		{
			return children.FirstOrDefault (child => child.name == name);
		}
	}

	public class RectTransform : Transform
	{
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3 (float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
			return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
			return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color (float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	//blank placeholder for art
	public class Sprite : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		/// <summary>
		/// There is no clip, so the source keeps playing until Stop; Unity stops when the clip
		/// ends.
		/// </summary>
		public void Play ()
		{
			isPlaying = true;
		}

		public void Stop ()
		{
			isPlaying = false;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class Collision
	{
		public GameObject gameObject;

		public Collision (GameObject gameObject)
		{
			this.gameObject = gameObject;
		}
	}

	public enum RuntimePlatform { Android }

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		//the scene loads at the end of the frame
		public static void LoadLevel (int index)
		{
			Engine.levelToLoad = index;
		}

		public static void LoadLevel (string name)
		{
			LoadLevel (Array.IndexOf (Engine.scenes, name));
		}

		public static void OpenURL (string url)
		{
			Console.WriteLine ("OpenURL: " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			Engine.quit = true;
		}
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key)
		{
			return Engine.keys.Contains (key);
		}

		/// <summary>
		/// Held keys aren't modelled: GetKey is true only in the frame the key is pressed, while
		/// Unity's stays true for as long as the key is held.
		/// </summary>
		public static bool GetKey (KeyCode key)
		{
			return Engine.keys.Contains (key);
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	//kept in memory for the run
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object> ();

		static T Get<T> (string key, T defaultValue)
		{
			object value;
			return values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Get (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			values [key] = value;
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return Get (key, defaultValue);
		}

		public static void SetString (string key, string value)
		{
			values [key] = value;
		}

		public static void DeleteAll ()
		{
			values.Clear ();
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s)
		{
			return System.Web.HttpUtility.UrlEncode (s);
		}
	}

	public enum AndroidActivityIndicatorStyle { InversedLarge }

	public static class Handheld
	{
		static AndroidActivityIndicatorStyle style;

		public static void SetActivityIndicatorStyle (AndroidActivityIndicatorStyle value)
		{
			style = value;
		}

		public static void StartActivityIndicator ()
		{
			Console.WriteLine ("Activity indicator started: " + style);
		}
	}

	/// <summary>
	/// The player loop that Unity runs: the host sets the scenes and their builder, then runs the frames.
	/// </summary>
	public static class Engine
	{
		//game time a frame takes
		public const float step = 1f / 16;
		//scene names by build index, and what builds a scene by its index
		public static string[] scenes;
		public static Action<int> build;
		public static bool quit;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		//keys pressed in this frame
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode> ();
		internal static List<Coroutine> coroutines = new List<Coroutine> ();
		internal static List<Tuple<Object, float>> destroys = new List<Tuple<Object, float>> ();
		internal static int levelToLoad = -1;
		static int frame;
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();

		public static void Frame ()
		{
			// Frame calls only Start, Update and LateUpdate; Unity would also call Awake, OnEnable
			// and FixedUpdate.
			foreach (var script in Scripts ())
				if (!script.started) {
					script.started = true;
					Call (script, "Start");
				}
			foreach (var script in Scripts ())
				if (script.started)
					Call (script, "Update");
			foreach (var coroutine in coroutines.ToArray ())
				if (!coroutine.owner.gameObject.activeInHierarchy || coroutine.owner.destroyed || !coroutine.Step ())
					coroutines.Remove (coroutine);
			foreach (var script in Scripts ())
				if (script.started)
					Call (script, "LateUpdate");
			foreach (var destroy in destroys.ToArray ())
				if (destroy.Item2 <= Time.time) {
					destroys.Remove (destroy);
					Remove (destroy.Item1);
				}
			bool loading = levelToLoad >= 0;
			if (loading)
				Load ();
			keys.Clear ();
			// Game time advances a fixed 1/16 second per frame, whatever the real time taken.
			Time.time = ++frame * step;
			//a new scene starts in the frame after its load, before the player can touch it
			if (loading)
				Frame ();
		}

		//the enabled scripts of active objects, each checked when its turn comes
		static IEnumerable<MonoBehaviour> Scripts ()
		{
			return objects.ToArray ().SelectMany (o => o.components.ToArray ()).OfType<MonoBehaviour> ()
				.Where (script => script.enabled && !script.destroyed && script.gameObject.activeInHierarchy);
		}

		/// <summary>
		/// Every object is dropped on load; there is nothing here like Unity's DontDestroyOnLoad.
		/// </summary>
		static void Load ()
		{
			int level = levelToLoad;
			levelToLoad = -1;
			foreach (var o in objects)
				o.destroyed = true;
			objects.Clear ();
			coroutines.Clear ();
			destroys.Clear ();
			Application.loadedLevel = level;
			Console.WriteLine ("Scene loaded: " + scenes [level]);
			build (level);
		}

		static void Remove (Object obj)
		{
			var component = obj as Component;
			if (component != null) {
				component.gameObject.components.Remove (component);
				component.destroyed = true;
			}
			var gameObject = obj as GameObject;
			if (gameObject != null) {
				gameObject.destroyed = true;
				objects.Remove (gameObject);
				foreach (var child in gameObject.transform.children.ToArray ())
					Remove (child.gameObject);
				gameObject.transform.parent = null;
			}
		}

		//calls a method by name, public or private, as Unity calls Start, Update and messages;
		//a text argument is converted to the parameter's type
		internal static void Call (object target, string methodName, object argument = null)
		{
			MethodInfo method;
			var key = target.GetType ().FullName + "." + methodName;
			if (!methods.TryGetValue (key, out method))
				methods [key] = method = target.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return;
			var parameters = method.GetParameters ();
			if (parameters.Length > 0 && argument is string && parameters [0].ParameterType != typeof (string))
				argument = Convert.ChangeType (argument, parameters [0].ParameterType, CultureInfo.InvariantCulture);
			try {
				method.Invoke (target, parameters.Length == 0 ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				//as Unity logs a script's exception and goes on with the frame
				Console.WriteLine (e.InnerException);
			}
		}
	}
}

namespace UnityEngine.Events
{
	public enum UnityEventCallState { Off, RuntimeOnly }

	public class UnityEvent
	{
		class PersistentCall
		{
			public Object target;
			public string methodName;
			public object argument;
			public UnityEventCallState callState = UnityEventCallState.RuntimeOnly;
		}

		List<PersistentCall> calls = new List<PersistentCall> ();

		//what the inspector sets: a target, a method name and its argument
		public void AddPersistentListener (Object target, string methodName, object argument = null)
		{
			calls.Add (new PersistentCall { target = target, methodName = methodName, argument = argument });
		}

		public int GetPersistentEventCount ()
		{
			return calls.Count;
		}

		public string GetPersistentMethodName (int index)
		{
			return calls [index].methodName;
		}

		public Object GetPersistentTarget (int index)
		{
			return calls [index].target;
		}

		public void SetPersistentListenerState (int index, UnityEventCallState state)
		{
			calls [index].callState = state;
		}

		/// <summary>
		/// Only persistent calls are kept; Unity's UnityEvent also runs listeners added with
		/// AddListener, which this stub lacks.
		/// </summary>
		public void Invoke ()
		{
			foreach (var call in calls.ToArray ())
				if (call.callState != UnityEventCallState.Off)
					Engine.Call (call.target, call.methodName, call.argument);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public enum EventTriggerType { PointerClick }

	public class EventTrigger : MonoBehaviour
	{
		public class TriggerEvent : Events.UnityEvent
		{
		}

		public class Entry
		{
			public EventTriggerType eventID;
			public TriggerEvent callback = new TriggerEvent ();
		}

		public List<Entry> triggers = new List<Entry> ();
	}
}

namespace UnityEngine.UI
{
	public class Button : MonoBehaviour
	{
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}
