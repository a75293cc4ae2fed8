/*
 * Pages through the candidate and hired lists of WorkersGeneration with two cursors, candidate and
 * worker, and writes the person under each cursor into six labels through show. engineersShown
 * picks which candidate list candidates() returns, and switching lists puts candidate back at 0.
 * Hiring moves the person from the candidate list to a hired list, and firing moves them back.
 * After either, a cursor left past the end is pulled back one step, the labels are redrawn and
 * updateLabel is raised. GetInstance returns null until an Awake has run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The staff screens: the candidate engineers or project managers one at a time (name, surname,
/// country, age, skill or skills, salary) to hire, and the workers list of the hired to fire.
/// </summary>
public class NGUIStaffManager : MonoBehaviour {

	/// <summary>
	/// Raised after each hire or fire, and only when something has subscribed.
	/// </summary>
	public delegate void OnUpdateLabel();
	public event OnUpdateLabel updateLabel;

	/// <summary>
	/// Name, surname, country, age, skill, salary.
	/// </summary>
	[SerializeField]
	private UILabel[] candidateLabels = new UILabel[6];
	[SerializeField]
	private UILabel[] workerLabels = new UILabel[6];

	/// <summary>
	/// candidate indexes the list that candidates() returns; worker indexes the hired engineers
	/// followed by the hired project managers.
	/// </summary>
	private bool engineersShown = true;
	private int candidate = 0;
	private int worker = 0;

	#region singleton
		private static NGUIStaffManager instance;
		public static NGUIStaffManager GetInstance()
		{
			return instance;
		}
	#endregion

	void Awake()
	{
		instance = this;
	}

	/// <summary>
	/// Returns WorkersGeneration's own list, so the RemoveAt in OnHire takes the person out of it.
	/// </summary>
	IList candidates()
	{
		if(engineersShown)
		{
			return WorkersGeneration.instance.engineers;
		}
		return WorkersGeneration.instance.projectManagers;
	}

	public void OnEngineers()
	{
		engineersShown = true;
		candidate = 0;
		showCandidate();
	}

	public void OnProjectManagers()
	{
		engineersShown = false;
		candidate = 0;
		showCandidate();
	}

	public void OnNextCandidate()
	{
		// Stops at the last candidate; on an empty list Count - 1 is -1, so candidate stays 0 and
		// showCandidate blanks the labels.
		if(candidate < candidates().Count - 1)
		{
			candidate++;
		}
		showCandidate();
	}

	public void OnPreviousCandidate()
	{
		if(candidate > 0)
		{
			candidate--;
		}
		showCandidate();
	}

	public void OnHire()
	{
		IList list = candidates();
		if(candidate >= list.Count)
		{
			return;
		}
		if(engineersShown)
		{
			WorkersGeneration.Engineer engineer = (WorkersGeneration.Engineer)list[candidate];
			// The pay band counts the turns from the hire.
			engineer.experience = GameState.instance.TurnCount();
			WorkersGeneration.instance.hiredEngineers.Add(engineer);
		}
		else
		{
			WorkersGeneration.instance.hiredProjectManagers.Add((WorkersGeneration.ProjectManager)list[candidate]);
		}
		list.RemoveAt(candidate);
		// Only a hire of the last entry moves the cursor: with three candidates, hiring index 2
		// leaves Count 2 and candidate becomes 1. Hiring index 0 keeps 0, which now shows the next
		// person.
		if(candidate > 0 && candidate == list.Count)
		{
			candidate--;
		}
		showCandidate();
		if(updateLabel != null) updateLabel();
	}

	/// <summary>
	/// The hired engineers come first in the workers list, then the project managers.
	/// </summary>
	public void OnFire()
	{
		WorkersGeneration workers = WorkersGeneration.instance;
		if(worker < workers.hiredEngineers.Count)
		{
			// The fired engineer goes back to the end of the candidate list.
			workers.engineers.Add(workers.hiredEngineers[worker]);
			workers.hiredEngineers.RemoveAt(worker);
		}
		else if(worker < workers.GetAllWorkersHired())
		{
			// Project managers follow the engineers: with 2 hired engineers, worker 3 is
			// hiredProjectManagers[1].
			workers.projectManagers.Add(workers.hiredProjectManagers[worker - workers.hiredEngineers.Count]);
			workers.hiredProjectManagers.RemoveAt(worker - workers.hiredEngineers.Count);
		}
		else
		{
			return;
		}
		// Pulls the cursor back when the last entry of the list was fired.
		if(worker > 0 && worker == workers.GetAllWorkersHired())
		{
			worker--;
		}
		showWorker();
		if(updateLabel != null) updateLabel();
	}

	public void OnNextWorker()
	{
		if(worker < WorkersGeneration.instance.GetAllWorkersHired() - 1)
		{
			worker++;
		}
		showWorker();
	}

	public void OnPreviousWorker()
	{
		if(worker > 0)
		{
			worker--;
		}
		showWorker();
	}

	public void showCandidate()
	{
		IList list = candidates();
		// A cursor past the end, as on an empty list, gives null, which blanks the labels.
		show(candidateLabels, candidate < list.Count ? (WorkersGeneration.Person)list[candidate] : null);
	}

	public void showWorker()
	{
		WorkersGeneration workers = WorkersGeneration.instance;
		if(worker < workers.hiredEngineers.Count)
		{
			show(workerLabels, workers.hiredEngineers[worker]);
		}
		else if(worker < workers.GetAllWorkersHired())
		{
			show(workerLabels, workers.hiredProjectManagers[worker - workers.hiredEngineers.Count]);
		}
		else
		{
			show(workerLabels, null);
		}
	}

	void show(UILabel[] labels, WorkersGeneration.Person person)
	{
		if(person == null)
		{
			for(int i = 0; i < labels.Length; i++)
			{
				labels[i].text = "";
			}
			return;
		}
		labels[0].text = person.name;
		labels[1].text = person.surname;
		labels[2].text = person.country;
		labels[3].text = person.age.ToString();
		// A project manager shows three skills joined with " / "; any other person is cast to
		// Engineer to show its one skill.
		WorkersGeneration.ProjectManager manager = person as WorkersGeneration.ProjectManager;
		if(manager != null)
		{
			labels[4].text = manager.engineering + " / " + manager.administration + " / " + manager.finance;
		}
		else
		{
			labels[4].text = ((WorkersGeneration.Engineer)person).skill.ToString();
		}
		labels[5].text = GameState.instance.moneyToString(person.salary);
	}
}
