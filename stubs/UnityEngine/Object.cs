// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform): only the members the game's scripts call, with the engine
// rules they rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Only a GameObject can be cloned here. Passing a Component throws InvalidCastException,
	/// unlike Unity, which clones the component's whole object and returns the copy's component.
	/// </summary>
	public class Object
	{
		internal bool bDestroyed;
		string strName;

		public virtual string name
		{
			get { return strName; }
			set { strName = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.bDestroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			bool bNullA = !a;
			bool bNullB = !b;
			if (bNullA || bNullB)
			{
				return bNullA && bNullB;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object o)
		{
			return o is Object other ? this == other : (o == null && !this);
		}

		public override int GetHashCode()
		{
			return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Destroy(obj, 0f);
		}

		public static void Destroy(Object obj, float t)
		{
			if (obj)
			{
				Engine.ScheduleDestroy(obj, t);
			}
		}

		public static void DestroyObject(Object obj)
		{
			Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			// Unlike Unity, which keeps only root objects (or components on them) and warns for
			// others, this stub flags whatever object it is given, root or child.
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			go.bKeep = true;
		}

		public static Object Instantiate(Object original)
		{
			return Engine.Instantiate((GameObject)original);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Engine.Instantiate((GameObject)original);
			go.transform.localPosition = position;
			go.transform.rotation = rotation;
			return go;
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Instantiate((Object)original);
		}
	}

	public class Component : Object
	{
		internal bool bAwoken;
		internal bool bStarted;

		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual Component CloneFor(GameObject go)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = go;
			c.bAwoken = false;
			c.bStarted = false;
			c.bDestroyed = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		bool bEnabled = true;

		public bool enabled
		{
			get { return bEnabled; }
			set
			{
				if (bEnabled != value)
				{
					bEnabled = value;
					OnEnabledChanged();
				}
			}
		}

		internal virtual void OnEnabledChanged()
		{
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartRoutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine(methodName, null, false);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return StartCoroutine(methodName, value, true);
		}

		Coroutine StartCoroutine(string methodName, object value, bool bHasValue)
		{
			MethodInfo mi = Engine.FindMethod(GetType(), methodName, value, bHasValue);
			if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
			{
				Engine.Print("log", "Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator en = (IEnumerator)mi.Invoke(this, mi.GetParameters().Length == 1 ? new object[] { value } : null);
			return StartCoroutine(en);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			Engine.StopRoutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.AddInvoke(this, methodName, time);
		}

		public bool IsInvoking(string methodName)
		{
			return Engine.IsInvoking(this, methodName);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool bActiveSelf = true;
		internal bool bInWorld;
		internal bool bKeep;
		// A blank placeholder (a prefab or scene object whose art is absent): a missing child or
		// component is made on demand.
		internal bool bPlaceholder;
		internal string strResourcePath;
		readonly Transform trans;

		/// <summary>
		/// This is a plain field in this stub, so any string is accepted. Unity throws when a tag
		/// that is not defined is assigned.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool bWorld)
		{
			this.name = name;
			trans = new Transform();
			trans.gameObject = this;
			if (bWorld)
			{
				Engine.Register(this);
			}
		}

		public Transform transform
		{
			get { return trans; }
		}

		public GameObject gameObject
		{
			get { return this; }
		}

		public bool activeSelf
		{
			get { return bActiveSelf; }
		}

		public bool activeInHierarchy
		{
			get
			{
				if (bDestroyed || !bInWorld || !bActiveSelf)
				{
					return false;
				}
				Transform p = trans.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (bActiveSelf == value)
			{
				return;
			}
			bActiveSelf = value;
			// Deactivating only clears the flag here, while Unity would also send OnDisable to the
			// object's enabled scripts.
			if (value)
			{
				Engine.Awaken(this);
			}
		}

		public T GetComponent<T>()
		{
			if (typeof(T) == typeof(Transform))
			{
				return (T)(object)trans;
			}
			foreach (Component c in components)
			{
				if (c is T t && !c.bDestroyed)
				{
					return t;
				}
			}
			// On a placeholder, a missing concrete component is added and returned, where Unity
			// would give null.
			if (bPlaceholder && typeof(Component).IsAssignableFrom(typeof(T)) && !typeof(T).IsAbstract)
			{
				return (T)(object)AddComponent(typeof(T));
			}
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
			{
				if (type.IsInstanceOfType(c) && !c.bDestroyed)
				{
					return c;
				}
			}
			return bPlaceholder && !type.IsAbstract ? AddComponent(type) : null;
		}

		// A component the object holds, without making one on a placeholder.
		public T FindComponent<T>() where T : Component
		{
			foreach (Component c in components)
			{
				if (c is T t && !c.bDestroyed)
				{
					return t;
				}
			}
			return null;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			Attach(c);
			return c;
		}

		internal void Attach(Component c)
		{
			c.gameObject = this;
			components.Add(c);
			if (activeInHierarchy)
			{
				Engine.Awaken(this);
			}
		}

		public void SendMessage(string methodName)
		{
			Engine.Send(this, methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Engine.Send(this, methodName, value, true);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.AllObjects())
			{
				// Only the whole name is compared here. Unity also reads a name with slashes as a
				// path down the hierarchy.
				if (go.name == name && go.activeInHierarchy)
				{
					return go;
				}
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			return FindGameObjectWithTag(tag);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			// A tag that is not defined gives an empty array in this stub, unlike Unity, which
			// throws.
			foreach (GameObject go in Engine.AllObjects())
			{
				if (go.tag == tag && go.activeInHierarchy)
				{
					list.Add(go);
				}
			}
			return list.ToArray();
		}
	}

	public class Transform : Component
	{
		Transform trParent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return trParent; }
			set
			{
				if (trParent != null)
				{
					trParent.children.Remove(this);
				}
				trParent = value;
				if (value != null)
				{
					value.children.Add(this);
				}
				Engine.Awaken(gameObject);
			}
		}

		public Transform FindChild(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform child in t.children)
				{
					if (child.gameObject.name == part && !child.gameObject.bDestroyed)
					{
						next = child;
						break;
					}
				}
				if (next == null)
				{
					if (!t.gameObject.bPlaceholder)
					{
						return null;
					}
					next = Engine.CreatePlaceholder(part, t.gameObject).transform;
				}
				t = next;
			}
			return t;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			rotation = Quaternion.Euler(new Vector3(rotation.x + eulerAngles.x, rotation.y + eulerAngles.y, rotation.z + eulerAngles.z));
		}
	}
}
