/*
 * Ends turns and checks the money charged, the date moving a month, the turn count and the year
 * change after December. It also checks that negative money turns the money label red, and that a
 * larger debt opens the bankruptcy panel and marks an event active.
 */
using Host;
using UnityEngine;
using Xunit;

public class TurnTests
{
	/// <summary>
	/// Returns the screen from the wait, where the new date is shown. The final Escape clears
	/// whatever is left open.
	/// </summary>
	static string EndTurn(Session game)
	{
		game.Do("click End turn");
		string screen = game.Do("wait 33");
		game.Do("click Close summary");
		game.Do("key Escape");
		return screen;
	}

	[Fact]
	public void ATurnChargesTheMonthMovesTheDateAndCountsTheTurn()
	{
		Session game = Play.NewGame();
		string screen = game.Do("click End turn");
		// The three buildings standing at the start (45 000) and the financial advisor (5 000).
		Assert.Contains("UI Root/mainGUI/money:  950 000 $", screen);
		// Escape during the ending turn must not hide the ending turn panel.
		Assert.DoesNotContain("hidden: UI Root/endingTurnPanel", game.Do("key Escape"));
		screen = game.Do("wait 33");
		Assert.Contains("UI Root/mainGUI/timeline/date: AUG - 2013", screen);
		Assert.Contains("shown: UI Root/summaryPanel", screen);
		Assert.Equal(1, GameState.instance.TurnCount());

		// The glow of the ending turn comes back at its own alpha each turn.
		game.Do("click Close summary");
		game.Do("click End turn");
		// Ending a second turn must show the glow at full alpha again.
		Assert.Equal(1f, Session.Find("endTurnObject/glow").GetComponent<UISprite>().alpha);
	}

	[Fact]
	public void TheYearChangesWhenTheTimelinePassesDecember()
	{
		Session game = Play.NewGame();
		// Five turns take July to December, so the sixth shows January 2014 and month 1.
		for (int i = 0; i < 5; i++) EndTurn(game);
		Assert.Contains("date: JAN - 2014", EndTurn(game));
		Assert.Equal(1, moveTimeline.instance.GetMonth());
	}

	[Fact]
	public void MoneyBelowZeroTurnsRedAndBelowFiftyMillionIsBankrupt()
	{
		Play.NewGame();
		UILabel money = Kit.Get<UILabel>(GameState.instance, "moneyLabel");
		// From the starting 1 000 000, a cost of 1 500 000 leaves -500 000. That is red but not
		// bankrupt. The further 50 000 000 brings it to -50 500 000, past the bankruptcy limit.
		GameState.instance.Cost(1500000, 0);
		GameState.instance.OnNegativeMoney();
		Assert.Equal((Color)new Color32(0xB4, 0x30, 0x30, 255), money.color);
		Assert.False(Kit.Get<GameObject>(NGUIManager.GetInstance(), "bankruptPanel").activeSelf);

		GameState.instance.Cost(50000000, 0);
		GameState.instance.OnNegativeMoney();
		Assert.True(Kit.Get<GameObject>(NGUIManager.GetInstance(), "bankruptPanel").activeSelf);
		Assert.True(NGUIManager.GetInstance().isEventActive());
	}
}
