/*
 * Tests the samples scene. Its probability tool draws events each turn from the events.txt table
 * and writes the table back on quit. Two components remove a marker or add a sphere child by
 * chance. The events file is restored in finally because quitting rewrites it.
 */
using System.IO;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class SamplesTests
{
	static readonly string events = Path.Combine(Application.dataPath, "Resources", "events.txt");

	static propabilityTest Tool() { return Session.Find("propabilityTest").GetComponent<propabilityTest>(); }

	[Fact]
	public void EndTurnListsTheDrawnEventsClearsThemAndQuitWritesTheTableBack()
	{
		string shipped = File.ReadAllText(events);
		try
		{
			Session game = Play.Start("samples");
			Assert.Contains("Hello (color RGBA(255, 0, 0, 255))", game.Screen() + game.Do("seed 5"));
			string screen = game.Do("gui End turn");
			// The summary must list exactly the events whose wylosowane flag was set, one per
			// line.
			string[] drawn = Tool().eventTable.Where(e => e.wylosowane).Select(e => e.nazwa).ToArray();
			Assert.NotEmpty(drawn);
			Assert.Contains("window \"turn summary\":\n  " + string.Join("\n  ", drawn) + "\n", screen.Replace("\r", ""));
			Assert.DoesNotContain("turn summary", game.Do("gui End turn"));
			Assert.DoesNotContain(Tool().eventTable, e => e.wylosowane);
			Assert.Contains("saved to file events.txt", game.Do("quit"));
			string[] lines = File.ReadAllLines(events);
			// The shipped table has 20 events, written back with two decimals.
			Assert.Equal(20, lines.Length);
			Assert.Equal("good_press 20.00", lines[0]);
			Assert.Equal("tv_interview 30.00", lines[19]);
		}
		finally { File.WriteAllText(events, shipped); }
	}

	[Fact]
	public void AnEventIsDrawnByItsChanceAndResetWritesTwentyForEach()
	{
		string shipped = File.ReadAllText(events);
		try
		{
			File.WriteAllLines(events, new[] { "sure 100", "never 0", "odd 3.5" });
			Session game = Play.Start("samples");
			Assert.Equal(3.5f, Tool().eventTable[2].wartosc);
			// sure, at 100, is drawn; never, at 0, is not.
			Assert.Contains("window \"turn summary\":\n  sure\n  \n", game.Do("gui End turn").Replace("\r", ""));
			Tool().resetPropability = true;
			Assert.DoesNotContain("saved to file", game.Do("quit"));
			// With resetPropability set, quit writes 20 for every event and reports no save.
			Assert.Equal(new[] { "sure 20", "never 20", "odd 20" }, File.ReadAllLines(events));
		}
		finally { File.WriteAllText(events, shipped); }
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(2, false)]
	public void TheMarkerComponentGoesAndASphereChildComesFourTimesInTen(int seed, bool child)
	{
		UnityEngine.Random.seed = seed;
		Play.Start("samples");
		GameObject deleting = Session.Find("DeleteComponent");
		Assert.Null(deleting.GetComponent<DeletedComponent>());
		Assert.NotNull(deleting.GetComponent<DeleteComponent>());
		Transform parent = Session.Find("CreateChildSphere").transform;
		// Seed 1 gives the sphere child and seed 2 gives none; the child sits 3 units from its
		// parent.
		Assert.Equal(child ? 1 : 0, parent.childCount);
		if (child)
		{
			Assert.Equal("Sphere(Clone)", parent.GetChild(0).name);
			Assert.Equal(3f, Vector3.Distance(parent.position, parent.GetChild(0).position), 3);
		}
	}
}
