// Stands in for UnitySerializer: [SerializeThis], UniqueIdentifier, MonoBehaviourEx, DelegateSupport,
// SaveGameManager and LevelSerializer. LevelSerializer.SerializeLevel writes, as JSON text, the public
// fields and the [SerializeThis] fields of the behaviours on each object that carries a
// UniqueIdentifier; LoadSavedLevel writes them back into the objects of the current scene that carry
// the same ids. Scene objects (GameObject and Component fields) are kept by their hierarchy path;
// lists, arrays and plain classes and structs are kept field by field. References to objects outside
// the scene (prefabs, assets) and delegates are not saved: loading leaves those fields as they are.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[System.AttributeUsage(System.AttributeTargets.Field)]
public class SerializeThis : System.Attribute
{
}

// Marks an object whose behaviours are saved; Id names it in the save (its hierarchy path when empty).
public class UniqueIdentifier : MonoBehaviour
{
	public string Id = "";

	public bool IsDeserializing { get { return LevelSerializer.IsDeserializing; } }

	internal string Key { get { return string.IsNullOrEmpty(Id) ? LevelSerializer.PathOf(transform) : Id; } }
}

public class MonoBehaviourEx : MonoBehaviour
{
}

public static class DelegateSupport
{
	// Registers a function type for saved delegates; this serializer keeps no delegates, so there is
	// nothing to record.
	public static void RegisterFunctionType<TType, TReturns>()
	{
	}
}

public class SaveGameManager : MonoBehaviour
{
	static SaveGameManager instance;

	// The scene's manager, made on first use when the scene has none.
	public static SaveGameManager Instance
	{
		get
		{
			if (!instance) instance = new GameObject("SaveGameManager").AddComponent<SaveGameManager>();
			return instance;
		}
	}

	void Awake()
	{
		instance = this;
	}
}

public static class LevelSerializer
{
	// True while LoadSavedLevel writes the saved values back.
	public static bool IsDeserializing { get; private set; }

	static readonly object Skip = new object();

	public static string SerializeLevel()
	{
		Hashtable level = new Hashtable();
		foreach (UniqueIdentifier id in Object.FindObjectsOfType(typeof(UniqueIdentifier)))
		{
			Hashtable behaviours = new Hashtable();
			foreach (KeyValuePair<string, MonoBehaviour> b in Behaviours(id))
				behaviours[b.Key] = WriteFields(b.Value);
			level[id.Key] = behaviours;
		}
		return JSON.JsonEncode(level);
	}

	public static void LoadSavedLevel(string data)
	{
		Hashtable level = (Hashtable)JSON.JsonDecode(data);
		IsDeserializing = true;
		foreach (UniqueIdentifier id in Object.FindObjectsOfType(typeof(UniqueIdentifier)))
		{
			Hashtable behaviours = level[id.Key] as Hashtable;
			if (behaviours == null) continue;
			foreach (KeyValuePair<string, MonoBehaviour> b in Behaviours(id))
			{
				Hashtable fields = behaviours[b.Key] as Hashtable;
				if (fields != null) ReadFields(b.Value, fields);
			}
		}
		IsDeserializing = false;
	}

	// The behaviours on the object, keyed by type name (and a count for a second one of a type).
	static List<KeyValuePair<string, MonoBehaviour>> Behaviours(UniqueIdentifier id)
	{
		List<KeyValuePair<string, MonoBehaviour>> found = new List<KeyValuePair<string, MonoBehaviour>>();
		Dictionary<string, int> seen = new Dictionary<string, int>();
		foreach (MonoBehaviour b in id.GetComponents<MonoBehaviour>())
		{
			string key = b.GetType().FullName;
			int n;
			seen.TryGetValue(key, out n);
			seen[key] = n + 1;
			found.Add(new KeyValuePair<string, MonoBehaviour>(n == 0 ? key : key + "#" + n, b));
		}
		return found;
	}

	// Public fields and [SerializeThis] fields, from the type down to (not including) MonoBehaviour.
	static List<FieldInfo> Fields(System.Type type)
	{
		List<FieldInfo> fields = new List<FieldInfo>();
		for (System.Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object) && t != typeof(System.ValueType); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if ((f.IsPublic || f.IsDefined(typeof(SerializeThis), true)) && !f.IsInitOnly && !f.IsDefined(typeof(System.NonSerializedAttribute), false))
					fields.Add(f);
		return fields;
	}

