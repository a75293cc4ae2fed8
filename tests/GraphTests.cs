/*
 * Tests saving and loading of graphs, nodes, links and products. A graph written to a JSON file or
 * a Hashtable and loaded into a new CGraph must give new node objects with the same GUIDs,
 * positions and links. Assigned objects are found again by GUID through DataBase. It also covers
 * the defaults used when a saved value is missing or unreadable.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

public class GraphTests
{
	[Fact]
	public void RoundTripThroughResourcesKeepsNodesPositionsAssignedObjectsAndLinks()
	{
		CProduct product = new CProduct(new CProductBase());
		CProgram program = new CProgram(new CProgramBase());
		CGraph graph = new CGraph();
		CGraphNodeBase a = new CGraphNodeBase(graph);
		a.position = new Vector2(1.5f, -2.25f);
		a.assignedObject = product;
		CGraphNodeBase b = new CGraphNodeBase(graph);
		b.position = new Vector2(-7, 300);
		b.assignedObject = program;
		graph.Add(a);
		graph.Add(b);
		graph.LinkNodes(a, b);
		// Links go both ways, but the second one, from b to a, is disabled, so only program counts
		// as a destination of product below.
		graph.LinkNodes(b, a);
		graph.listOfLinks[1].enabled = false;

		string name = "graph_test_" + Guid.NewGuid().ToString("N");
		// Save takes a full path while Load takes a Resources name without extension. The file is
		// therefore written under Resources with a unique name, and it is deleted even if loading
		// throws.
		string file = Path.Combine(Application.dataPath, "Resources", name + ".json");
		CGraph loaded = new CGraph();
		try
		{
			graph.Save(file);
			loaded.Load(name);
		}
		finally
		{
			File.Delete(file);
		}

		Assert.Equal(2, loaded.listOfNodes.Count);
		for (int i = 0; i < 2; i++)
		{
			CGraphNodeBase was = graph.listOfNodes[i], now = loaded.listOfNodes[i];
			Assert.NotSame(was, now);
			Assert.Equal(was.GUID, now.GUID);
			Assert.Equal(was.position.x, now.position.x);
			Assert.Equal(was.position.y, now.position.y);
			// The same product and program instances come back, not copies.
			Assert.Same(was.assignedObject, now.assignedObject);
			Assert.Same(now, loaded.GetNodeWithGUID(now.GUID));
		}
		Assert.Equal(2, loaded.listOfLinks.Count);
		Assert.Equal(new[] { a.GUID, b.GUID, b.GUID, a.GUID }, new[] { loaded.listOfLinks[0].source, loaded.listOfLinks[0].destination, loaded.listOfLinks[1].source, loaded.listOfLinks[1].destination });
		Assert.True(loaded.listOfLinks[0].enabled);
		Assert.False(loaded.listOfLinks[1].enabled);
		Assert.Equal(new CObjectBase[] { program }, loaded.GetDestinationsForObject(product));
	}

	[Fact]
	public void DataBaseFindsAnObjectOnceMadeAndTheLoadedOneAfterALoad()
	{
		CProductBase definition = new CProductBase();
		definition.name = "Probe";
		CProduct product = new CProduct(definition);
		Assert.Same(product, DataBase.Instance().GetObjectWithGUID(product.GUID));

		Hashtable table = new Hashtable();
		product.Save(table);
		// The JSON round trip gives the table the value types that a file would produce.
		table = JSON.JsonDecode(JSON.JsonEncode(table)) as Hashtable;
		CProduct loaded = new CProduct(null);
		loaded.Load(table);

		Assert.Equal(product.GUID, loaded.GUID);
		// After the load, the GUID lookup gives the loaded product in place of the first one.
		Assert.Same(loaded, DataBase.Instance().GetObjectWithGUID(product.GUID));
		Assert.Null(DataBase.Instance().GetObjectWithGUID(Guid.NewGuid()));
	}

	[Fact]
	public void LinkSavedWithoutEnabledLoadsEnabled()
	{
		string source = Guid.NewGuid().ToString(), destination = Guid.NewGuid().ToString();
		Hashtable without = JSON.JsonDecode("{\"source\":\"" + source + "\",\"destination\":\"" + destination + "\"}") as Hashtable;
		// Here enabled is stored as the text False.
		Hashtable disabled = JSON.JsonDecode("{\"source\":\"" + source + "\",\"destination\":\"" + destination + "\",\"enabled\":\"False\"}") as Hashtable;

		CGraphNodeLink link = new CGraphNodeLink(without);

		Assert.True(link.enabled);
		Assert.Equal(new Guid(destination), link.destination);
		Assert.False(new CGraphNodeLink(disabled).enabled);
	}

	[Fact]
	public void UnknownNodeClassStopsTheLoad()
	{
		CGraph graph = new CGraph();
		CGraphNodeBase a = new CGraphNodeBase(graph), b = new CGraphNodeBase(graph);
		graph.Add(a);
		graph.Add(b);
		graph.LinkNodes(a, b);
		Hashtable table = new Hashtable();
		// Saves the graph; the next line then gives the second node a class name that no type has.
		graph.Save(table);
		((Hashtable)((ArrayList)table["nodes"])[1])["class"] = "NoSuchNodeClass";

		CGraph loaded = new CGraph();
		loaded.Load(table);

		// Loading stops at that node: the first node stays and no link is read.
		Assert.Single(loaded.listOfNodes);
		Assert.Equal(a.GUID, loaded.listOfNodes[0].GUID);
		Assert.Empty(loaded.listOfLinks);
	}

	enum Size { Small, Large }

	[Fact]
	public void HashtableExtensionFallsBackToTheDefaultOnAMissingOrUnparsableValue()
	{
		Hashtable t = new Hashtable();
		t["text"] = "abc";
		// A double stored directly, not through SetFloat, is read neither by GetFloat nor by
		// GetEnum, and both give the default.
		t["number"] = 3.0;
		t.SetFloat("float", 2.5f);
		t.SetInt("int", 7);
		t.SetBool("bool", true);
		t.SetEnum("enum", Size.Large);

		Assert.Equal(2.5f, t.GetFloat("float", -1f));
		Assert.Equal(-1f, t.GetFloat("missing", -1f));
		Assert.Equal(-1f, t.GetFloat("text", -1f));
		Assert.Equal(-1f, t.GetFloat("number", -1f));

		Assert.Equal(7, t.GetInt("int", -1));
		Assert.Equal(-1, t.GetInt("missing", -1));
		Assert.Equal(-1, t.GetInt("text", -1));

		Assert.True(t.GetBool("bool", false));
		Assert.False(t.GetBool("missing", false));
		Assert.False(t.GetBool("text", false));

		Assert.Equal(Size.Large, t.GetEnum("enum", Size.Small));
		Assert.Equal(Size.Small, t.GetEnum("missing", Size.Small));
		Assert.Equal(Size.Small, t.GetEnum("number", Size.Small));

		Assert.Equal("abc", t.GetString("text", "default"));
		Assert.Equal("default", t.GetString("missing", "default"));
	}
}
