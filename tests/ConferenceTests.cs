/*
 * Drives the conference panel by clicks and waits and checks the screen text it reports. It covers
 * choosing topics, answering, the per-row prestige, the questions total, the time bonus and the
 * grand total, and the prestige carried back into the game. The first conference has fixed topics
 * and five questions; a later one draws its topics and asks four.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class ConferenceTests
{
	const string Window = "UI Root/conferencePanel/window/";

	/// <summary>Answers one question after waiting; the screens of the answer and of what follows.</summary>
	static string Answer(Session game, int answer, int wait = 0)
	{
		game.Do("click Click to answer");
		// Waiting before choosing uses up answer time, and that is what lowers the time bonus in
		// the tests below.
		if (wait > 0) game.Do("wait " + wait);
		// Answer n selects the choice and Arrow n goes on; both screens are joined so that a check
		// can find text from either.
		return game.Do("click Answer " + answer) + game.Do("click Arrow " + answer);
	}

	static Session AfterTopics(params int[] topics)
	{
		Session game = Play.NewGame();
		foreach (int t in topics) game.Do("click Topic " + t);
		game.Do("click Conference next");
		return game;
	}

	[Fact]
	public void AFirstConferenceAsksTheFiveFixedTopicsAndAddsItsPrestige()
	{
		Session game = Play.Start("main_game");
		game.Do("seed 1");
		game.Do("wait 1");
		string screen = game.Do("click Start");
		Assert.Contains(Window + "topics/fixed topic 1/topic: Reusable rockets", screen);
		Assert.Contains(Window + "topics/Topic 3/topic: Budget", screen);
		Assert.Contains("button " + Window + "topics/Topic 4 disabled", screen);
		game.Do("click Close tutorial");
		game.Do("click Topic 1");
		Assert.Contains("Conference next is disabled", game.Do("click Topic 2") + game.Do("click Conference next"));
		Assert.Contains("Conference next enabled", game.Do("click Topic 3"));
		Assert.Contains(Window + "questions/row 5/topic: Budget", game.Do("click Conference next"));

		Assert.Contains("row 1/prestige: +2", Answer(game, 1));
		Assert.Contains("row 2/prestige: +2", Answer(game, 2, 3));
		Assert.Contains("row 3/prestige: +3", Answer(game, 1));
		Assert.Contains("row 4/prestige: -2", Answer(game, 4));
		// The rows add up to 2 + 2 + 3 - 2 + 1 = 6. With waits of 3 and 2 before answering, the
		// time bonus is +4, which gives +10.
		screen = Answer(game, 1, 2);
		Assert.Contains("row 5/prestige: +1", screen);
		Assert.Contains(Window + "results/questions total: +6", screen);
		Assert.Contains(Window + "results/time bonus: +4", screen);
		Assert.Contains(Window + "results/total: +10", screen);
		// The game's prestige reads 12 once the 10 from this conference are added.
		Assert.Contains("UI Root/mainGUI/prestige: 12", game.Do("click Conference next"));
		Assert.Equal(10, Kit.Get<int>(GameState.instance, "conferencePrestige"));
	}

	[Fact]
	public void ALaterConferenceDrawsElevenTopicsAndAsksFour()
	{
		Session game = AfterTopics(1, 2, 3);
		for (int i = 0; i < 5; i++) Answer(game, 1);
		game.Do("click Conference next");
		string screen = game.Do("click Conference");
		var drawn = NGUIConferenceManager.instance.drawnQuestions;
		Assert.Equal(11, drawn.Distinct().Count(i => i >= 0 && i < 12));
		Assert.Contains("Topic 6/topic: " + Language.instance.conferenceTopics[drawn[7]].topic, screen);
		Assert.Contains("choose: Choose 2 other topics", screen);
		game.Do("click Topic 1");
		Assert.Contains("Conference next enabled", game.Do("click Topic 6"));
		game.Do("click Conference next");
		// Only four question rows are used, so row 5 stays inactive and the results show after the
		// fourth answer.
		Assert.False(Session.Find(Window + "questions/row 5", false).activeSelf);
		for (int i = 0; i < 3; i++) Assert.DoesNotContain("shown: " + Window + "results", Answer(game, 1));
		Assert.Contains("shown: " + Window + "results", Answer(game, 1));
	}

	[Fact]
	public void RowsShowTheirSignAndTheTotalsAddUp()
	{
		Session game = AfterTopics(1, 2, 3);
		Assert.Contains("row 1/prestige: 0", Answer(game, 3));
		Assert.Contains("row 2/prestige: -1", Answer(game, 4));
		Answer(game, 4);
		Answer(game, 4);
		string screen = Answer(game, 4);
		// The rows are 0 and -1, then three more answer-4 rows that sum to -5, for -6 in all. With
		// no waiting, the +4 time bonus makes the total -2.
		Assert.Contains("questions total: -6", screen);
		Assert.Contains("total: -2", screen);
	}

	[Theory]
	[InlineData(3, "+2")]
	[InlineData(4, "+1")]
	[InlineData(5, "0")]
	public void TheTimeBonusFollowsTheTimeLeft(int slowAnswers, string bonus)
	{
		Session game = AfterTopics(1, 2, 3);
		string screen = "";
		// Each slow answer waits 7: three slow answers give +2, four give +1 and five give 0.
		for (int i = 0; i < 5; i++) screen = Answer(game, 1, i < slowAnswers ? 7 : 0);
		Assert.Contains("time bonus: " + bonus, screen);
	}
}
