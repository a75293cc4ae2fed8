// Stand-in for the engine's GameObject: name, tag, active state, components, messages.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keptOnLoad, isPrefab;
		bool selfActive = true;

		/// <summary>
		/// In this stub any string is accepted as a tag, unlike the engine, which throws when the
		/// tag is not defined.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			AddComponentInternal(typeof(Transform));
			Engine.Register(this);
			foreach (Type t in types) AddComponent(t);
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy
		{
			get { return selfActive && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			selfActive = value;
			Engine.Refresh(this);
		}

		internal Component AddComponentInternal(Type type)
		{
			var c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			if (c is Transform t) transform = t;
			if (c is MonoBehaviour mb) { Engine.AddBehaviour(mb); Engine.FillSerializedFields(mb); }
			return c;
		}

		public Component AddComponent(Type type)
		{
			Component c = AddComponentInternal(type);
			Engine.Refresh(this);
			return c;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeInHierarchy) return;
			foreach (Component c in go.components)
				if (c is T t && !c.destroyed) found.Add(t);
			foreach (Transform child in go.transform.children.ToArray())
				Collect(child.gameObject, includeInactive, found);
		}

		public void SendMessage(string method, SendMessageOptions options) { SendMessage(method, null, options); }

		public void SendMessage(string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || c.destroyed) continue;
				MethodInfo m = Engine.FindMethod(c.GetType(), method);
				if (m == null) continue;
				received = true;
				Engine.Call(mb, m, value);
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + method + " has no receiver!");
		}

		/// <summary>
		/// This stub ignores the clip and the time and leaves the object unchanged, unlike the
		/// engine, which poses the object as the clip has it at that time.
		/// </summary>
		public void SampleAnimation(AnimationClip clip, float time) { }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
	}
}
