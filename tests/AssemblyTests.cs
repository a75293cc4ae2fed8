/*
 * Drives the assembly room through a host Session, sending text commands and checking the returned
 * screen text and the GameState singleton. Setup readies a new game and opens the assembly room,
 * and EndTurn ends a turn, waits 33 and closes the summary. The tests follow one satellite from
 * one part per department and ten engineers, through Mount and Buy, to the launch event a few
 * turns later, which ends on Space or on its own.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

public class AssemblyTests
{
	static int Money() { return GameState.instance.getMoney(); }

	/// <summary>A new game with the satellite's researches done but 3 (ion thruster), the facility as given and engineers hired.</summary>
	static Session Setup(bool facility, int engineers)
	{
		Session game = Play.NewGame();
		// Research 3 stays undone here, so each test decides whether the ion thruster can be used.
		foreach (int r in new[] { 6, 7, 8, 9, 10 }) GameState.instance.researches[r].researchDone = true;
		if (facility) GameState.instance.setBuildingStatus("sea launch facility", 2);
		game.Do("click administration building");
		game.Do("click Staff management");
		for (int i = 0; i < engineers; i++) game.Do("click Hire");
		game.Do("click Close staff");
		game.Do("click Close administration");
		game.Do("click assembly room");
		return game;
	}

	static void EndTurn(Session game)
	{
		game.Do("click End turn");
		game.Do("wait 33");
		game.Do("click Close summary");
	}

	[Fact]
	public void ASatelliteIsMountedBoughtAndLaunched()
	{
		Session game = Setup(true, 10);
		GameState.instance.researches[3].researchDone = true;
		string screen = game.Do("click COMMUNICATION_SATELLITE");
		Assert.Contains("sidePanel/title: Communication satellite", screen);
		foreach (string department in new[] { "SATELLITES", "COMMUNICATION_SYSTEMS", "POWER_SUPPLY_SYSTEMS", "ELECTRIC_PROPULSION" })
			Assert.Contains("sidePanel/grid/" + department + "/title: ", screen);
		foreach (string part in new[] { "SATELLITES/6", "COMMUNICATION_SYSTEMS/8", "POWER_SUPPLY_SYSTEMS/9", "ELECTRIC_PROPULSION/3" })
			game.Do("click " + part + "/button_use");
		for (int i = 0; i < 10; i++) game.Do("click Add engineer");
		Assert.Contains("shown: UI Root/marketPanel", game.Do("click Mount"));
		Assert.Equal(0, GameState.instance.getAvailableWorkers());

		int money = Money();
		Assert.Contains("button UI Root/marketPanel/Buy disabled", game.Do("click Buy"));
		Assert.Equal(money - 3000000, Money());
		game.Do("click Close market");
		game.Do("click Close assembly parts");
		game.Do("click Close assembly room");

		GameObject rocket = Session.Find("rocket", false);
		int turns = 0;
		// The rocket stays inactive until its launch turn, which Buy sets 3 to 6 turns ahead (see
		// the endTime check below), so turns are ended until it shows.
		while (!rocket.activeSelf) { EndTurn(game); turns++; }
		Assert.InRange(turns, 3, 6);
		Assert.True(NGUIManager.GetInstance().isEventActive());
		Assert.True(Session.Find("eventCollider").activeSelf);
		// Liftoff comes between 19.9 and 20.1 after the turn ends, as a later test pins down, so
		// 21 is past it.
		game.Do("wait 21");
		Assert.True(rocket.GetComponent<RocketLaunch>().rocketLaunched);
		money = Money();
		// Space cuts the launch view short but still pays the 20 000 000 and closes the event and
		// its collider.
		game.Do("key Space");
		Assert.Equal(money + 20000000, Money());
		Assert.False(NGUIManager.GetInstance().isEventActive());
		Assert.False(Session.Find("eventCollider", false).activeSelf);
	}

	[Fact]
	public void MountNeedsAPartInEachDepartmentAndTenFreeEngineers()
	{
		Session game = Setup(true, 10);
		game.Do("click COMMUNICATION_SATELLITE");
		Assert.Contains("is disabled", game.Do("click ELECTRIC_PROPULSION/3/button_use"));
		game.Do("click SATELLITES/6/button_use");
		// One part per department: with part 6 in use, 7 is disabled until Clear on the department
		// title frees the slot.
		Assert.Contains("is disabled", game.Do("click SATELLITES/7/button_use"));
		Assert.Contains("grid/SATELLITES/title/part/label: Communication satellite bus", game.Do("click SATELLITES/title/part/label/Clear") + game.Do("click SATELLITES/7/button_use"));
		Assert.True(Session.Find("SATELLITES/6").activeSelf);
		game.Do("click COMMUNICATION_SYSTEMS/8/button_use");
		Assert.Contains("sidePanel/reliability: 60", game.Do("click POWER_SUPPLY_SYSTEMS/9/button_use"));
		// Twelve clicks with ten hired still assign only 10.
		for (int i = 0; i < 12; i++) game.Do("click Add engineer");
		Assert.Contains("sidePanel/engineers: 10", game.Do("show engineers"));
		Assert.Null(Session.Find("Mount"));

		GameState.instance.researches[3].researchDone = true;
		game.Do("click Close assembly parts");
		Assert.Contains("sidePanel/engineers: 0", game.Do("click COMMUNICATION_SATELLITE"));
		Assert.Null(Session.Find("Mount"));
		foreach (string part in new[] { "SATELLITES/7", "COMMUNICATION_SYSTEMS/8", "POWER_SUPPLY_SYSTEMS/9" })
			game.Do("click " + part + "/button_use");
		for (int i = 0; i < 10; i++) game.Do("click Add engineer");
		Assert.Null(Session.Find("Mount"));
		// The fourth part lifts reliability from 60 to 80 and, with ten engineers, brings up
		// Mount; taking one engineer away removes it.
		Assert.Contains("sidePanel/reliability: 80", game.Do("click ELECTRIC_PROPULSION/3/button_use"));
		Assert.NotNull(Session.Find("Mount"));
		game.Do("click Take engineer");
		Assert.Null(Session.Find("Mount"));
	}

	[Fact]
	public void BuyNeedsTheFacilityAndASatelliteAndSetsTheLaunch()
	{
		Session game = Setup(false, 0);
		game.Do("click Assembly parts");
		Assert.Contains("button UI Root/marketPanel/Buy disabled", game.Do("click Market"));
		game.Do("click Close market");
		// Setting m_satellite to true lets the market act as if a satellite were mounted, so only
		// the facility is missing.
		Kit.Set(Session.Find("assemblyPartsPanel").GetComponent<NGUIAssemblyManager>(), "m_satellite", true);
		string screen = game.Do("click Market");
		Assert.Contains("label_market: Build the sea launch facility to launch a satellite.", screen);
		UIButton buy = Session.Find("Buy").GetComponent<UIButton>();
		Assert.False(buy.isEnabled);
		game.Do("click Close market");
		GameState.instance.setBuildingStatus("sea launch facility", 2);
		game.Do("click Market");
		Assert.True(buy.isEnabled);
		game.Do("click Buy");
		// Buy queues a special event for the hidden rocket, due 3 to 6 turns ahead.
		var events = Kit.Get<List<GameState.specialEventC>>(GameState.instance, "specialEvent");
		Assert.InRange(events[0].endTime, 3, 6);
		Assert.Same(Session.Find("rocket", false), events[0].eventObject);
	}

	[Fact]
	public void WithoutSpaceTheBoostersPartAndTheViewEndsOnItsOwn()
	{
		Session game = Play.NewGame();
		GameObject rocket = Session.Find("rocket", false);
		// The first argument counts turns: with 1 the launch starts at the next EndTurn.
		GameState.instance.addSpecialEvent(1, rocket);
		EndTurn(game);
		RocketLaunch launch = rocket.GetComponent<RocketLaunch>();
		game.Do("wait 19.9");
		Assert.False(launch.rocketLaunched);
		game.Do("wait 0.2");
		Assert.True(launch.rocketLaunched && launch.engineFirstPhase.activeSelf);
		game.Do("wait 25");
		// After 19.9 + 0.2 + 25 = 45.1 in all, the camera sits near rocket + (80, -70, 80), within
		// the 1 unit that Vec allows.
		Assert.Equal(launch.transform.position + new Vector3(80, -70, 80), cameraMovement.instance.transform.position, new Vec());
		Assert.True(launch.engineBooster1.activeSelf);
		game.Do("wait 5");
		Assert.False(launch.engineBooster1.activeSelf);
		Assert.True(launch.steam1.activeSelf);
		int money = Money();
		// At 61.1 in all, the launch has ended by itself and paid 20 000 000.
		game.Do("wait 11");
		Assert.Equal(money + 20000000, Money());
		Assert.False(NGUIManager.GetInstance().isEventActive());
	}

	[Fact]
	public void ALaunchEndedEarlyLeavesNothingPendingForTheNextThatEndsOnItsOwn()
	{
		Session game = Play.NewGame();
		Language.instance.eventTable.Clear();
		GameObject rocket = Session.Find("rocket", false);
		GameState.instance.addSpecialEvent(1, rocket);
		GameState.instance.addSpecialEvent(2, rocket);
		EndTurn(game);
		game.Do("wait 21");
		game.Do("key Space");
		Assert.False(NGUIManager.GetInstance().isEventActive());

		EndTurn(game);
		Assert.True(NGUIManager.GetInstance().isEventActive());
		RocketLaunch launch = rocket.GetComponent<RocketLaunch>();
		game.Do("wait 20.1");
		// The second launch runs its full course: engine on at 20.1, event still active at 59.1,
		// and ended with the reward by 61.1.
		Assert.True(launch.rocketLaunched && launch.renderer.enabled && launch.engine1.activeSelf);
		game.Do("wait 39");
		Assert.True(NGUIManager.GetInstance().isEventActive());
		int money = Money();
		game.Do("wait 2");
		Assert.Equal(money + 20000000, Money());
		Assert.False(NGUIManager.GetInstance().isEventActive());
	}

	class Vec : IEqualityComparer<Vector3>
	{
		/// <summary>
		/// Positions count as equal within 1 unit; the hash is fixed, so it never separates vectors
		/// that Equals would match.
		/// </summary>
		public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 1f; }
		public int GetHashCode(Vector3 v) { return 0; }
	}
}
