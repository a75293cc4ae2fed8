/*
 * Tests research through the research panel and GameState. It covers which researches may start,
 * how engineers are assigned and paused, how many turns a research takes, and the news sent when
 * one finishes. HireAndOpenResearch hires engineers through the staff screen and opens the panel.
 * Tests then start researches by clicks or direct calls and end turns until the research is done.
 */
using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ResearchTests
{
	static Session HireAndOpenResearch(int engineers)
	{
		Session game = Play.NewGame();
		game.Do("click administration building");
		game.Do("click Staff management");
		for (int i = 0; i < engineers; i++) game.Do("click Hire");
		game.Do("click Close staff");
		game.Do("click Close administration");
		game.Do("click research & development");
		// The short wait lets the panel build its tree before the tests click into it.
		game.Do("wait 0.1");
		return game;
	}

	[Fact]
	public void AResearchRunsFromItsStartToTheNews()
	{
		Session game = HireAndOpenResearch(3);
		string screen = game.Do("click ROCKETS");
		Assert.Contains("hidden: UI Root/ResearchDevelopmentPanel/scroll/group0/ROCKET_PROPULSION", screen);
		screen = game.Do("click ROCKET_PROPULSION");
		Assert.Contains("ROCKET_PROPULSION/0/label: Solid rocket motor", screen);

		// Research 1 cannot start while research 0 is not done, so Start stays disabled even with
		// an engineer added.
		Assert.Contains("research_state: " + Language.getText("RESEARCH_NOT_POSSIBLE"), game.Do("click ROCKET_PROPULSION/1"));
		game.Do("click Engineers up");
		Assert.Contains("Start research is disabled", game.Do("click Start research"));

		screen = game.Do("click ROCKET_PROPULSION/0");
		Assert.Contains("research_description: A simple motor burning solid fuel.", screen);
		Assert.Contains("research_man_hours: 6", screen);
		game.Do("click Engineers up");
		game.Do("click Engineers up");
		screen = game.Do("click Start research");
		// Starting takes the 100000 cost that the news text later reports.
		Assert.Contains("UI Root/mainGUI/money:  900 000 $", screen);
		Assert.Contains("research_state: Remaining: ", screen);
		Assert.Contains("research_state: " + Language.getText("RESEARCH_PAUSED"), game.Do("click Pause research"));
		game.Do("click Engineers up");
		game.Do("click Engineers up");
		game.Do("click Resume research");
		game.Do("click Close research");

		UISprite icon = Session.Find("topMailIconRead").GetComponent<UISprite>();
		Assert.Equal(0f, icon.alpha);
		int turns = 0;
		// Turns are ended until the finished research appears in the news, and the count must
		// match the months in the news text.
		while (GameState.instance.newsResearches.Count == 0)
		{
			game.Do("click End turn");
			screen = game.Do("wait 33");
			game.Do("click Close summary");
			turns++;
		}
		Assert.Contains("UI Root/mainGUI/news: 1", screen);
		Assert.Contains("UI Root/mainGUI/news_topic: Solid rocket motor", screen);
		Assert.Equal(1f, icon.alpha);
		Assert.Equal(0.1f, GameState.instance.GetResearchPoints());

		screen = game.Do("click topMailIconRead");
		Assert.Contains("The research on Solid rocket motor is finished. 2 engineers worked on it for " + turns + " months. It cost 100000 $.", screen);
		Assert.Contains("UI Root/mainGUI/news: 0", game.Do("click Close news"));
		Assert.Equal(0f, icon.alpha);
		// Once research 0 is done, research 1 may start.
		Assert.True(GameState.instance.getCanResearch(1));
	}

	[Fact]
	public void EngineersWhoGiveNoManHourATurnCannotStartAResearch()
	{
		Session game = HireAndOpenResearch(1);
		WorkersGeneration.instance.hiredEngineers[0].skill = 1;
		// Skill 1 with modifier 0.5 gives no man-hour a turn. Start therefore stays disabled, no
		// money is taken and nothing is researching.
		WorkersGeneration.instance.hiredEngineers[0].modifier = 0.5f;
		int money = GameState.instance.getMoney();
		game.Do("click ROCKET_PROPULSION/0");
		game.Do("click Engineers up");
		Assert.Contains("Start research is disabled", game.Do("click Start research"));
		Assert.Equal(money, GameState.instance.getMoney());
		Assert.Empty(GameState.instance.researching);
	}

	[Fact]
	public void TheRemainingMonthsCountTheLastShorterTurn()
	{
		Session game = HireAndOpenResearch(2);
		GameState.instance.researches[0].researchDone = true;
		foreach (WorkersGeneration.Engineer e in WorkersGeneration.instance.hiredEngineers) e.skill = 3;
		game.Do("click ROCKET_PROPULSION/1");
		game.Do("click Engineers up");
		game.Do("click Engineers up");
		// 10 man-hours at 3 a turn: 4 turns, the last one shorter.
		Assert.Contains("research_state: Remaining: 4 months", game.Do("click Start research"));
		game.Do("click Close research");
		int turns = 0;
		while (!GameState.instance.researches[1].researchDone)
		{
			game.Do("click End turn");
			game.Do("wait 33");
			game.Do("click Close summary");
			turns++;
		}
		Assert.Equal(4, turns);
	}

	[Fact]
	public void TheTreeGivesAChainWithinADepartmentItsColumns()
	{
		HireAndOpenResearch(0);
		var tree = Kit.Get<List<NGUIRDManager.researchArrayC>>(NGUIRDManager.instance, "researchArray").ToDictionary(r => r.id);
		// 0 -> 1 -> 2 in rocket propulsion; 2 also needs 11 (materials), which does not move it.
		Assert.Equal(new[] { 0, 1, 2 }, new[] { 0, 1, 2 }.Select(i => tree[i].column));
		Assert.All(new[] { 0, 1, 2 }, i => Assert.Equal(0, tree[i].row));
		// 4 needs only 1 (another department): a root; 5 needs 4 and 2: after 4.
		Assert.Equal(0, tree[4].column);
		Assert.Equal(1, tree[5].column);
		// Research 1 sits in column 1, row 0, at local x 282.
		Assert.Equal(new Vector3(282, 0, 0), Session.Find("ROCKET_PROPULSION/1").transform.localPosition);
	}

	[Fact]
	public void AResearchCanStartOnlyWhenNotDoneItsInputsDoneAndItsCostPaid()
	{
		Play.NewGame();
		GameState state = GameState.instance;
		Assert.True(state.getCanResearch(0));
		Assert.False(state.getCanResearch(1));
		state.researches[0].researchDone = true;
		Assert.False(state.getCanResearch(0));
		Assert.True(state.getCanResearch(1));
		// Brings the money down to 199999, which the test expects to be too little for research 1.
		state.Cost(state.getMoney() - 199999, 0);
		Assert.False(state.getCanResearch(1));
	}

	[Fact]
	public void APausedResearchMakesNoProgressAndFreesItsEngineers()
	{
		Play.NewGame();
		GameState state = GameState.instance;
		WorkersGeneration workers = WorkersGeneration.instance;
		workers.hiredEngineers.AddRange(workers.engineers.Take(2));
		state.startResearch(0, 2);
		Assert.Equal(0, state.getAvailableWorkers());
		state.pauseResearch(0);
		// The paused research keeps all 6 of its man-hours through a turn end, and its two
		// engineers count as available again.
		state.CalculateResearchOnEndTurn();
		Assert.Equal(6, state.researching[0].manHourLeft);
		Assert.Equal(2, state.getAvailableWorkers());
		Assert.True(state.isPaused(0));
	}
}
