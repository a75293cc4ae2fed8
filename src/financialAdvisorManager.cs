/*
 * Keeps the hire and fire buttons opposite to each other, using the profile's tutorial flag as the
 * advisor's hired state. OnEnable reads the flag, while hireFA and fireFA switch the buttons and
 * write the flag back; firing also exits the tutorial through NGUIManager.
 */
using UnityEngine;

public class financialAdvisorManager :MonoBehaviour{
	[SerializeField]
	private UIButton fireButton;
	[SerializeField]
	private UIButton hireButton;
	
	/// <summary>
	/// This value is overwritten from ProfileData on every enable, so its initial true only matters
	/// before the first OnEnable.
	/// </summary>
	private bool financialAdvisorHired = true;
	
	void Awake () {
	
	}
		
	void OnEnable () {
		financialAdvisorHired = ProfileData.instance.isTutorialOn();
		if(financialAdvisorHired){
			fireButton.isEnabled = true;
			hireButton.isEnabled = false;
		} else {
			fireButton.isEnabled = false;
			hireButton.isEnabled = true;
		}
	}
	
	public void hireFA(){
		financialAdvisorHired = true;
		fireButton.isEnabled = true;
		hireButton.isEnabled = false;
		ProfileData.instance.turnTutorial(true);
	}
	
	public void fireFA(){
		financialAdvisorHired = false;
		fireButton.isEnabled = false;
		hireButton.isEnabled = true;
		NGUIManager.GetInstance().OnExitTutorial();
		ProfileData.instance.turnTutorial(false);
	}
	
	public bool getFinancialAddvisorStatus(){
		return financialAdvisorHired;
	}
}
