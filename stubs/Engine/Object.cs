// Stand-in for the Unity engine (headless, nothing drawn): objects, components and behaviours.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Base of everything the engine keeps; a destroyed object equals null.</summary>
	public class Object
	{
		[NonSerialized] internal bool m_Destroyed;
		[NonSerialized] string m_Name;

		/// <summary>The object's name.</summary>
		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.m_Destroyed, bn = (object)b == null || b.m_Destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object ? this == (Object)o : o == null && m_Destroyed; }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name; }

		/// <summary>Copies a GameObject or a Component's whole object, named "X(Clone)".</summary>
		public static Object Instantiate(Object original) { return Host.Clone(original, null, null); }
		/// <summary>Copies and places the copy.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		/// <summary>Destroys at the end of the frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		/// <summary>Destroys after t seconds.</summary>
		public static void Destroy(Object obj, float t) { if (obj != null) Host.QueueDestroy(obj, t); }

		/// <summary>The first active object of that type.</summary>
		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Host.Find(type)) return o;
			return null;
		}

		/// <summary>All active objects of that type, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>(Host.Find(type));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}
	}

	/// <summary>Data asset base.</summary>
	public class ScriptableObject : Object
	{
		/// <summary>Makes an instance.</summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}

	/// <summary>A thing in the scene: a transform and components.</summary>
	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> m_Components = new List<Component>();
		[NonSerialized] internal bool m_Active = true, m_IsAsset;
		/// <summary>The tag that lookups use.</summary>
		public string tag = "Untagged";

		/// <summary>Makes an empty object with a transform.</summary>
		public GameObject(string name)
		{
			this.name = name;
			Host.Register(this);
			AddComponent<Transform>();
		}
		/// <summary>Makes an unnamed object.</summary>
		public GameObject() : this("New Game Object") { }

		/// <summary>Its transform.</summary>
		public Transform transform { get { return (Transform)m_Components[0]; } }
		/// <summary>Itself.</summary>
		public GameObject gameObject { get { return this; } }
		/// <summary>Its own active flag.</summary>
		public bool activeSelf { get { return m_Active; } }
		/// <summary>Active with all its parents.</summary>
		public bool activeInHierarchy { get { Transform p = transform.parent; return m_Active && !m_Destroyed && (p == null || p.gameObject.activeInHierarchy); } }
		/// <summary>Its camera, if any.</summary>
		public Camera camera { get { return GetComponent<Camera>(); } }
		/// <summary>Its renderer, if any.</summary>
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		/// <summary>Its animation, if any.</summary>
		public Animation animation { get { return GetComponent<Animation>(); } }

		/// <summary>Shows or hides; hiding ends coroutines, showing wakes what never woke.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			if (value) Host.Wake(this);
			else foreach (MonoBehaviour b in GetComponentsInChildren<MonoBehaviour>(true)) b.StopAllCoroutines();
		}

		/// <summary>The first component of that type.</summary>
		public T GetComponent<T>() where T : class
		{
			foreach (Component c in m_Components) if (c is T && !c.m_Destroyed) return c as T;
			return null;
		}

		/// <summary>The first component of that type here or in active children.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			foreach (T c in GetComponentsInChildren<T>(false)) return c;
			return null;
		}

		/// <summary>All components of that type here and in children.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class
		{
			List<T> list = new List<T>();
			Collect(list, includeInactive);
			return list.ToArray();
		}

		void Collect<T>(List<T> list, bool includeInactive) where T : class
		{
			if (!includeInactive && !m_Active) return;
			foreach (Component c in m_Components) if (c is T && !c.m_Destroyed) list.Add(c as T);
			foreach (Transform t in transform.m_Children) t.gameObject.Collect(list, includeInactive);
		}

		/// <summary>Adds a component; during play it wakes at once.</summary>
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds a component of that type.</summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = this;
			m_Components.Add(c);
			if (type != typeof(Transform)) Host.Wake(this);
			return c;
		}

		/// <summary>Calls the named method on every behaviour here.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in m_Components.ToArray())
				if (c is MonoBehaviour && !c.m_Destroyed) received |= Host.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
		/// <summary>Calls the named method with options.</summary>
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

		/// <summary>The first active object with that tag.</summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Host.Objects) if (go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
	}

	/// <summary>Part of a GameObject.</summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		/// <summary>Its object.</summary>
		public GameObject gameObject { get { return m_GameObject; } }
		/// <summary>Its object's transform.</summary>
		public Transform transform { get { return m_GameObject.transform; } }
		/// <summary>Its object's name.</summary>
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		/// <summary>Its object's tag.</summary>
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }
		/// <summary>Its object's animation.</summary>
		public Animation animation { get { return m_GameObject.animation; } }
		/// <summary>Its object's camera.</summary>
		public Camera camera { get { return m_GameObject.camera; } }
		/// <summary>Its object's renderer.</summary>
		public Renderer renderer { get { return m_GameObject.renderer; } }
		/// <summary>The first component of that type on its object.</summary>
		public T GetComponent<T>() where T : class { return m_GameObject.GetComponent<T>(); }
		/// <summary>The first component of that type here or in active children.</summary>
		public T GetComponentInChildren<T>() where T : class { return m_GameObject.GetComponentInChildren<T>(); }
		/// <summary>All components of that type here and in children.</summary>
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : class { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		/// <summary>Calls the named method on every behaviour of its object.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_GameObject.SendMessage(methodName, value, options); }
		/// <summary>Calls the named method with options.</summary>
		public void SendMessage(string methodName, SendMessageOptions options) { m_GameObject.SendMessage(methodName, null, options); }
	}

	/// <summary>Position, scale and parent; parents' rotation and scale are ignored.</summary>
	public sealed class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal readonly List<Transform> m_Children = new List<Transform>();
		/// <summary>Position relative to the parent.</summary>
		public Vector3 localPosition;
		/// <summary>Scale.</summary>
		public Vector3 localScale = Vector3.one;
		/// <summary>Rotation.</summary>
		public Quaternion localRotation = Quaternion.identity;

		/// <summary>World position: the parent's plus the local one.</summary>
		public Vector3 position
		{
			get { return m_Parent == null ? localPosition : m_Parent.position + localPosition; }
			set { localPosition = m_Parent == null ? value : value - m_Parent.position; }
		}
		/// <summary>Rotation (the local one).</summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }

		/// <summary>The parent; setting it keeps the world position.</summary>
		public Transform parent
		{
			get { return m_Parent; }
			set
			{
				Vector3 world = position;
				if (m_Parent != null) m_Parent.m_Children.Remove(this);
				m_Parent = value;
				if (value != null) value.m_Children.Add(this);
				position = world;
			}
		}

		/// <summary>Number of children.</summary>
		public int childCount { get { return m_Children.Count; } }
		/// <summary>The child at that index.</summary>
		public Transform GetChild(int index) { return m_Children[index]; }

		/// <summary>The descendant at a path of names such as "A/B".</summary>
		public Transform FindChild(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.m_Children) if (c.name == part && !c.m_Destroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>Enumerates the children.</summary>
		public IEnumerator GetEnumerator() { return m_Children.ToArray().GetEnumerator(); }
	}

	/// <summary>A component that can be enabled.</summary>
	public class Behaviour : Component
	{
		/// <summary>Whether it updates.</summary>
		public bool enabled = true;
	}

	/// <summary>A scripted behaviour with coroutines.</summary>
	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool m_Awoken, m_Started;
		[NonSerialized] internal readonly List<Coroutine> m_Coroutines = new List<Coroutine>();

		/// <summary>Runs the routine at once to its first yield.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Start(routine, null); }

		/// <summary>Runs the named method's routine.</summary>
		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Host.Method(GetType(), methodName);
			return Start((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new object[] { null }), methodName);
		}

		Coroutine Start(IEnumerator routine, string methodName)
		{
			Coroutine c = new Coroutine { m_Routine = routine, m_Owner = this, m_Name = methodName };
			m_Coroutines.Add(c);
			Host.Resume(c);
			return c;
		}

		/// <summary>Stops the routines started by that name.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) if (c.m_Name == methodName) c.Stop();
		}

		/// <summary>Stops every routine of this behaviour.</summary>
		public void StopAllCoroutines()
		{
			foreach (Coroutine c in m_Coroutines.ToArray()) c.Stop();
		}
	}

	/// <summary>Something a coroutine can wait on.</summary>
	public class YieldInstruction { }

	/// <summary>Waits that many seconds of frame time.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		/// <summary>Waits that long.</summary>
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	/// <summary>A running routine; waiting on it resumes when it ends.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_Routine;
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal bool m_Done;
		internal object m_Wait;
		internal float m_WakeTime;
		internal int m_WakeFrame;
		internal Coroutine m_Parent;

		internal void Stop()
		{
			m_Done = true;
			m_Owner.m_Coroutines.Remove(this);
		}
	}

	/// <summary>Options of SendMessage.</summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	/// <summary>Marks a private field as set by the scene.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	/// <summary>Hides a field in the editor.</summary>
	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	/// <summary>Names a component in the editor's menu.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>Names the menu entry.</summary>
		public AddComponentMenu(string menuName) { }
	}
}
