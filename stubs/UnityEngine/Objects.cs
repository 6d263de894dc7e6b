// Stand-in for the Unity engine's objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) => (object)o != null && !o.destroyed;

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject original works in this stub, and any other kind fails this cast.
			// Unity also accepts a component, clones its GameObject and returns the matching
			// component.
			GameObject copy = Engine.Clone ((GameObject)original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Activated (copy);
			return copy;
		}

		public static void Destroy (Object obj, float t = 0) => Engine.destroyAt.Add ((obj, Time.time + t));
		public static void DestroyImmediate (Object obj) => Engine.DestroyNow (obj);
		public static void DontDestroyOnLoad (Object target) => Root (target).kept = true;
		static GameObject Root (Object o) => (o as Component)?.gameObject.transform.root.gameObject ?? ((GameObject)o).transform.root.gameObject;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		internal bool active = true, kept, prefab;

		/// <summary>A GameObject in the scene; with typeof(RectTransform) among the types it is a UI object.</summary>
		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			this.components.Add (transform);
			Engine.objects.Add (this);
			foreach (Type t in components.Where (t => t != typeof (RectTransform)))
				AddComponent (t);
		}

		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && !prefab && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			active = value;
			if (value)
				Engine.Activated (this);
		}

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof (T));

		public Component AddComponent (Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes (typeof (RequireComponent), true))
				if (!components.Any (r.m_Type0.IsInstanceOfType))
					AddComponent (r.m_Type0);
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			if (c is MonoBehaviour b && !Engine.building && activeInHierarchy)
				Engine.Wake (b);
			return c;
		}

		public static GameObject Find (string name) => Engine.Live ().FirstOrDefault (g => g.name == name);
		public static GameObject FindGameObjectWithTag (string tag) => Engine.Live ().FirstOrDefault (g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag (string tag) => Engine.Live ().Where (g => g.tag == tag).ToArray ();
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// This is a plain field in this stub, so changing it calls neither OnEnable nor OnDisable,
		/// as a change of Unity's enabled property does.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public static void print (object message) => Console.WriteLine (message);

		public void Invoke (string methodName, float time) => Engine.invokes.Add ((this, methodName, Time.time + time));
		public void CancelInvoke (string methodName) => Engine.invokes.RemoveAll (i => i.Item1 == this && i.Item2 == methodName);
		public bool IsInvoking (string methodName) => Engine.invokes.Any (i => i.Item1 == this && i.Item2 == methodName);

		public Coroutine StartCoroutine (string methodName) => StartCoroutine ((IEnumerator)Engine.Send (this, methodName));

		/// <summary>Runs the routine to its first yield now, then on from the frames that its yields name.</summary>
		public Coroutine StartCoroutine (IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (c.Step ())
				Engine.coroutines.Add (c);
			return c;
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		float until;
		int frame;

		/// <summary>Moves the routine on once; false when it has ended.</summary>
		internal bool Step ()
		{
			if (!routine.MoveNext ())
				return false;
			frame = Engine.frameCount;
			until = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			return true;
		}

		internal bool Ready => Engine.frameCount > frame && (routine.Current is AsyncOperation a ? a.isDone : Time.time >= until);
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// This stub has only the one-type form. Unity's RequireComponent also has constructors
		/// taking two or three types.
		/// </summary>
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3 (1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		Transform _parent;
		internal List<Transform> children = new List<Transform> ();

		public Transform parent
		{
			get => _parent;
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
				position = p;
				rotation = r;
				if (value && value.gameObject.prefab)
					Engine.Prefab (gameObject);
			}
		}

		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild (int index) => children[index];
		/// <summary>
		/// Only a direct child with exactly that name is found here. Unity's lookup also accepts a
		/// slash-separated path.
		/// </summary>
		public Transform FindChild (string name) => children.FirstOrDefault (c => c.name == name);

		public Vector3 position
		{
			// The parent's scale plays no part in position here. In Unity the parent's scale also
			// scales the local position.
			get => _parent == null ? localPosition : _parent.position + _parent.rotation * localPosition;
			set => localPosition = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * (value - _parent.position);
		}

		public Quaternion rotation
		{
			get => _parent == null ? localRotation : _parent.rotation * localRotation;
			set => localRotation = _parent == null ? value : Quaternion.Inverse (_parent.rotation) * value;
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }
		public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler (value); }
		public Vector3 forward => rotation * Vector3.forward;

		public void Translate (Vector3 translation) => position += rotation * translation;
		public void LookAt (Vector3 worldPosition) => rotation = Quaternion.LookRotation (worldPosition - position);
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
	}
}
