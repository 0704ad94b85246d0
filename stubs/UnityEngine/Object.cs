// Stand-in for the Unity engine (UnityEngine): objects, components, game objects and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		private string _name;

		public virtual string name { get { return _name; } set { _name = value; } }

		internal virtual bool destroyed { get { return false; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = (object)a == null || a.destroyed, bn = (object)b == null || b.destroyed;
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// This stub ignores the rotation and accepts only a GameObject, since anything else fails
		/// the cast. Unity applies the rotation and can also clone a component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject go = Host.Clone((GameObject)original);
			go.transform.position = position;
			return go;
		}

		public static Object Instantiate(Object original)
		{
			return Host.Clone((GameObject)original);
		}

		/// <summary>
		/// Only a GameObject can be passed here. Unity also accepts a single component and then
		/// removes just that component.
		/// </summary>
		public static void Destroy(Object obj) { Host.Destroy((GameObject)obj); }

		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).transform.root.keep = true; }
	}

	public class Component : Object
	{
		internal bool awoken, started;

		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool destroyed { get { return gameObject.destroyed || !gameObject.components.Contains(this); } }

		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public ParticleSystem particleSystem { get { return (ParticleSystem)GetComponent(typeof(ParticleSystem)); } }

		public bool CompareTag(string tag) { return gameObject.tag == tag; }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void Invoke(string methodName, float time) { Host.AddInvoke(this, methodName, time, 0); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Host.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke(string methodName) { Host.CancelInvoke(this, methodName); }

		public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }

		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool isDestroyed, asset;

		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			activeSelf = true;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.objects.Add(this);
		}

		internal override bool destroyed { get { return isDestroyed; } }

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public void SetActive(bool value)
		{
			if (activeSelf == value) return;
			List<GameObject> was = transform.Tree().Where(t => !t.gameObject.activeInHierarchy).Select(t => t.gameObject).ToList();
			activeSelf = value;
			foreach (GameObject go in was)
			{
				if (go.activeInHierarchy) foreach (Component c in go.components.ToArray()) Host.Enable(c);
			}
		}

		public void SetActiveRecursively(bool state)
		{
			foreach (Transform t in transform.Tree()) t.gameObject.SetActive(state);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(string className) { return AddComponent(Host.FindType(className)); }

		public Component AddComponent(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType);
			c.gameObject = this;
			components.Add(c);
			Host.Added(c);
			return c;
		}

		public void SendMessage(string methodName) { Host.Send(this, methodName, new object[0]); }
		public void SendMessage(string methodName, object value) { Host.Send(this, methodName, new object[] { value }); }

		public static GameObject Find(string name)
		{
			return Host.Live().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.Live().FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal bool keep;

		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			// Parent rotation and scale play no part here, so world position is just the sum of
			// local positions. Unity transforms through the parent's rotation and scale.
			get { return _parent == null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent == null ? value : value - _parent.position; }
		}

		public Transform parent
		{
			get { return _parent; }
			set
			{
				Vector3 p = position;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
			}
		}

		internal Transform root { get { return _parent == null ? this : _parent.root; } }

		internal IEnumerable<Transform> Tree()
		{
			return new[] { this }.Concat(children.ToArray().SelectMany(c => c.Tree()));
		}

		public Transform GetChild(int index) { return children[index]; }

		public void Translate(Vector3 translation) { position = position + translation; }

		/// <summary>
		/// The direction comes back unchanged, whereas Unity rotates it by the transform's
		/// rotation.
		/// </summary>
		public Vector3 TransformDirection(Vector3 direction) { return direction; }
	}
}
