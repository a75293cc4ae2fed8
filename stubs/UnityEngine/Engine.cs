// Stand-in for the engine's player loop: the objects of the scene, the life cycle of the scripts
// (Awake, OnEnable, Start, Update, FixedUpdate, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines,
// Invoke, Instantiate, Destroy, the scene registry and simulated time (0.02 s a frame).
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<string> sceneOrder = new List<string>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static string pendingLevel;
		static bool building;

		/// <summary>Where the engine's console lines go (the host prints them, tests may collect them).</summary>
		public static Action<string> Output = Console.WriteLine;
		public static bool quitRequested;
		internal static string loadedLevel = "";
		internal static readonly List<AsyncOperation> asyncLoads = new List<AsyncOperation>();

		class InvokeCall { public MonoBehaviour target; public string method; public float time, repeat; }

		public static void RegisterScene(string name, Action builder)
		{
			if (!scenes.ContainsKey(name)) sceneOrder.Add(name);
			scenes[name] = builder;
		}

		/// <summary>Forgets every object, call and time: a new run of the program.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); toDestroy.Clear();
			asyncLoads.Clear(); scenes.Clear(); sceneOrder.Clear();
			pendingLevel = null; quitRequested = false; loadedLevel = "";
			Time.Reset(); Input.EndFrame(); GUI.Reset(); PlayerPrefs.Reload(); Screen.Reset(); QualitySettings.Reset();
		}

		internal static void Register(GameObject go) { objects.Add(go); }

		public static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(g => !g.destroyed && !g.transform.root.gameObject.isPrefab).ToArray();
		}

		/// <summary>Makes an object a prefab: inactive, outside the scene, kept across loads.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.SetActive(false);
			go.isPrefab = true;
			go.keptOnLoad = true;
			return go;
		}

		// ---- life cycle ----

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			methods[(type, name)] = m;
			return m;
		}

		internal static void Call(MonoBehaviour mb, MethodInfo m, object arg)
		{
			object result;
			try
			{
				result = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + mb.GetType().Name + "." + m.Name + ")\n" + e.InnerException.StackTrace);
				return;
			}
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
		}

		static void Message(MonoBehaviour mb, string name, object arg = null)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m != null) Call(mb, m, arg);
		}

		/// <summary>Brings each script of the object and its children in line with its active state.</summary>
		internal static void Refresh(GameObject go)
		{
			if (building || go.destroyed || go.isPrefab && !go.activeSelf) return;
			bool active = go.activeInHierarchy;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (active && !mb.awoken) { mb.awoken = true; Message(mb, "Awake"); }
				bool on = active && mb.enabled && !mb.destroyed;
				if (on && !mb.onEnabled) { mb.onEnabled = true; Message(mb, "OnEnable"); }
				else if (!on && mb.onEnabled) { mb.onEnabled = false; Message(mb, "OnDisable"); }
				if (!active) coroutines.RemoveAll(co => co.owner == mb);
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void AddBehaviour(MonoBehaviour mb) { behaviours.Add(mb); }

		static MonoBehaviour[] Running()
		{
			return behaviours.Where(mb => mb.onEnabled && !mb.destroyed).ToArray();
		}

		/// <summary>Sends a message to every running script.</summary>
		static void Broadcast(string name, object arg = null)
		{
			foreach (MonoBehaviour mb in Running()) if (mb.onEnabled) Message(mb, name, arg);
		}

		// ---- the frame ----

		public static void Frame()
		{
			Time.Advance();
			foreach (MonoBehaviour mb in Running())
				if (mb.onEnabled && !mb.started) { mb.started = true; Message(mb, "Start"); }
			// FixedUpdate and the physics step run exactly once per frame, where Unity runs them
			// zero or more times a frame at its fixed time step.
			foreach (MonoBehaviour mb in Running()) if (mb.onEnabled) Message(mb, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour mb in Running()) if (mb.onEnabled) Message(mb, "Update");
			RunInvokes();
			StepCoroutines(false);
			foreach (AsyncOperation op in asyncLoads.ToArray()) op.Step();
			foreach (MonoBehaviour mb in Running()) if (mb.onEnabled) Message(mb, "LateUpdate");
			// Animation times advance after LateUpdate here, while Unity updates animations
			// between Update and LateUpdate.
			Animation.StepAll();
			GUI.BeginFrame();
			// OnGUI is called once per frame, while Unity calls it at least twice a frame (layout
			// and repaint) and once more for each input event.
			foreach (MonoBehaviour mb in Running()) if (mb.onEnabled) Message(mb, "OnGUI");
			StepCoroutines(true);
			DestroyDue();
			if (pendingLevel != null) { string level = pendingLevel; pendingLevel = null; LoadNow(level); }
			Input.EndFrame();
			GUI.EndFrame();
		}

		/// <summary>Runs frames for that much game time.</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds - 0.001f;
			while (Time.time < end && !quitRequested) Frame();
		}

		// ---- scenes ----

		internal static void LoadLevel(string name) { pendingLevel = name; }

		/// <summary>Destroys the current scene's objects (not those kept on load) and builds the named one.</summary>
		public static void LoadNow(string name)
		{
			if (!scenes.TryGetValue(name, out Action builder)) { Debug.LogError("Level '" + name + "' couldn't be loaded"); return; }
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null && !go.keptOnLoad) DestroyNow(go);
			loadedLevel = name;
			building = true;
			int first = objects.Count;
			try { builder(); }
			finally { building = false; }
			foreach (GameObject go in objects.Skip(first).ToArray())
				if (go.transform.parent == null) Refresh(go);
			Broadcast("OnLevelWasLoaded", sceneOrder.IndexOf(name));
		}

		internal static void Quit()
		{
			Broadcast("OnApplicationQuit");
			quitRequested = true;
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb };
			co.stack.Push(routine);
			Step(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = Time.frameCount;
			while (true)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e)
				{
					Debug.LogError(e.GetType().Name + ": " + e.Message + " (coroutine of " + co.owner.GetType().Name + ")\n" + e.StackTrace);
					co.done = true;
					return;
				}
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested) { co.stack.Push(nested); continue; }
				co.wait = current;
				if (current is WaitForSeconds w) co.resumeTime = Time.time + w.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.wait;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is WaitForSeconds) return Time.time >= co.resumeTime - 0.0001f;
			if (w is Coroutine other) return other.done;
			if (w is WWW www) return www.isDone;
			if (w is AsyncOperation op) return op.isDone;
			return co.lastFrame < Time.frameCount;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !Ready(co, endOfFrame)) continue;
				Step(co);
			}
			coroutines.RemoveAll(co => co.done || co.owner.destroyed);
		}

		// ---- Invoke ----

		internal static void AddInvoke(MonoBehaviour mb, string method, float time, float repeat)
		{
			invokes.Add(new InvokeCall { target = mb, method = method, time = Time.time + time, repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour mb, string method)
		{
			invokes.RemoveAll(i => i.target == mb && (method == null || i.method == method));
		}

		static void RunInvokes()
		{
			foreach (InvokeCall call in invokes.OrderBy(i => i.time).ToArray())
			{
				if (!invokes.Contains(call) || call.time > Time.time + 0.0001f) continue;
				if (call.target.destroyed) { invokes.Remove(call); continue; }
				if (call.repeat > 0) call.time += call.repeat;
				else invokes.Remove(call);
				Message(call.target, call.method);
			}
		}

		// ---- Destroy ----

		internal static void Destroy(Object o, float delay)
		{
			if ((object)o != null) toDestroy.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		static void DestroyDue()
		{
			foreach (var pair in toDestroy.ToArray())
			{
				if (pair.Value > Time.time + 0.0001f) continue;
				toDestroy.Remove(pair);
				DestroyNow(pair.Key);
			}
		}

		internal static void DestroyNow(Object o)
		{
			if ((object)o == null || o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				objects.Remove(go);
			}
			else if (o is Transform t) DestroyNow(t.gameObject);
			else if (o is Component c)
			{
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.onEnabled) { mb.onEnabled = false; Message(mb, "OnDisable"); }
				if (mb.awoken) Message(mb, "OnDestroy");
				coroutines.RemoveAll(co => co.owner == mb);
				invokes.RemoveAll(i => i.target == mb);
				behaviours.Remove(mb);
			}
			c.destroyed = true;
		}

		// ---- Instantiate ----

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original is Component comp ? comp.gameObject : (GameObject)original;
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			foreach (var pair in map.ToArray())
				if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, from.GetType(), map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			Refresh(copy);
			return original is Component ? (Object)map[original] : copy;
		}

		static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
		{
			bool wasBuilding = building;
			building = true;
			var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
			// Copies of a prefab start active even though the prefab itself is held inactive; an
			// inactive scene object gives an inactive copy, as in Unity.
			if (!source.activeSelf && !source.isPrefab) copy.SetActive(false);
			map[source] = copy;
			foreach (Component c in source.components)
				map[c] = c is Transform ? copy.transform : copy.AddComponentInternal(c.GetType());
			foreach (Transform child in source.transform.children)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.parent = copy.transform;
			}
			building = wasBuilding;
			return copy;
		}

		static readonly HashSet<string> engineFields = new HashSet<string> { "id", "destroyed", "objectName", "owner", "awoken", "started", "onEnabled", "children", "parentTransform" };

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			bool script = type.Assembly.GetName().Name == "Assembly-CSharp";
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (engineFields.Contains(f.Name) && (t.Assembly == typeof(Engine).Assembly)) continue;
					if (script && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) continue;
					if (f.IsNotSerialized || f.FieldType.IsSubclassOf(typeof(Delegate))) continue;
					f.SetValue(to, CopyValue(f.GetValue(from), map));
				}
		}

		static object CopyValue(object value, Dictionary<object, object> map)
		{
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			if (value is Object o) return map.TryGetValue(o, out object mapped) ? mapped : o;
			if (value is Array array)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (value is IList list && type.IsGenericType)
			{
				var copy = (IList)Activator.CreateInstance(type);
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsSerializable && !type.IsValueType && type.Assembly != typeof(object).Assembly)
			{
				object copy = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
				CopyFields(value, copy, type, map);
				return copy;
			}
			return value;
		}

		/// <summary>As the engine's serializer does, a script's serialized fields are never null: strings are
		/// empty, arrays and lists empty, and serializable classes made.</summary>
		internal static void FillSerializedFields(object target)
		{
			for (Type t = target.GetType(); t != null && t.Assembly.GetName().Name == "Assembly-CSharp"; t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true) || f.IsInitOnly || f.IsNotSerialized || f.GetValue(target) != null) continue;
					Type type = f.FieldType;
					if (type == typeof(string)) f.SetValue(target, "");
					else if (type.IsArray && type.GetArrayRank() == 1) f.SetValue(target, Array.CreateInstance(type.GetElementType(), 0));
					else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(target, Activator.CreateInstance(type));
					else if (type.IsClass && type.IsSerializable && !type.IsAbstract && type.GetConstructor(Type.EmptyTypes) != null && !typeof(Object).IsAssignableFrom(type))
					{
						object value = Activator.CreateInstance(type);
						f.SetValue(target, value);
						FillSerializedFields(value);
					}
				}
		}

	}
}
