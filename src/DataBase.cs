using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// All objects by GUID; an object made or loaded later under the same GUID replaces the earlier one.
/// </summary>
public class DataBase
{
	static DataBase instance;

	Dictionary<System.Guid, CObjectBase> dictionaryOfObjects = new Dictionary<System.Guid, CObjectBase>();

	public static DataBase Instance()
	{
		if (instance == null)
		{
			instance = new DataBase();
		}

		return instance;
	}

	public void Add(CObjectBase obj)
	{
		dictionaryOfObjects[obj.GUID] = obj;
	}

	/// <summary>
	/// Returns null for an unknown GUID and logs an error.
	/// </summary>
	public CObjectBase GetObjectWithGUID(System.Guid guid)
	{
		if (dictionaryOfObjects.ContainsKey(guid))
		{
			return dictionaryOfObjects[guid];
		}
		else
		{
			Debug.LogError("Can't find object with guid " + guid.ToString());
			return null;
		}
	}
}
