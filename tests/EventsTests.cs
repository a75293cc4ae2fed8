/*
 * Tests random events by cutting the live event table down to chosen ids, then ending turns or
 * drawing directly until the event panel shows. It checks the panel's text and the money, prestige
 * and engineers the event changes. Only rebuilds the table from a copy that NewGame takes, and a
 * test may edit those event objects first. An answer is confirmed by clicking it twice or by Next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

public class EventsTests
{
	List<RandomEventsManager.RandomEvent> all;

	Session NewGame(int seed, int engineers)
	{
		Session game = Play.NewGame(seed);
		all = new List<RandomEventsManager.RandomEvent>(Language.instance.eventTable);
		WorkersGeneration workers = WorkersGeneration.instance;
		// Moves the first engineers of the unhired pool into the hired list. Removing them from
		// the pool keeps any engineer from being in both lists.
		workers.hiredEngineers.AddRange(workers.engineers.Take(engineers));
		workers.engineers.RemoveRange(0, engineers);
		return game;
	}

	/// <summary>Leaves in the events table only the events of these ids.</summary>
	void Only(params int[] ids)
	{
		// Clears and refills the live table in place, so later draws see only these ids, in the
		// order they had in the full table. The list copy holds the same event objects, so edits
		// made through all show up here.
		Language.instance.eventTable.Clear();
		Language.instance.eventTable.AddRange(all.Where(e => ids.Contains(e.id)));
	}

	static int Money() { return Kit.Get<int>(GameState.instance, "money"); }

	/// <summary>Ends a turn and closes its summary; gives the money just before the events.</summary>
	static string EndTurn(Session game, out int moneyBefore)
	{
		game.Do("click End turn");
		// Money is read after the summary wait but before the summary is closed, because closing
		// it is what draws the turn's events. moneyBefore is therefore the figure the event then
		// changes.
		game.Do("wait 33");
		moneyBefore = Money();
		return game.Do("click Close summary");
	}

	/// <summary>Draws the events of a turn, as the end of a turn does once its summary is closed.</summary>
	static string Draw(Session game)
	{
		RandomEventsManager.instance.GetRandomEvent();
		return game.Do("wait 0.02");
	}

	static string NextEvent(Session game, out int moneyBefore)
	{
		for (int turn = 0; turn < 30; turn++)
		{
			string screen = EndTurn(game, out moneyBefore);
			if (screen.Contains("shown: UI Root/randomEventsPanel")) return screen;
		}
		throw new Exception("no event in 30 turns");
	}

	[Fact]
	public void AnEventWithoutAChoiceAppliesItsEffectsAndOneWithAChoiceTheConfirmedAnswer()
	{
		Session game = NewGame(7, 5);
		Only(4);
		int before;
		string screen = NextEvent(game, out before);
		Assert.Contains("randomEventsPanel/label_title: Health insurance", screen);
		Assert.Contains("randomEventsPanel/label_description: New rules: insuring your staff costs 175 $.", screen);
		Assert.Contains("randomEventsPanel/effects/effect 1: Insurance: 175 $", screen);
		// Event 4 takes no choice: its 175 is already charged on the screen where the panel opens.
		Assert.Contains("mainGUI/money: " + GameState.instance.moneyToString(before - 175), screen);
		Assert.Contains("hidden: UI Root/randomEventsPanel", game.Do("click Next"));

		Only(7);
		screen = NextEvent(game, out before);
		Assert.Contains("randomEventsPanel/answers/answer 2: Keep the usual pace.", screen);
		Assert.Contains("button UI Root/randomEventsPanel/Next disabled", screen);
		Assert.Contains("answers/arrow 1 disabled", game.Do("click answer 1"));
		Assert.Contains("answers/arrow 2 disabled", game.Do("click answer 2"));
		// Answer 2 was the last one clicked, so Next confirms it. Its -1 prestige is applied and
		// the money is left unchanged.
		screen = game.Do("click Next");
		Assert.Contains("answer_chosen/label_answer_chosen: Keep the usual pace.", screen);
		Assert.Contains("effects/prestige icon 1/figure: -1", screen);
		Assert.Equal(-1, Kit.Get<int>(GameState.instance, "eventPresitge"));
		Assert.Equal(before, Money());
		Assert.Contains("hidden: UI Root/randomEventsPanel", game.Do("click Next"));
	}

	[Fact]
	public void EffectSlotsThatAnEventLeavesEmptyHideTheirIconsAndAnEventWithoutAnswersShowsNone()
	{
		Session game = NewGame(6, 0);
		// Event 3's conditions are cleared so that it can be drawn in this game.
		all.Single(e => e.id == 3).conditions = new RandomEventsManager.EventCondidtion[0];
		Only(3);
		NextEvent(game, out _);
		game.Do("click answer 2");
		Assert.Contains("effects/prestige icon 2/figure: +1", game.Do("click answer 2"));
		game.Do("click Next");
		Only(7);
		NextEvent(game, out _);
		game.Do("click answer 2");
		game.Do("click answer 2");
		// Event 7 has one prestige effect, so the second slot that event 3 filled is no longer
		// found.
		Assert.Null(Session.Find("prestige icon 2"));
		game.Do("click Next");

		Only(3);
		NextEvent(game, out _);
		game.Do("click answer 2");
		game.Do("click answer 2");
		game.Do("click Next");
		Only(9);
		NextEvent(game, out _);
		Assert.Null(Session.Find("prestige icon 2"));
		game.Do("click Next");

		// With no answers, event 1 shows no effect icon and a single Next closes the panel.
		all.Single(e => e.id == 1).answers = new RandomEventsManager.EventAnswer[0];
		Only(1);
		Assert.Contains("label_title: Good press", NextEvent(game, out _));
		Assert.Null(Session.Find("prestige icon 1"));
		Assert.Contains("hidden: UI Root/randomEventsPanel", game.Do("click Next"));
	}

	[Fact]
	public void ACostGivenAsAPlainNumberIsCharged()
	{
		Session game = NewGame(9, 0);
		// The first effect of event 7's first answer becomes id 1 with the bare number 50000 as
		// its text.
		all.Single(e => e.id == 7).answers[0].effects[0].effectID = new[] { new RandomEventsManager.EffectID { id = 1, effect = "50000" } };
		Only(7);
		int before;
		NextEvent(game, out before);
		game.Do("click answer 1");
		game.Do("click answer 1");
		Assert.Equal(before - 50000, Money());
	}

	[Fact]
	public void EventsOfEqualWeightAreEachDrawnFirst()
	{
		Session game = NewGame(8, 0);
		Only(1, 9);
		// With equal weights, each of the two titles must show up over 20 draws; two Next clicks
		// close the panel whether or not the event asks for an answer.
		foreach (RandomEventsManager.RandomEvent e in Language.instance.eventTable) e.probability = 1;
		var first = new HashSet<string>();
		for (int turn = 0; turn < 20; turn++)
		{
			Match title = Regex.Match(Draw(game), @"label_title: (.+)");
			if (title.Success) first.Add(title.Groups[1].Value.Trim());
			game.Do("click Next");
			game.Do("click Next");
		}
		Assert.Equal(2, first.Count);
	}

	[Fact]
	public void AnEventWhoseConditionFailsIsNeverDrawnAndOneWithRepeat0OnlyOnce()
	{
		// Event 10, Jury duty, is never drawn in this game. Event 5, Tax audit, is shown once and
		// then removed from the table, leaving only 10.
		Session game = NewGame(2, 0);
		Only(5, 10);
		int shown = 0;
		for (int turn = 0; turn < 12; turn++)
		{
			string screen = Draw(game);
			Assert.DoesNotContain("Jury duty", screen);
			if (!screen.Contains("label_title: Tax audit")) continue;
			shown++;
			game.Do("click answer 2");
			game.Do("click answer 2");
			game.Do("click Next");
		}
		Assert.Equal(1, shown);
		Assert.Equal(new[] { 10 }, Language.instance.eventTable.Select(e => e.id));
	}

	[Fact]
	public void ABlockedEngineerIsBusyForTheEventsTurnsAndComesBack()
	{
		Session game = NewGame(3, 10);
		Only(10);
		NextEvent(game, out _);
		// Emptying the table keeps the following turns free of events, so only the block is being
		// counted down.
		Language.instance.eventTable.Clear();
		game.Do("click Next");
		WorkersGeneration.Engineer engineer = WorkersGeneration.instance.hiredEngineers.Single(e => e.busy);
		// After Next the engineer is busy with banned at 2. It stays busy after the first turn end
		// and is free with banned 0 after the second.
		Assert.Equal(2, engineer.banned);
		EndTurn(game, out _);
		Assert.True(engineer.busy);
		EndTurn(game, out _);
		Assert.False(engineer.busy);
		Assert.Equal(0, engineer.banned);
	}

	[Fact]
	public void BuildTimeAndBlockedMoneyFallWithinTheirRange()
	{
		Session game = NewGame(4, 0);
		Only(8, 9);
		all.Single(e => e.id == 8).conditions = new RandomEventsManager.EventCondidtion[0];
		var months = new List<int>();
		var blocked = new List<int>();
		// The loop stops early once a two-month delay and at least two blocked amounts have been
		// seen, or after 60 draws.
		for (int turn = 0; turn < 60 && !(months.Contains(2) && blocked.Count > 1); turn++)
		{
			string screen = Draw(game);
			foreach (Match m in Regex.Matches(screen, @"effect 1: Building takes (\d+) months longer")) months.Add(int.Parse(m.Groups[1].Value));
			foreach (Match m in Regex.Matches(screen, @"effect 1: (\d+) \$ blocked")) blocked.Add(int.Parse(m.Groups[1].Value));
			game.Do("click Next");
			game.Do("click Next");
		}
		Assert.All(months, n => Assert.InRange(n, 1, 2));
		Assert.Contains(2, months);
		Assert.All(blocked, n => Assert.InRange(n, 100000, 299999));
		Assert.True(blocked.Distinct().Count() > 1);
	}
}
