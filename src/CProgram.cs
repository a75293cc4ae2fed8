/*
 * Program data shaped like the product types: CProgramBase saves and loads a name and a key, and
 * Create types it as a program after loading. CProgram only wraps a definition and, having no Load
 * or Save of its own, writes nothing about it into a table.
 */
using UnityEngine;
using System.Collections;

public class CProgramBase : CObjectBase
{
	public string name = "Program";
	public string programKey = "ProgramKey";

	public CProgramBase ()
	{
		objectType = EObjectType.Program;
	}

	public override void Save(Hashtable hashtable)
	{
		base.Save(hashtable);
		hashtable["name"] = name;
		hashtable["programKey"] = programKey;
	}

	public override void Load(Hashtable hashtable)
	{
		base.Load(hashtable);
		name = hashtable["name"] as string;
		programKey = hashtable["programKey"] as string;
	}

	public static CProgramBase Create(Hashtable table)
	{
		CProgramBase programDefinition = new CProgramBase();
		programDefinition.Load(table);
		programDefinition.objectType = EObjectType.Program;

		return programDefinition;
	}
}

public class CProgram : CObjectBase
{
	public CProgramBase programDefinition = null;

	public CProgram(CProgramBase programDefinition)
	{
		this.programDefinition = programDefinition;
	}
}
