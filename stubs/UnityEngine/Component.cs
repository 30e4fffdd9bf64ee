// Stand-in for the game engine's UnityEngine API (console, simulated time): Component and Behaviour.
using System;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject go;
		// Lifecycle state: Awake ran; alive (OnEnable ran, not disabled since); Start ran; waiting for a level builder to return.
		internal bool awoken, onEnabled, started, queued;

		public Component()
		{
			go = Runner.creating;
		}

		internal void Bind(GameObject g)
		{
			go = g;
			destroyed = awoken = onEnabled = started = queued = false;
			g.components.Add(this);
			if (!(this is Transform))
				Runner.components.Add(this);
		}

		// Called each frame after Update while alive on an active object (and enabled, for a Behaviour).
		internal virtual void EngineUpdate()
		{
		}

		// Called when the component comes alive enabled on an active object (the moment a script gets OnEnable).
		internal virtual void EngineEnable()
		{
		}

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }

		public override string name
		{
			get { return go is null ? base.name : go.name; }
			set { if (go is null) base.name = value; else go.name = value; }
		}

		public string tag
		{
			get { return go.tag; }
			set { go.tag = value; }
		}

		public Component GetComponent(Type type) { return go.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return go.GetComponents<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return go.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) where T : Component { return go.GetComponentsInChildren<T>(includeInactive); }

		public AudioSource audio { get { return go.audio; } }
		public Collider collider { get { return go.collider; } }
		public Renderer renderer { get { return go.renderer; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public Camera camera { get { return go.camera; } }
		public Light light { get { return go.light; } }

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
		public void BroadcastMessage(string methodName) { go.BroadcastMessage(methodName); }
		public void BroadcastMessage(string methodName, object value) { go.BroadcastMessage(methodName, value); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { go.BroadcastMessage(methodName, options); }
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options) { go.BroadcastMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		// Enabling brings it alive (OnEnable) on an active object; disabling calls OnDisable. Coroutines keep running.
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (value)
					Runner.Activate(this);
				else
					Runner.Deactivate(this);
			}
		}
	}
}
