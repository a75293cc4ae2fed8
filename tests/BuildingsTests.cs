/*
 * Checks the buildings screen and the building states kept in GameState: buying a program and its
 * monthly countdown, how an entry looks when locked or too dear, and construction resumed from
 * saved months. OpenBuildings starts a game with the given seed and opens the Buildings panel from
 * administration; EndTurn repeats the click, wait and close sequence of the other test classes.
 * Status 0 reads as not built, 1 as under construction and 2 as finished.
 */
using Host;
using UnityEngine;
using Xunit;

public class BuildingsTests
{
	static void EndTurn(Session game)
	{
		game.Do("click End turn");
		game.Do("wait 33");
		game.Do("click Close summary");
	}

	static Session OpenBuildings(int seed = 1)
	{
		Session game = Play.NewGame(seed);
		game.Do("click administration building");
		game.Do("click Buildings");
		return game;
	}

	[Fact]
	public void AProgramIsBuiltMonthByMonthThenOpens()
	{
		Session game = OpenBuildings();
		string screen = game.Do("hover buildingsPanel/satellite program");
		Assert.Contains("UI Root/buildingsPanel/info_title: Satellite program", screen);

		screen = game.Do("click satellite program/cost");
		// Buying takes 500 000 from the 1 000 000 the game starts with and disables the cost
		// button.
		Assert.Contains("UI Root/mainGUI/money:  500 000 $", screen);
		Assert.Contains("button UI Root/buildingsPanel/satellite program/cost disabled", screen);
		Assert.Contains("satellite program/months/label_months: 2", screen);
		Assert.Equal(1, GameState.instance.GetBuildingStatus("satellite program"));

		game.Do("click Close buildings");
		Assert.Contains("UI Root/warning: Satellite program is under construction", game.Do("click satellite program"));
		// The warning hides by itself within 4.
		game.Do("wait 4");
		Assert.False(Session.Find("warning", false).activeSelf);

		EndTurn(game);
		Assert.Equal(1, GameState.instance.GetBuildingTimeLeft("satellite program"));
		EndTurn(game);
		Assert.Equal("Remaining: 1 month", Session.Find("satellite program title").GetComponent<UILabel>().text);
		Assert.Equal(0, GameState.instance.getProgramCount());
		// The program opens on the third turn end, and only then counts toward getProgramCount.
		EndTurn(game);
		Assert.Equal(2, GameState.instance.GetBuildingStatus("satellite program"));
		Assert.Equal(1, GameState.instance.getProgramCount());
		Assert.Contains("shown: UI Root/defaultPanel", game.Do("click satellite program"));
	}

	[Fact]
	public void AnEntryIsDimmedWithoutItsDependencyAndRedWhenTooDear()
	{
		Session game = OpenBuildings();
		GameObject tracking = Session.Find("buildingsPanel/tracking station");
		// An entry whose dependency is missing is drawn at alpha 0.4 and can't be bought.
		Assert.Equal(0.4f, tracking.GetComponent<UISprite>().alpha);
		Assert.Contains("is disabled", game.Do("click tracking station/cost"));

		GameObject agency = Session.Find("buildingsPanel/national space agency");
		Assert.Equal(1f, agency.GetComponent<UISprite>().alpha);
		// Too dear: full alpha but a red cost label, a disabled click and money left untouched.
		Assert.Equal((Color)new Color32(180, 48, 48, 255), Session.Find("national space agency/cost/label_cost").GetComponent<UILabel>().color);
		Assert.Contains("is disabled", game.Do("click national space agency/cost"));
		Assert.Equal(1000000, GameState.instance.getMoney());

		game.Do("click mission control/cost");
		game.Do("click Close buildings");
		game.Do("click Buildings");
		Assert.Equal(0.4f, tracking.GetComponent<UISprite>().alpha);
		Assert.False(Session.Find("mission control/cost", false).GetComponent<UIButton>().isEnabled);
		Assert.Equal("3", Session.Find("mission control/months/label_months").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TheLastStageMakesABuildingAndALoadResumesItsMonths()
	{
		Session game = Play.NewGame();
		Assert.Equal(2, GameState.instance.GetBuildingStatus("assembly room"));
		Assert.Equal(0, GameState.instance.GetBuildingStatus("port"));

		GameObject port = Session.Find("buildings/port");
		GameState.instance.setBuildingStatus("port", 1);
		GameState.instance.setBuildingMonthsLeft("port", 1);
		// The coroutine is started by name, and one Engine.Frame runs it before the title and
		// stage children are checked.
		port.GetComponent<build>().StartCoroutine("buildOnLoad");
		Engine.Frame();
		Assert.Equal("Remaining: 2 months", Session.Find("port title").GetComponent<UILabel>().text);
		Assert.True(port.transform.GetChild(1).gameObject.activeSelf);
		Assert.False(port.transform.GetChild(2).gameObject.activeSelf);

		game.Do("click End turn");
		// Only 2 of the usual 33 are waited; by then the title and the months left both read 1.
		game.Do("wait 2");
		Assert.Equal("Remaining: 1 month", Session.Find("port title").GetComponent<UILabel>().text);
		Assert.Equal(1, GameState.instance.GetBuildingTimeLeft("port"));
	}
}
