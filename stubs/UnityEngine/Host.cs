// Stand-in for the Unity engine (UnityEngine): the host side that plays the player and the device. Only example/ and tests/ use it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private class Pending { public MonoBehaviour target; public string method; public float due, repeat; }
		private class Routine { public MonoBehaviour owner; public IEnumerator body; }

		internal const float step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		private static readonly List<Pending> invokes = new List<Pending>();
		private static readonly List<Routine> routines = new List<Routine>();
		private static readonly List<GameObject> doomed = new List<GameObject>();
		private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		private static List<Component> unawake;
		private static bool inFrame;
		internal static object nextScene;

		public static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		public static readonly List<string> labels = new List<string>();
		public static bool offline;
		public static string click;
		public static string scene;

		internal static float fixedStep { get { return step * Time.timeScale; } }

		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.isDestroyed).ToArray(); }

		public static Component[] Components(GameObject go) { return go.components.ToArray(); }

		public static GameObject Asset(GameObject prefab)
		{
			foreach (Transform t in prefab.transform.Tree())
			{
				t.gameObject.asset = true;
				objects.Remove(t.gameObject);
			}
			return prefab;
		}

		public static void Load(object scene)
		{
			KeyValuePair<string, Action> s = scene is int ? scenes[(int)scene] : scenes.First(p => p.Key == (string)scene);
			foreach (GameObject go in Live()) if (!go.transform.root.keep) Remove(go);
			Host.scene = s.Key;
			unawake = new List<Component>();
			s.Value();
			Wake();
		}

		// What was built is awoken once it is whole, as Unity deserializes a scene or a clone before Awake.
		private static void Wake()
		{
			List<Component> list = unawake;
			unawake = null;
			foreach (Component c in list) if (c.gameObject.activeInHierarchy) Enable(c);
		}

		internal static GameObject Clone(GameObject original)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<Component> made = new List<Component>();
			bool outer = unawake == null;
			if (outer) unawake = new List<Component>();
			GameObject go = Copy(original, null, map, made);
			go.name = original.name + "(Clone)";
			foreach (Component c in made)
			{
				// Only direct Object fields and Object arrays are pointed at the copied hierarchy.
				// References inside lists or nested serializable classes still point into the
				// original, where Unity's Instantiate would remap them too.
				for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Component) && t != null; t = t.BaseType)
				{
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						Object o = v as Object;
						Array a = v as Array;
						if ((object)o != null && map.ContainsKey(o)) f.SetValue(c, map[o]);
						else if (a != null && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
						{
							Array b = (Array)a.Clone();
							for (int i = 0; i < b.Length; i++)
							{
								Object e = (Object)b.GetValue(i);
								if ((object)e != null && map.ContainsKey(e)) b.SetValue(map[e], i);
							}
							f.SetValue(c, b);
						}
					}
				}
			}
			if (outer) Wake();
			return go;
		}

		private static GameObject Copy(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> made)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag;
			if (!src.activeSelf) go.SetActive(false);
			go.transform.parent = parent;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			map[src] = go;
			map[src.transform] = go.transform;
			// MemberwiseClone copies every field, private and non-serialized ones included, and
			// lists, nested objects and non-Object arrays stay shared with the original. Unity's
			// Instantiate copies only serialized fields and gives the clone its own copies.
			MethodInfo clone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
			foreach (Component c in src.components.Where(c => !(c is Transform)))
			{
				Component copy = (Component)clone.Invoke(c, null);
				copy.gameObject = go;
				copy.awoken = copy.started = false;
				go.components.Add(copy);
				map[c] = copy;
				made.Add(copy);
				Added(copy);
			}
			foreach (Transform child in src.transform.children.ToArray()) Copy(child.gameObject, go.transform, map, made);
			return go;
		}

		internal static void Added(Component c)
		{
			if (unawake != null) unawake.Add(c);
			else if (c.gameObject.activeInHierarchy) Enable(c);
		}

		internal static void Enable(Component c)
		{
			if (c.gameObject.asset || (unawake != null && unawake.Contains(c))) return;
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			Call(c, "OnEnable");
		}

		internal static void Destroy(GameObject go)
		{
			if (inFrame) doomed.Add(go);
			else Remove(go);
		}

		private static void Remove(GameObject go)
		{
			if (go.isDestroyed) return;
			foreach (Transform t in go.transform.Tree())
			{
				t.gameObject.isDestroyed = true;
				objects.Remove(t.gameObject);
			}
			if (go.transform.parent != null) go.transform.parent = null;
		}

		internal static Type FindType(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name)).First(t => t != null);
		}

		private static MethodInfo Method(Type type, string name, int args)
		{
			string key = type.FullName + "." + name + "/" + args;
			MethodInfo m;
			if (methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args);
			}
			return methods[key] = m;
		}

		private static object Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + m.DeclaringType.Name + "." + m.Name + ")");
				return null;
			}
		}

		private static void Call(Component c, string name, params object[] args)
		{
			MethodInfo m = Method(c.GetType(), name, args.Length);
			if (m != null) Call(c, m, args);
		}

		internal static void Send(GameObject go, string name, object[] args)
		{
			bool received = false;
			foreach (Component c in go.components.ToArray())
			{
				MethodInfo m = Method(c.GetType(), name, args.Length);
				if (m == null) continue;
				received = true;
				if (args.Length == 1 && args[0] != null && !m.GetParameters()[0].ParameterType.IsInstanceOfType(args[0]))
				{
					Debug.Log("Failed to call function " + name + " of class " + c.GetType().Name + ": wrong argument type " + args[0].GetType().Name);
				}
				else Call(c, m, args);
			}
			if (!received) Debug.Log("SendMessage " + name + " has no receiver!");
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
		{
			invokes.Add(new Pending { target = target, method = method, due = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			invokes.RemoveAll(p => p.target == target && p.method == method);
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		private static bool Step(Routine r)
		{
			try
			{
				return r.owner != null && r.body.MoveNext();
			}
			catch (Exception e)
			{
				Debug.Log(e.GetType().Name + ": " + e.Message + " (" + r.owner.GetType().Name + " coroutine)");
				return false;
			}
		}

		private static void Each(string message, Func<MonoBehaviour, bool> which)
		{
			foreach (GameObject go in Live())
			{
				foreach (Component c in go.components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b != null && b.enabled && b.awoken && !go.isDestroyed && go.activeInHierarchy && which(b)) Call(b, message);
				}
			}
		}

		public static void Frame()
		{
			inFrame = true;
			// Every frame advances a fixed 0.02 s times timeScale and runs FixedUpdate once while
			// timeScale is above zero. In Unity, deltaTime follows real frame time and FixedUpdate
			// may run zero or several times per frame.
			Time.deltaTime = fixedStep;
			Time.time += fixedStep;
			Each("Start", b => !b.started && (b.started = true));
			if (Time.timeScale > 0)
			{
				Each("FixedUpdate", b => true);
				foreach (GameObject go in Live())
				{
					Rigidbody r = go.rigidbody;
					if (r == null || !go.activeInHierarchy) continue;
					// Bodies only coast with drag, with no gravity and no collision solving as
					// Unity physics has; contact messages come from Hit, Enter and Exit.
					r.velocity = r.velocity * Math.Max(0, 1 - r.drag * fixedStep);
					go.transform.position = go.transform.position + r.velocity * fixedStep;
				}
			}
			Each("Update", b => true);
			foreach (Pending p in invokes.OrderBy(p => p.due).ToArray())
			{
				if (p.target == null) invokes.Remove(p);
				else if (p.due <= Time.time + 1e-3f && invokes.Contains(p))
				{
					if (p.repeat > 0) p.due += p.repeat;
					else invokes.Remove(p);
					Call(p.target, p.method);
				}
			}
			foreach (Routine r in routines.ToArray()) if (!Step(r)) routines.Remove(r);
			Each("LateUpdate", b => true);
			labels.Clear();
			Each("OnGUI", b => true);
			click = null;
			Input.touches.Clear();
			foreach (GameObject go in doomed.ToArray()) Remove(go);
			doomed.Clear();
			inFrame = false;
			if (nextScene != null)
			{
				object s = nextScene;
				nextScene = null;
				Load(s);
			}
		}

		public static void Wait(float seconds)
		{
			for (int i = 0; i < Math.Round(seconds / step); i++) Frame();
		}

		public static void Touch(float x)
		{
			Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector2(x, 0) });
		}

		public static void Hit(GameObject a, GameObject b) { Contact("OnCollisionEnter", a, b); }

		public static void Enter(GameObject a, GameObject b) { Contact("OnTriggerEnter", a, b); }

		public static void Exit(GameObject a, GameObject b) { Contact("OnTriggerExit", a, b); }

		private static void Contact(string message, GameObject a, GameObject b)
		{
			Collider ca = a.collider ?? a.AddComponent<Collider>(), cb = b.collider ?? b.AddComponent<Collider>();
			bool collision = message == "OnCollisionEnter";
			Deliver(a, message, collision ? new Collision { gameObject = b } : (object)cb);
			Deliver(b, message, collision ? new Collision { gameObject = a } : (object)ca);
		}

		private static void Deliver(GameObject go, string message, object arg)
		{
			if (go.isDestroyed || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray()) Call(c, message, arg);
		}
	}
}