	static Hashtable WriteFields(object obj)
	{
		Hashtable table = new Hashtable();
		foreach (FieldInfo f in Fields(obj.GetType()))
		{
			object value = Write(f.GetValue(obj), f.FieldType);
			if (value != Skip) table[f.Name] = value;
		}
		return table;
	}

	static object Write(object value, System.Type declared)
	{
		if (value == null) return null;
		System.Type type = value.GetType();
		if (value is string || value is bool || type.IsPrimitive) return value;
		if (type.IsEnum) return value.ToString();
		if (value is System.Delegate || value is IDictionary) return Skip;
		if (value is Object)
		{
			Object o = (Object)value;
			if (!o) return null;
			GameObject go = o is Component ? ((Component)o).gameObject : o as GameObject;
			if (go == null || !IsInScene(go)) return Skip;
			Hashtable reference = new Hashtable();
			reference["$path"] = PathOf(go.transform);
			if (o is Component) reference["$component"] = type.FullName;
			return reference;
		}
		if (value is IList)
		{
			ArrayList list = new ArrayList();
			foreach (object item in (IList)value)
			{
				object written = Write(item, ElementType(type));
				if (written == Skip) return Skip;
				list.Add(written);
			}
			return list;
		}
		Hashtable table = WriteFields(value);
		if (type != declared) table["$type"] = type.AssemblyQualifiedName;
		return table;
	}

	static void ReadFields(object obj, Hashtable table)
	{
		foreach (FieldInfo f in Fields(obj.GetType()))
			if (table.ContainsKey(f.Name))
				f.SetValue(obj, Read(table[f.Name], f.FieldType, f.GetValue(obj)));
	}

	static object Read(object data, System.Type type, object current)
	{
		if (data == null) return type.IsValueType ? current : null;
		if (type.IsEnum) return System.Enum.Parse(type, (string)data);
		if (type == typeof(string) || type == typeof(bool) || type == typeof(object)) return data;
		if (type.IsPrimitive) return System.Convert.ChangeType(data, type, System.Globalization.CultureInfo.InvariantCulture);
		if (typeof(Object).IsAssignableFrom(type))
		{
			Hashtable reference = (Hashtable)data;
			Transform t = FindPath((string)reference["$path"]);
			if (t == null) return null;
			if (!reference.ContainsKey("$component")) return t.gameObject;
			foreach (Component c in t.GetComponents<Component>())
				if (c.GetType().FullName == (string)reference["$component"]) return c;
			return null;
		}
		if (typeof(IList).IsAssignableFrom(type))
		{
			ArrayList items = (ArrayList)data;
			System.Type element = ElementType(type);
			IList list = type.IsArray ? System.Array.CreateInstance(element, items.Count) : (IList)System.Activator.CreateInstance(type);
			for (int i = 0; i < items.Count; i++)
			{
				object item = Read(items[i], element, null);
				if (type.IsArray) list[i] = item;
				else list.Add(item);
			}
			return list;
		}
		Hashtable table = (Hashtable)data;
		if (table.ContainsKey("$type")) type = System.Type.GetType((string)table["$type"]);
		object obj = current != null && current.GetType() == type ? current : New(type);
		ReadFields(obj, table);
		return obj;
	}

	static object New(System.Type type)
	{
		if (type.IsValueType || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, System.Type.EmptyTypes, null) != null)
			return System.Activator.CreateInstance(type, true);
		return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
	}

	static System.Type ElementType(System.Type listType)
	{
		if (listType.IsArray) return listType.GetElementType();
		return listType.IsGenericType ? listType.GetGenericArguments()[0] : typeof(object);
	}

	// Whether the object hangs under one of the scene's roots (prefabs and assets do not).
	static bool IsInScene(GameObject go)
	{
		Transform root = go.transform.root;
		foreach (GameObject g in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
			if (g.transform == root) return true;
		return false;
	}

	internal static string PathOf(Transform t)
	{
		return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
	}

	static Transform FindPath(string path)
	{
		string[] parts = path.Split(new char[] { '/' }, 2);
		foreach (GameObject g in Resources.FindObjectsOfTypeAll(typeof(GameObject)))
		{
			if (g.transform.parent != null || g.name != parts[0]) continue;
			Transform t = parts.Length == 1 ? g.transform : g.transform.Find(parts[1]);
			if (t != null) return t;
		}
		return null;
	}
}
