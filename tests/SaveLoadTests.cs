/*
 * Plays a game through the interface, saves it, quits, starts again and loads the save from the
 * menu. It then checks that money, date, building progress, hired staff, the loan and research
 * come back and keep advancing on the next turn. A second test checks that the month after loading
 * still moves on to the next one. A third test calls the level serializer directly on the main
 * scene to check which state survives a save and reload, and how scene references are found again.
 */
using Host;
using UnityEngine;
using Xunit;

public class SaveLoadTests
{
	/// <summary>
	/// Ends one turn: it waits 33 for the turn to play out and closes the summary. It presses
	/// Escape only when a random events panel is found, so it works whether or not an event came
	/// up.
	/// </summary>
	static void EndTurn(Session game)
	{
		game.Do("click End turn");
		game.Do("wait 33");
		game.Do("click Close summary");
		if (Session.Find("randomEventsPanel") != null) game.Do("key Escape");
	}

	[Fact]
	public void AGameSavedBeforeQuittingLoadsFromTheMenuAndGoesOn()
	{
		Session game = Play.NewGame(5);
		// The first Escape of a new game closes the panel open at the start, as StartTests shows
		// with the conference panel.
		game.Do("key Escape");
		EndTurn(game);
		// Each click acts on the panel the one before it opened, so the order matters. The clicks
		// hire two engineers, take a loan, start the cemetery, and start rocket propulsion
		// research with two engineers raised.
		foreach (string command in new[] { "click administration building", "click Staff management", "click Hire", "click Hire",
			"click Close staff", "click Bank", "click Loan rates", "click Take loan", "click Close bank", "click Buildings",
			"click cemetery/cost", "click Close buildings", "click Close administration", "click research & development",
			"click ROCKET_PROPULSION/0", "click Engineers up", "click Engineers up", "click Start research", "click Close research" })
			game.Do(command);
		game.Do("key Escape");
		Assert.Contains("Game saved.", game.Do("click Save game"));
		// These values are read after saving and before quitting, so they are what the loaded game
		// must match.
		int money = GameState.instance.getMoney(), manHours = GameState.instance.researching[0].manHourLeft;
		game.Do("quit");

		// keepPrefs carries over what the first session stored, so Load game finds the save.
		Session again = Play.Start("loading", keepPrefs: true);
		again.Do("click Load game");
		again.Do("wait 2");
		Assert.True(SaveLoadManager.instance.isGameLoaded());
		Assert.Contains("UI Root/mainGUI/money: " + GameState.instance.moneyToString(money), again.Do("click Start"));
		// A new game starts in July, and one turn was ended before saving, so the loaded month is
		// 8.
		Assert.Equal(8, moveTimeline.instance.GetMonth());
		// The cemetery is in progress with one turn left, so the next turn must move its status to
		// 2.
		Assert.Equal(1, GameState.instance.GetBuildingStatus("cemetery"));
		Assert.Equal(1, GameState.instance.GetBuildingTimeLeft("cemetery"));
		Assert.Equal(2, WorkersGeneration.instance.hiredEngineers.Count);
		Assert.True(GameState.instance.isLoaned());
		// Assert.Same requires one shared list object after loading, not two copies.
		Assert.Same(GameState.instance.researches, Language.instance.researches);

		again.Do("key Escape");
		EndTurn(again);
		Assert.Equal(2, GameState.instance.GetBuildingStatus("cemetery"));
		// The research either finished or has fewer man hours left than when it was saved.
		Assert.True(GameState.instance.researching.Count == 0 || GameState.instance.researching[0].manHourLeft < manHours);
		Assert.Equal(GameState.instance.bankLoan.monthlyPayment, GameState.instance.bankAccountBalance(13));
	}

	[Fact]
	public void AGameSavedInFebruaryGoesOnInMarchAfterItsLoad()
	{
		Session game = Play.NewGame(5);
		game.Do("key Escape");
		// Seven turns from July land in February 2014: Aug, Sep, Oct, Nov, Dec, Jan, Feb.
		for (int i = 0; i < 7; i++) EndTurn(game);
		game.Do("key Escape");
		Assert.Contains("Game saved.", game.Do("click Save game"));
		game.Do("quit");

		Session again = Play.Start("loading", keepPrefs: true);
		again.Do("click Load game");
		again.Do("wait 2");
		Assert.Contains("timeline/date: FEB - 2014", again.Do("click Start"));
		again.Do("key Escape");
		again.Do("click End turn");
		Assert.Contains("timeline/date: MAR - 2014", again.Do("wait 33"));
	}

	[Fact]
	public void TheSerializerKeepsMarkedFieldsListsAndSceneReferences()
	{
		Play.NewGame();
		GameState state = GameState.instance;
		GameObject rocket = Session.Find("rocket", false);
		state.addTurn();
		state.addSpecialEvent(2, rocket);
		state.newsResearches.Add(new GameState.newsResearchC { name = "ION_THRUSTER", cost = 7 });
		// Income is set to 123 before saving and to 5 after the reload. The later check finds 5,
		// so income is not restored from the save, while turns, news researches and special events
		// are.
		Kit.Set(state, "income", 123);
		string saved = LevelSerializer.SerializeLevel();

		// Reloading main_game creates a new GameState, so the instance is fetched again.
		Engine.LoadNow("main_game");
		state = GameState.instance;
		Kit.Set(state, "income", 5);
		LevelSerializer.LoadSavedLevel(saved);
		Assert.Equal(1, state.TurnCount());
		Assert.Equal("ION_THRUSTER", state.newsResearches[0].name);
		Assert.Equal(7, state.newsResearches[0].cost);
		Assert.Equal(5, Kit.Get<int>(state, "income"));
		var events = Kit.Get<System.Collections.Generic.List<GameState.specialEventC>>(state, "specialEvent");
		// The saved event points at the rocket in the reloaded scene, which is a different object
		// from the one captured before the reload.
		Assert.Same(Session.Find("rocket", false), events[0].eventObject);
		Assert.NotSame(rocket, events[0].eventObject);
	}
}
