/*
 * Walks from the splash scene to the menu, then New game into main_game with its opening panels
 * and starting values. It also checks that Escape first closes the conference panel, then toggles
 * the pause window, and that Exit quits.
 */
using Host;
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void TheLogosLeadToTheMenuAndNewGameToTheMainInterface()
	{
		Session game = Play.Start("splash");
		// Twelve seconds lets the logos run their course before the menu shows.
		string screen = game.Do("wait 12");
		Assert.Contains("shown: UI Root/Menu/pauseWindow", screen);
		Assert.Contains("Version: 0.9.1", game.Do("wait 1"));

		game.Do("click New game");
		screen = game.Do("wait 2");
		Assert.Equal("main_game", Application.loadedLevelName);
		Assert.Contains("shown: UI Root/startPanel", screen);
		Assert.Contains("shown: UI Root/tutorial/tutorialPanel", screen);

		screen = game.Do("click Start");
		Assert.Contains("UI Root/mainGUI/money: 1 000 000 $", screen);
		Assert.Contains("UI Root/mainGUI/timeline/date: JUL - 2013", screen);
		Assert.Contains("UI Root/mainGUI/prestige: 2", screen);
	}

	[Fact]
	public void EscapeClosesTheTopmostPanelThenTogglesThePauseMenu()
	{
		Session game = Play.NewGame();
		Assert.Contains("hidden: UI Root/conferencePanel", game.Do("key Escape"));
		Assert.Contains("shown: UI Root/pauseWindow", game.Do("key Escape"));
		Assert.Contains("hidden: UI Root/pauseWindow", game.Do("key Escape"));
		// The pause window is opened again to reach Exit.
		game.Do("key Escape");
		game.Do("click Exit");
		Assert.True(game.Quit);
	}
}
