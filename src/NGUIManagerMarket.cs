/*
 * Enables the market's purchase button only when the sea launch facility has status 2 and a
 * satellite is available. Buying charges 3,000,000 and schedules the rocketLaunch special event.
 */
using UnityEngine;

public class NGUIManagerMarket : MonoBehaviour {

	[SerializeField]
	private GameObject rocketLaunch;

	[SerializeField]
	private UIButton buy;

	[SerializeField]
	private UILabel label;

	public void OnBuy()
	{
		// Random.Range with int bounds excludes the maximum, so the delay passed is 3 to 6.
		GameState.instance.addSpecialEvent(Random.Range(3,7),rocketLaunch);
       	GameState.instance.Cost(3000000,4);
		buy.isEnabled = false;
	}
	
	void OnEnable()
	{
		if(GameState.instance.GetBuildingStatus("sea launch facility")==2 && NGUIAssemblyManager.instance.haveSatellite())
		{
			buy.isEnabled = true;
		}
		else
		{
			buy.isEnabled = false;
		}
		
		if(GameState.instance.GetBuildingStatus("sea launch facility")!=2)
		{
			label.text = Language.getText("HELP_TEXT1");
		}
		else
		{
			label.text = string.Empty;
		}
	}
}
