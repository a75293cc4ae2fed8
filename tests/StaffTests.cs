/*
 * Checks staff handling through the administration panels. Hiring moves candidates into the hired
 * lists and raises the workers count, and firing returns them. A turn charges building costs,
 * salaries and the advisor. The candidate generation tests check that values stay within their
 * ranges. The last test checks how payday moves an engineer's pay band with the turns since hire.
 */
using System.Linq;
using Host;
using UnityEngine;
using Xunit;

public class StaffTests
{
	static int Money() { return GameState.instance.getMoney(); }

	[Fact]
	public void HiringAndFiringMoveTheStaffAndTheTurnPaysTheirSalariesAndTheAdvisor()
	{
		Session game = Play.NewGame();
		WorkersGeneration workers = WorkersGeneration.instance;
		game.Do("click administration building");
		string screen = game.Do("click Staff management");
		WorkersGeneration.Engineer first = workers.engineers[0];
		Assert.Contains("UI Root/staffManagementPanel/name: " + first.name, screen);
		Assert.Contains("UI Root/staffManagementPanel/salary: " + GameState.instance.moneyToString(first.salary), screen);
		// Next candidate moves past the first engineer shown, so the two Hire clicks take later
		// candidates.
		game.Do("click Next candidate");
		game.Do("click Hire");
		game.Do("click Hire");
		game.Do("click Project managers");
		// Three workers: two engineers and one project manager.
		Assert.Contains("UI Root/mainGUI/workers: 3", game.Do("click Hire"));
		Assert.Equal(2, workers.hiredEngineers.Count);
		Assert.Single(workers.hiredProjectManagers);
		// The candidate lists start at 100 and 20 and lose one entry for each person hired.
		Assert.Equal(98, workers.engineers.Count);
		Assert.Equal(19, workers.projectManagers.Count);

		game.Do("click Workers list");
		WorkersGeneration.Engineer fired = workers.hiredEngineers[0];
		Assert.Contains("UI Root/mainGUI/workers: 2", game.Do("click Fire"));
		// A fired engineer goes back into the candidate list.
		Assert.Contains(fired, workers.engineers);
		game.Do("click Close workers list");
		game.Do("click Close staff");

		// Salaries are summed after the firing, so they cover one engineer and one project
		// manager.
		int salaries = workers.hiredEngineers.Sum(e => e.salary) + workers.hiredProjectManagers.Sum(p => p.salary);
		int before = Money();
		game.Do("click End turn");
		Assert.Equal(before - 45000 - salaries - 5000, Money());
		game.Do("wait 33");
		game.Do("click Close summary");

		game.Do("click Fire advisor");
		before = Money();
		game.Do("click End turn");
		// With the advisor fired, the 5000 charge drops out and only buildings and salaries
		// remain.
		Assert.Equal(before - 45000 - salaries, Money());
	}

	[Fact]
	public void TheCandidatesAreDrawnFromTheWorkersFileWithinTheirRanges()
	{
		Play.NewGame();
		WorkersGeneration workers = WorkersGeneration.instance;
		Assert.Equal(100, workers.engineers.Count);
		Assert.Equal(new[] { "USA", "Poland", "Germany", "Japan" }, workers.countries);
		foreach (WorkersGeneration.Engineer e in workers.engineers)
		{
			Assert.InRange(e.skill, 1, 3);
			Assert.InRange(e.age, 28, 60);
			Assert.Equal(0.5f, e.modifier);
			// Salary stays within 20% of 1000 per skill point. For skill 2 that is 1600 to 2400.
			Assert.InRange(e.salary, (int)(1000 * e.skill * 0.8f), (int)(1000 * e.skill * 1.2f));
		}

		// 26 drawn, sorted by their skills, the three weakest left out: 20 kept.
		Assert.Equal(20, workers.projectManagers.Count);
		// The temporary list must be sorted by ascending total skill.
		int[] totals = workers.projectManagersTemp.Select(p => p.engineering + p.administration + p.finance).ToArray();
		Assert.Equal(totals.OrderBy(t => t), totals);
		// The kept managers are the twenty that follow the three lowest totals in that sorted
		// order.
		Assert.Equal(workers.projectManagersTemp.Skip(3).Take(20), workers.projectManagers);
		foreach (WorkersGeneration.ProjectManager p in workers.projectManagers)
		{
			int skills = p.engineering + p.administration + p.finance;
			Assert.All(new[] { p.engineering, p.administration, p.finance }, s => Assert.InRange(s, 1, 4));
			// Pay is 780 per skill point plus up to 60. Total skill 6 gives 4680 to 4740.
			Assert.InRange(p.salary, 780 * skills, 780 * skills + 60);
		}
	}

	[Fact]
	public void AnEngineersPayBandMovesWithTheTurnsSinceHire()
	{
		Play.NewGame();
		WorkersGeneration workers = WorkersGeneration.instance;
		// The turn counts sit in pairs on each side of a band boundary. Each expected base is 2000
		// times the band for skill 1; for example, 0.75 gives 1500.
		int[] turnsSinceHire = { 3, 4, 9, 10, 59, 60, 119, 120 };
		float[] bands = { 0.5f, 0.75f, 0.75f, 1f, 1f, 1.25f, 1.25f, 1.5f };
		float[] bases = { 1000, 1500, 1500, 2000, 2000, 2500, 2500, 3000 };
		foreach (int turns in turnsSinceHire)
			workers.hiredEngineers.Add(new WorkersGeneration.Engineer { skill = 1, modifier = 0.5f, salary = 1, experience = -turns });

		int paid = workers.payday();
		for (int i = 0; i < bands.Length; i++)
		{
			WorkersGeneration.Engineer e = workers.hiredEngineers[i];
			Assert.Equal(bands[i], e.modifier);
			// The first engineer stays at band 0.5 and is expected to keep salary 1. The others
			// are expected to be repriced within 20% of their base.
			if (i == 0) Assert.Equal(1, e.salary);
			else Assert.InRange(e.salary, bases[i] * 0.8f, bases[i] * 1.2f);
		}
		// payday must return the sum of the salaries it leaves on the hired engineers.
		Assert.Equal(workers.hiredEngineers.Sum(e => e.salary), paid);
	}
}
