// Stand-in for the game engine's UnityEngine API (console, simulated time): GameObject (components, activation, messages, tags).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool active = true, dontDestroy, prefab;

		/// <summary>
		/// A plain field that keeps any string, where Unity throws on setting a tag that is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			Runner.objects.Add(this);
			tr = (Transform)Create(typeof(Transform));
			foreach (Type t in components)
				AddComponent(t);
		}

		public Transform transform { get { return tr; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return active && !destroyed && !prefab && (tr.parentT is null || tr.parentT.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (active == value || destroyed)
				return;
			bool was = activeInHierarchy;
			active = value;
			Runner.ActiveChanged(this, was);
		}

		internal Component Create(Type type)
		{
			GameObject outer = Runner.creating;
			Runner.creating = this;
			Component c;
			try
			{
				c = (Component)Activator.CreateInstance(type, true);
			}
			finally
			{
				Runner.creating = outer;
			}
			if (c is MonoBehaviour)
				InitSerialized(c, typeof(MonoBehaviour), 0);
			c.Bind(this);
			return c;
		}

		// Required components first, then the component; Awake/OnEnable at once on an active object (held back while a level builds).
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type req in rc.types)
					if (req != null && GetComponent(req) is null)
						AddComponent(req);
			Component c = Create(componentType);
			Runner.Activate(c);
			return c;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>() where T : Component
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (!c.destroyed && c is T t)
					list.Add(t);
			return list.ToArray();
		}

		// Self first, then children depth first; active objects only.
		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy)
				Collect(this, includeInactive, list);
			return list.ToArray();
		}

		static void Collect<T>(GameObject g, bool includeInactive, List<T> list) where T : Component
		{
			foreach (Component c in g.components)
				if (!c.destroyed && c is T t)
					list.Add(t);
			foreach (Transform child in g.tr.children)
				if (includeInactive || child.gameObject.active)
					Collect(child.gameObject, includeInactive, list);
		}

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }

		public void SendMessage(string methodName) { Runner.Message(this, methodName, null, false, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string methodName, object value) { Runner.Message(this, methodName, value, true, SendMessageOptions.RequireReceiver, 0); }
		public void SendMessage(string methodName, SendMessageOptions options) { Runner.Message(this, methodName, null, false, options, 0); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Runner.Message(this, methodName, value, true, options, 0); }
		public void BroadcastMessage(string methodName) { Runner.Message(this, methodName, null, false, SendMessageOptions.RequireReceiver, 1); }
		public void BroadcastMessage(string methodName, object value) { Runner.Message(this, methodName, value, true, SendMessageOptions.RequireReceiver, 1); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { Runner.Message(this, methodName, null, false, options, 1); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { Runner.Message(this, methodName, value, true, options, 1); }
		public void SendMessageUpwards(string methodName) { Runner.Message(this, methodName, null, false, SendMessageOptions.RequireReceiver, 2); }
		public void SendMessageUpwards(string methodName, object value) { Runner.Message(this, methodName, value, true, SendMessageOptions.RequireReceiver, 2); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { Runner.Message(this, methodName, null, false, options, 2); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { Runner.Message(this, methodName, value, true, options, 2); }

		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject g in Runner.objects)
				if (g.tag == tag && g.activeInHierarchy)
					list.Add(g);
			return list.ToArray();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}
	}
}
