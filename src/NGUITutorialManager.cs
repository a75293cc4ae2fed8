using UnityEngine;

/// <summary>
/// Sits on the tutorial panel's parent. The financial advisor is the tutorial: hiring him turns the
/// tutorial on and firing him closes it (financialAdvisorManager), so his status is the profile's
/// tutorial flag.
/// </summary>
public class NGUITutorialManager : MonoBehaviour {

	public bool financialAdvisorStatus()
	{
		return ProfileData.instance.isTutorialOn();
	}
}
