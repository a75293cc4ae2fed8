using System;
using System.IO;
using System.Text;
using UnityEngine;

// Builds a graph with a product node linked to a program node, saves it as
// Assets/Resources/example_graph.json beside the binaries, loads it back by its Resources name
// and prints both.
public static class GraphExample
{
	public static void Main()
	{
		CProduct product = new CProduct(new CProductBase());
		CProgramBase programDefinition = new CProgramBase();
		programDefinition.name = "Lunar program";
		CProgram program = new CProgram(programDefinition);

		CGraph graph = new CGraph();
		CGraphNodeBase productNode = new CGraphNodeBase(graph);
		productNode.position = new Vector2(10, 20.5f);
		productNode.assignedObject = product;
		CGraphNodeBase programNode = new CGraphNodeBase(graph);
		programNode.position = new Vector2(-30, 40);
		programNode.assignedObject = program;
		graph.Add(productNode);
		graph.Add(programNode);
		graph.LinkNodes(productNode, programNode);

		string built = Describe(graph, product);
		Console.WriteLine("Built:");
		Console.Write(built);

		string folder = Path.Combine(Application.dataPath, "Resources");
		Directory.CreateDirectory(folder);
		graph.Save(Path.Combine(folder, "example_graph.json"));

		CGraph loaded = new CGraph();
		loaded.Load("example_graph");
		string read = Describe(loaded, product);
		Console.WriteLine("Loaded from Resources \"example_graph\":");
		Console.Write(read);
		Console.WriteLine("Loaded matches built: " + (read == built));
	}

	static string Describe(CGraph graph, CProduct product)
	{
		StringBuilder sb = new StringBuilder();
		foreach (CGraphNodeBase node in graph.listOfNodes)
		{
			sb.AppendLine("  node " + node.GUID + " (" + node.GetType() + ") at (" + node.position.x + ", " + node.position.y + "), assigned " + Name(node.assignedObject));
		}
		foreach (CGraphNodeLink link in graph.listOfLinks)
		{
			sb.AppendLine("  link " + link.source + " -> " + link.destination + ", enabled " + link.enabled);
		}
		foreach (CObjectBase destination in graph.GetDestinationsForObject(product))
		{
			sb.AppendLine("  destination of the product: " + Name(destination));
		}
		return sb.ToString();
	}

	static string Name(CObjectBase obj)
	{
		if (obj == null) return "nothing";
		CProgram program = obj as CProgram;
		return obj.GetType() + " " + obj.GUID + (program != null ? " \"" + program.programDefinition.name + "\"" : "");
	}
}
