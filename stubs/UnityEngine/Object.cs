// Stand-in for the engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): it keeps the values the scripts set and calls the scripts as the engine does.
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && IsNull(this); }

		public override int GetHashCode() { return id; }

		public static void Destroy(Object o) { Engine.Destroy(o, 0f); }

		public static void Destroy(Object o, float t) { Engine.Destroy(o, t); }

		public static void DontDestroyOnLoad(Object o)
		{
			GameObject go = o is Component c ? c.gameObject : o as GameObject;
			if (go != null) go.transform.root.gameObject.keptOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		public static Object[] FindObjectsOfType(Type type) { return Find(type, false); }

		internal static Object[] Find(Type type, bool includeInactive)
		{
			var found = new List<Object>();
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!includeInactive && !go.activeInHierarchy) continue;
				if (type.IsAssignableFrom(typeof(GameObject))) found.Add(go);
				foreach (Component c in go.components)
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			return found.ToArray();
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }

		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }
		public Collider collider { get { return owner.collider; } }
		public AudioSource audio { get { return owner.audio; } }
		public GUITexture guiTexture { get { return owner.guiTexture; } }
		public GUIText guiText { get { return owner.guiText; } }
		public ParticleSystem particleSystem { get { return owner.particleSystem; } }
		public Camera camera { get { return owner.camera; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { if (isEnabled != value) { isEnabled = value; if (owner != null) Engine.Refresh(owner); } }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started, onEnabled;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName);
			if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}

		public void Invoke(string methodName, float time) { Engine.AddInvoke(this, methodName, time, -1f); }

		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddInvoke(this, methodName, time, repeatRate); }

		public void CancelInvoke() { Engine.CancelInvoke(this, null); }

		public void CancelInvoke(string methodName) { Engine.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class ScriptableObject : Object
	{
		/// <summary>
		/// This stub calls T's public parameterless constructor, so T must have one, whereas
		/// Unity's CreateInstance has no such constraint and builds the instance itself.
		/// </summary>
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}
}
