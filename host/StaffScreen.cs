/*
 * Builds the staff screens of the main game: candidates to hire and hired workers to fire, both
 * served by one NGUIStaffManager placed under ui. Each button calls a handler on that manager.
 * Each panel gets six labels, always in the order name, surname, country, age, skill and salary,
 * and a workers count label goes on the main interface.
 */
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The staff management panel (candidates to hire), the workers list (the hired to fire) and the workers count on the main interface.</summary>
		static partial void StaffScreen()
		{
			var staff = Obj("NGUIStaffManager", ui).AddComponent<NGUIStaffManager>();
			GameObject candidates = panels["staffManagementPanel"];
			Button("Engineers", candidates, Call(staff, "OnEngineers"));
			Button("Project managers", candidates, Call(staff, "OnProjectManagers"));
			Button("Previous candidate", candidates, Call(staff, "OnPreviousCandidate"));
			Button("Next candidate", candidates, Call(staff, "OnNextCandidate"));
			Button("Hire", candidates, Call(staff, "OnHire"));
			GameObject workers = panels["workersListPanel"];
			Button("Previous worker", workers, Call(staff, "OnPreviousWorker"));
			Button("Next worker", workers, Call(staff, "OnNextWorker"));
			Button("Fire", workers, Call(staff, "OnFire"));
			// Both arrays come from PersonLabels, so candidateLabels and workerLabels use the same
			// order.
			Set(staff, "candidateLabels", PersonLabels(candidates), "workerLabels", PersonLabels(workers));

			// The panels show their first entry as they open.
			panels["administrationBuildingPanel"].transform.FindChild("Staff management").GetComponent<UIButton>().onClick.Add(Call(staff, "showCandidate"));
			// FindChild expects a Workers list button under the candidates panel, and a Staff
			// management button under administrationBuildingPanel. Add appends each handler to the
			// button's onClick list and leaves the handlers already there.
			candidates.transform.FindChild("Workers list").GetComponent<UIButton>().onClick.Add(Call(staff, "showWorker"));

			UILabel count = Label("workers", mainGUI);
			Add<getWorkersCount>(count.gameObject, "workersCountlabel", count);
		}

		static UILabel[] PersonLabels(GameObject panel)
		{
			return new[] { Label("name", panel), Label("surname", panel), Label("country", panel), Label("age", panel), Label("skill", panel), Label("salary", panel) };
		}
	}
}
