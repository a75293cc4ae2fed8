/*
 * Stores a directed graph of nodes and links that name their nodes by GUID, saves it to a nested
 * Hashtable written as JSON, and rebuilds it from JSON read through Resources. Load clears all
 * state and creates each node from its stored "class" name, passing the graph to the node's
 * constructor. It registers each node through Add, so the GUID dictionary stays in step with the
 * node list, and only then reads the links. Queries resolve link endpoints through
 * GetNodeWithGUID, so a node put straight into listOfNodes without Add cannot be found that way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CGraphNodeLink : CGraphObjectBase
{
	public System.Guid source;
	public System.Guid destination;
	/// <summary>
	/// Saved and loaded with the link, but the graph's count and lookup methods below never read
	/// it, so they include disabled links.
	/// </summary>
	public bool enabled = true;

	public CGraphNodeLink(CGraphNodeBase start, CGraphNodeBase stop)
	{
		source = start.GUID;
		destination = stop.GUID;
		enabled = true;
	}

	public CGraphNodeLink(Hashtable hashOfLink)
	{
		Load(hashOfLink);
	}

	public override void Load(Hashtable hashtable)
	{
		base.Load(hashtable);
		source = new System.Guid(hashtable["source"] as string);
		destination = new System.Guid(hashtable["destination"] as string);

		// A table without "enabled" loads as an enabled link; Save writes "True" or "False", which
		// bool.Parse reads back, while other text makes it throw.
		string strEnabled = hashtable["enabled"] as string;
		if (strEnabled != null)
		{
			enabled = bool.Parse(strEnabled);
		}
		else
		{
			enabled = true;
		}
	}

	public override void Save(Hashtable hashtable)
	{
		base.Save(hashtable);
		hashtable["source"] = source.ToString();
		hashtable["destination"] = destination.ToString();
		hashtable["enabled"] = enabled.ToString();
	}
}

public class CGraph : CObjectBase
{
	public List<CGraphNodeBase> listOfNodes = new List<CGraphNodeBase>();
	public List<CGraphNodeLink> listOfLinks = new List<CGraphNodeLink>();

	Dictionary<System.Guid, CGraphNodeBase> dictionaryOfNodes = new Dictionary<System.Guid, CGraphNodeBase>();

	public CGraph()
	{

	}

	public override void Load (Hashtable hashtable)
	{
		// Resetting first means loading into a used graph replaces its contents instead of merging
		// with them.
		listOfNodes.Clear();
		listOfLinks.Clear();
		dictionaryOfNodes.Clear();

		base.Load(hashtable);

		ArrayList jsonNodes = hashtable["nodes"] as ArrayList;

		if (jsonNodes != null)
		{
			foreach (Hashtable object_table in jsonNodes)
			{
				System.Type classDefinition = null;
				CGraphNodeBase loadedNode = null;

				if (object_table.Contains("class"))
				{
					string name_class = object_table["class"].ToString();
					classDefinition = System.Type.GetType(name_class);
					
					if (classDefinition != null)
					{
						// The node type needs a public constructor taking the graph, since
						// CreateInstance is given exactly this one argument.
						System.Object[] parameters = { this };
						loadedNode = System.Activator.CreateInstance(classDefinition, parameters) as CGraphNodeBase;
						loadedNode.Load(object_table);
						Add(loadedNode);
					}
					else
					{
						Debug.LogError("Failed to create node, ClassType is null");
						// Returning here stops at the first bad entry, keeping the nodes already
						// added and reading no links.
						return;
					}
				}
				else
				{
					Debug.LogError("Faield to create node, class definition not found in file");
					return;
				}
			}
		}

		ArrayList jsonLinks = hashtable["links"] as ArrayList;

		if (jsonLinks != null)
		{
			foreach (Hashtable link_table in jsonLinks)
			{
				var link = new CGraphNodeLink(link_table);
				listOfLinks.Add(link);
			}
		}
	}

	public override void Save(Hashtable hashtable)
	{
		base.Save(hashtable);

		ArrayList jsonNodes = new ArrayList();

		foreach (CGraphNodeBase node in listOfNodes)
		{
			Hashtable nodeTable = new Hashtable();
			node.Save(nodeTable);
			jsonNodes.Add(nodeTable);
		}

		hashtable["nodes"] = jsonNodes;

		ArrayList jsonLinks = new ArrayList();

		foreach (CGraphNodeLink link in listOfLinks)
		{
			Hashtable linkTable = new Hashtable();
			link.Save(linkTable);
			jsonLinks.Add(linkTable);
		}

		hashtable["links"] = jsonLinks;
	}

	public void Save(string fileName)
	{
		Hashtable table = new Hashtable();
		Save(table);

		// Writes to the given path on disk, whereas Load(string) goes through Resources.Load, so
		// it can only read a file kept in a Resources folder and named without its extension.
		System.IO.StreamWriter sw = new System.IO.StreamWriter(fileName);
		sw.Write(JSON.JsonEncode(table));
		sw.Close();
	}

	public void Load(string fileName)
	{
		// Backslashes become forward slashes, the separator Resources.Load paths use.
		fileName = fileName.Replace ("\\","/");
		TextAsset file = Resources.Load(fileName) as TextAsset;

		if (file == null)
		{
			Debug.LogWarning("File doesn't exist: " + fileName);
			return;
		}

		Hashtable obj = JSON.JsonDecode(file.text) as Hashtable;

		if (obj != null)
		{
			Load(obj);
		}
	}

	/// <summary>
	/// Counts every link that ends at the node: with links A→B, C→B and B→D, B has 2 inputs and, by
	/// the method below, 1 output.
	/// </summary>
	public int GetNodeInputsCount(CGraphNodeBase node)
	{
		int count = 0;

		foreach (CGraphNodeLink link in listOfLinks)
		{
			if (link.destination == node.GUID)
			{
				count++;
			}
		}

		return count;
	}

	public int GetNodeOutputsCount(CGraphNodeBase node)
	{
		int count = 0;

		foreach (CGraphNodeLink link in listOfLinks)
		{
			if (link.source == node.GUID)
			{
				count++;
			}
		}

		return count;
	}

	/// <summary>
	/// A missing GUID is logged and returns null rather than throwing.
	/// </summary>
	public CGraphNodeBase GetNodeWithGUID(System.Guid guid)
	{
		if (dictionaryOfNodes.ContainsKey(guid))
		{
			return dictionaryOfNodes[guid];
		}
		else
		{
			Debug.LogError("Can't find node with guid " + guid.ToString());
			return null;
		}
	}

	public void Add(CGraphNodeBase node)
	{
		listOfNodes.Add(node);
		// Because this is indexer assignment, a node whose GUID is already present replaces the
		// earlier dictionary entry, while both stay in the list.
		dictionaryOfNodes[node.GUID] = node;
	}

	public void RemoveLink(CGraphNodeLink link)
	{
		listOfLinks.Remove(link);
	}

	public void LinkNodes(CGraphNodeBase node1, CGraphNodeBase node2)
	{
		listOfLinks.Add(new CGraphNodeLink(node1, node2));
	}

	/// <summary>
	/// Adds one entry per matching link, so two links to the same node add its assigned object
	/// twice.
	/// </summary>
	public List<CObjectBase> GetDestinationsForObject(CObjectBase obj)
	{
		List<CObjectBase> list_of_destinations = new List<CObjectBase>();

		foreach (CGraphNodeLink link in listOfLinks)
		{
			var start_graph_node = GetNodeWithGUID(link.source);

			if (start_graph_node.assignedObject == obj)
			{
				var stop_graph_node = GetNodeWithGUID(link.destination);
				list_of_destinations.Add(stop_graph_node.assignedObject);
			}
		}

		return list_of_destinations;
	}

	public List<CObjectBase> GetSourcesForObject(CObjectBase obj)
	{
		List<CObjectBase> list_of_sources = new List<CObjectBase>();

		foreach (CGraphNodeLink link in listOfLinks)
		{
			var destination_node = GetNodeWithGUID(link.destination);
			
			if (destination_node.assignedObject == obj)
			{
				var source_node = GetNodeWithGUID(link.source);
				list_of_sources.Add(source_node.assignedObject);
			}
		}

		return list_of_sources;
	}
}
