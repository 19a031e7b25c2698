// Stand-in for the Unity engine's player loop: the object world, Awake/Start, coroutines, Invoke,
// SendMessage, deferred Destroy, scene loads, and simulated time. Not a Unity type: the start
// program (Player/) drives it, and it prints one line for each thing a person would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator en;
			public Coroutine handle;
			public float fResumeTime;
			public int iResumeFrame;
			public bool bEndOfFrame;
			public Coroutine waitFor;
		}

		class Invocation
		{
			public MonoBehaviour owner;
			public string strName;
			public float fTime;
		}

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Invocation> invokes = new List<Invocation>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static string strPendingScene;

		public static TextWriter Out = Console.Out;
		/// <summary>
		/// Each Step moves Time.time and deltaTime on by exactly this; Unity's frames vary in
		/// length.
		/// </summary>
		public static float FrameTime = 1f / 30f;
		public static int FrameCount;
		public static string SceneName = "";
		public static string ResourcesRoot = Path.Combine(AppContext.BaseDirectory, "Resources");
		public static string PersistentDataPath = Path.Combine(Path.GetTempPath(), "player-data");
		// Set by the start: builds the objects of a scene, and configures a prefab loaded by path.
		public static Action<string> SceneBuilder;
		public static Action<string, GameObject> PrefabSetup;
		public static Action<GameObject> PlaceholderSetup;
		// Every exception a script threw, as Unity would log it.
		public static readonly List<Exception> Errors = new List<Exception>();

		public static void Print(string kind, string text)
		{
			Out.WriteLine(kind + " " + text);
		}

		public static void Report(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
			{
				e = e.InnerException;
			}
			Errors.Add(e);
			Out.WriteLine("exception " + e);
		}

		// Empties the world and the clock (a fresh program run).
		public static void Reset()
		{
			foreach (GameObject go in objects.ToList())
			{
				DestroyNow(go);
			}
			objects.Clear();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			prefabs.Clear();
			Errors.Clear();
			strPendingScene = null;
			SceneName = "";
			FrameCount = 0;
			Time.time = 0f;
			Time.deltaTime = 0f;
			PlayerPrefs.Load();
		}

		// A blank placeholder object (art the scene or prefab would hold): it makes a missing child
		// or component on demand. Under a prefab it stays out of the world until instantiated.
		public static GameObject CreatePlaceholder(string strName, GameObject parent = null)
		{
			GameObject go = new GameObject(strName, parent == null || parent.bInWorld);
			go.bPlaceholder = true;
			PlaceholderSetup?.Invoke(go);
			if (parent != null)
			{
				go.transform.parent = parent.transform;
			}
			return go;
		}

		internal static void Register(GameObject go)
		{
			go.bInWorld = true;
			objects.Add(go);
		}

		// Every object in the world, inactive ones included.
		public static List<GameObject> AllObjects()
		{
			return objects.ToList();
		}

		// Runs Awake on every component that has just become active, and queues Start.
		internal static void Awaken(GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			foreach (Component c in go.components.ToList())
			{
				if (!c.bAwoken && !c.bDestroyed && go.activeInHierarchy)
				{
					c.bAwoken = true;
					// Only Awake is sent here; Unity also sends OnEnable to each enabled behaviour
					// as it becomes active.
					CallMessage(c, "Awake");
				}
			}
			foreach (Transform child in go.transform.children.ToList())
			{
				Awaken(child.gameObject);
			}
		}

		static void CallMessage(Component c, string strMethod)
		{
			MethodInfo mi = FindMethod(c.GetType(), strMethod, null, false);
			if (mi == null)
			{
				return;
			}
			try
			{
				object ret = mi.Invoke(c, null);
				if (ret is IEnumerator en && c is MonoBehaviour mb)
				{
					StartRoutine(mb, en);
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		// Finds a method of that name on the type or its bases, private ones included; with an
		// argument, one parameter that takes it is preferred, else a method without parameters.
		internal static MethodInfo FindMethod(Type type, string strMethod, object value, bool bHasValue)
		{
			MethodInfo none = null;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name != strMethod)
					{
						continue;
					}
					ParameterInfo[] ps = mi.GetParameters();
					if (bHasValue && ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
					{
						return mi;
					}
					if (ps.Length == 0 && none == null)
					{
						none = mi;
					}
				}
			}
			return none;
		}

		internal static void Send(GameObject go, string strMethod, object value, bool bHasValue)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			bool bReceived = false;
			foreach (Component c in go.components.ToList())
			{
				if (!(c is MonoBehaviour mb) || c.bDestroyed)
				{
					continue;
				}
				MethodInfo mi = FindMethod(c.GetType(), strMethod, value, bHasValue);
				if (mi == null)
				{
					continue;
				}
				bReceived = true;
				try
				{
					object ret = mi.Invoke(c, mi.GetParameters().Length == 1 ? new object[] { value } : null);
					if (ret is IEnumerator en)
					{
						StartRoutine(mb, en);
					}
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
			if (!bReceived)
			{
				Print("log", "SendMessage " + strMethod + " has no receiver!");
			}
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator en)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Print("log", "Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Routine r = new Routine { owner = owner, en = en, handle = new Coroutine() };
			routines.Add(r);
			Advance(r);
			return r.handle;
		}

		static void Advance(Routine r)
		{
			bool bMore;
			try
			{
				bMore = r.en.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				bMore = false;
			}
			if (!bMore)
			{
				Finish(r);
				return;
			}
			r.fResumeTime = 0f;
			r.iResumeFrame = FrameCount + 1;
			r.bEndOfFrame = false;
			r.waitFor = null;
			object cur = r.en.Current;
			if (cur is WaitForSeconds ws)
			{
				r.fResumeTime = Time.time + ws.fSeconds;
			}
			else if (cur is WaitForEndOfFrame)
			{
				r.bEndOfFrame = true;
				r.iResumeFrame = FrameCount;
			}
			else if (cur is Coroutine co)
			{
				r.waitFor = co;
			}
			else if (cur is IEnumerator nested)
			{
				r.waitFor = StartRoutine(r.owner, nested);
			}
		}

		static void Finish(Routine r)
		{
			r.handle.bDone = true;
			routines.Remove(r);
		}

		internal static void StopRoutine(MonoBehaviour owner, IEnumerator en)
		{
			foreach (Routine r in routines.Where(r => r.owner == (object)owner && r.en == en).ToList())
			{
				Finish(r);
			}
		}

		static bool Alive(Routine r)
		{
			return r.owner && r.owner.gameObject.activeInHierarchy;
		}

		static void RunRoutines(bool bEndOfFrame)
		{
			foreach (Routine r in routines.ToList())
			{
				if (!routines.Contains(r))
				{
					continue;
				}
				if (!Alive(r))
				{
					Finish(r);
					continue;
				}
				if (r.bEndOfFrame != bEndOfFrame || FrameCount < r.iResumeFrame || Time.time + 0.0001f < r.fResumeTime)
				{
					continue;
				}
				if (r.waitFor != null && !r.waitFor.bDone)
				{
					continue;
				}
				Advance(r);
			}
		}

		internal static void AddInvoke(MonoBehaviour owner, string strMethod, float t)
		{
			invokes.Add(new Invocation { owner = owner, strName = strMethod, fTime = Time.time + t });
		}

		internal static bool IsInvoking(MonoBehaviour owner, string strMethod)
		{
			return invokes.Any(i => i.owner == (object)owner && i.strName == strMethod);
		}

		static void RunInvokes()
		{
			foreach (Invocation inv in invokes.Where(i => Time.time + 0.0001f >= i.fTime).ToList())
			{
				invokes.Remove(inv);
				if (!inv.owner)
				{
					continue;
				}
				MethodInfo mi = FindMethod(inv.owner.GetType(), inv.strName, null, false);
				if (mi == null)
				{
					Print("log", "Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.strName + " couldn't be called.");
					continue;
				}
				try
				{
					mi.Invoke(inv.owner, null);
				}
				catch (Exception e)
				{
					Report(e);
				}
			}
		}

		internal static void ScheduleDestroy(Object obj, float t)
		{
			destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}

		/// <summary>
		/// No OnDestroy or OnDisable is sent here, unlike Unity, which calls OnDestroy on each
		/// script of a destroyed object.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToList())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component c in go.components)
				{
					c.bDestroyed = true;
				}
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
				go.bDestroyed = true;
				go.bInWorld = false;
				objects.Remove(go);
			}
			else if (obj is Component c)
			{
				c.bDestroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		// Loads a scene now: everything not kept by DontDestroyOnLoad goes, then the start builds it.
		public static void LoadSceneNow(string strScene)
		{
			foreach (GameObject go in objects.ToList())
			{
				if (go.transform.parent == null && !go.bKeep && !go.bDestroyed)
				{
					DestroyNow(go);
				}
			}
			SceneName = strScene;
			Print("scene", strScene);
			SceneBuilder?.Invoke(strScene);
		}

		internal static void RequestScene(string strScene)
		{
			strPendingScene = strScene;
		}

		// One frame: time moves on, Start runs, tweens update, Invokes and coroutines resume, then
		// the end of the frame runs its coroutines, destroys objects and loads a requested scene.
		public static void Step()
		{
			FrameCount++;
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			RunStarts();
			// Only UITweeners get a per-frame update; no script's Update or LateUpdate is called,
			// unlike Unity's player loop.
			foreach (GameObject go in AllObjects())
			{
				foreach (Component c in go.components.ToList())
				{
					if (c is UITweener tw && tw.enabled && !c.bDestroyed && go.activeInHierarchy)
					{
						try
						{
							tw.EngineUpdate();
						}
						catch (Exception e)
						{
							Report(e);
						}
					}
				}
			}
			RunInvokes();
			RunRoutines(false);
			RunRoutines(true);
			foreach (KeyValuePair<Object, float> d in destroys.Where(d => Time.time + 0.0001f >= d.Value).ToList())
			{
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
			if (strPendingScene != null)
			{
				string s = strPendingScene;
				strPendingScene = null;
				LoadSceneNow(s);
			}
		}

		// Start of every component that has woken and not started yet; Unity runs it before the
		// frame's input and updates.
		public static void RunStarts()
		{
			foreach (GameObject go in AllObjects())
			{
				foreach (Component c in go.components.ToList())
				{
					if (c.bAwoken && !c.bStarted && !c.bDestroyed && go.activeInHierarchy && (!(c is Behaviour b) || b.enabled))
					{
						c.bStarted = true;
						CallMessage(c, "Start");
					}
				}
			}
		}

		public static void Run(float fSeconds)
		{
			int iFrames = (int)Math.Round(fSeconds / FrameTime);
			for (int i = 0; i < iFrames; i++)
			{
				Step();
			}
		}

		internal static Object LoadPrefab(string path)
		{
			if (prefabs.TryGetValue(path, out Object cached))
			{
				return cached;
			}
			string[] parts = path.Split('/');
			GameObject go = new GameObject(parts[parts.Length - 1], false);
			go.bPlaceholder = true;
			go.strResourcePath = path;
			PrefabSetup?.Invoke(path, go);
			prefabs[path] = go;
			return go;
		}

		// Copies a prefab or object with its children and components; references between them are
		// pointed at the copies, as Unity does.
		internal static GameObject Instantiate(GameObject original)
		{
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject clone = Copy(original, map);
			clone.name = original.name + "(Clone)";
			foreach (object o in map.Values)
			{
				if (o is MonoBehaviour mb)
				{
					Remap(mb, map);
				}
			}
			if (original.strResourcePath != null)
			{
				Print("show", original.strResourcePath);
			}
			Awaken(clone);
			return clone;
		}

		static GameObject Copy(GameObject original, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(original.name, true);
			go.tag = original.tag;
			go.bActiveSelf = original.bActiveSelf;
			go.bPlaceholder = original.bPlaceholder;
			go.transform.localPosition = original.transform.localPosition;
			go.transform.localScale = original.transform.localScale;
			map[original] = go;
			map[original.transform] = go.transform;
			foreach (Component c in original.components)
			{
				Component copy = c.CloneFor(go);
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in original.transform.children)
			{
				GameObject cgo = Copy(child.gameObject, map);
				cgo.transform.parent = go.transform;
			}
			return go;
		}

		/// <summary>
		/// Every instance field, private and unserialized ones too, is redirected to the copies,
		/// while Unity remaps only serialized fields; references inside lists are left pointing at
		/// the originals, which Unity would redirect.
		/// </summary>
		static void Remap(MonoBehaviour mb, Dictionary<object, object> map)
		{
			for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(mb);
					if (v != null && map.TryGetValue(v, out object mapped))
					{
						f.SetValue(mb, mapped);
					}
					else if (v is Object[] arr && f.FieldType.IsArray)
					{
						Array copy = Array.CreateInstance(f.FieldType.GetElementType(), arr.Length);
						for (int i = 0; i < arr.Length; i++)
						{
							copy.SetValue(arr[i] != null && map.TryGetValue(arr[i], out object m) ? m : arr[i], i);
						}
						f.SetValue(mb, copy);
					}
				}
			}
		}
	}
}
