using UnityEngine;
using System.Collections;

/// <summary>
/// An object with a GUID, saved to and loaded from a JSON table; DataBase finds it by its GUID from
/// the moment it is made and again under the GUID it is loaded with.
/// </summary>
public class CObjectBase
{
	public System.Guid GUID = System.Guid.NewGuid();
	public EObjectType objectType;

	public CObjectBase()
	{
		DataBase.Instance().Add(this);
	}

	public virtual void Load(Hashtable hashtable)
	{
		// A table without a GUID keeps the one the object was made with.
		GUID = new System.Guid(hashtable.GetString("GUID", GUID.ToString()));
		objectType = (EObjectType)hashtable.GetEnum("objectType", objectType);
		DataBase.Instance().Add(this);
	}

	public virtual void Save(Hashtable hashtable)
	{
		hashtable.SetString("GUID", GUID.ToString());
		hashtable.SetEnum("objectType", objectType);
	}
}
