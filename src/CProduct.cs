/*
 * Serializable product data: CProductBase holds a name and a key saved under fixed table keys.
 * CProduct wraps one definition, saving it as a nested table under "definition" and rebuilding it
 * through CProductBase.Create on load.
 */
using UnityEngine;
using System.Collections;

public class CProductBase : CObjectBase
{
	public string name = "Product";
	public string productKey = "ProductKey";

	public CProductBase ()
	{
		objectType = EObjectType.Product;
	}

	public static CProductBase Create(Hashtable table)
	{
		CProductBase productDefinition = new CProductBase();
		productDefinition.Load(table);
		// Set after Load so the object is typed as a product whatever the loaded table held.
		productDefinition.objectType = EObjectType.Product;

		return productDefinition;
	}

	public override void Save(Hashtable hashtable)
	{
		base.Save(hashtable);
		hashtable["name"] = name;
		hashtable["productKey"] = productKey;
	}

	public override void Load(Hashtable hashtable)
	{
		base.Load(hashtable);
		// A missing or non-string entry leaves the field null, not the default text.
		name = hashtable["name"] as string;
		productKey = hashtable["productKey"] as string;
	}
}

public class CProduct : CObjectBase
{
	private CProductBase definition = null;

	public CProduct(CProductBase productDefinition)
	{
		definition = productDefinition;
	}

	public override void Load(Hashtable hashtable)
	{
		base.Load(hashtable);
		Hashtable productHashtable = hashtable["definition"] as Hashtable;
		definition = CProductBase.Create(productHashtable);
	}

	public override void Save(Hashtable hashtable)
	{
		base.Save(hashtable);
		Hashtable table = new Hashtable();
		definition.Save(table);
		hashtable["definition"] = table;
	}
}
