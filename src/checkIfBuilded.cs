/*
 * Sets up one building's entry in an NGUI build menu each time it is enabled. It finds the
 * building record whose name matches and checks the status of every dependency. From the
 * building's status and the player's money it dims, disables or hides the cost button. It shows
 * the cost and the build or remaining months, charges the cost on click, and fills a shared info
 * panel on hover.
 */
using UnityEngine;

public class checkIfBuilded : MonoBehaviour {
	[SerializeField]
	private string name;
	[SerializeField]
	private UIButton button;
	[SerializeField]
	private LocalizationRTM localizationText;
	[SerializeField]
	private UILabel InfoText;
	[SerializeField]
	private UILabel InfoTitle;
	[SerializeField]
	private UILabel months;
	private int buildingNumber;
	private bool status = true;
	
	void OnEnable () {	
		// The price label is reset to white on every enable because the money check below can
		// leave it red.
		button.transform.GetChild(0).gameObject.GetComponent<UILabel>().color = new Color32(255,255,255,255);
		status = true;
		for(int i = 0; i < GameState.instance.buildingStatus.Count; i++){
			if (GameState.instance.buildingStatus[i].name == name) {
				// If no record matches name, buildingNumber keeps its previous value (0 on the
				// first enable) and the lookups below use that record.
				buildingNumber = i;
				// buildingDependency holds indices into buildingStatus; for example, dependencies
				// {3, 5} with statuses 2 and 1 set status to false.
				for(int j = 0; j < GameState.instance.buildingStatus[i].buildingDependency.Length; j++){
					int k = GameState.instance.buildingStatus[i].buildingDependency[j];
					if(GameState.instance.buildingStatus[k].status != 2){
						status = false;
					}
				}
			}
		}
		
		// Status 1 or an unmet dependency dims the entry to 40% and disables the button; status 2
		// hides the button; any other status enables it.
		if(GameState.instance.GetBuildingStatus(name) == 1 || !status){
			gameObject.GetComponent<UISprite>().alpha = 0.4f;
			button.isEnabled = false;
		} else if (GameState.instance.GetBuildingStatus(name) == 2){
			gameObject.GetComponent<UISprite>().alpha = 1.0f;
			button.gameObject.SetActive(false);
		} else {
			gameObject.GetComponent<UISprite>().alpha = 1.0f;
			button.isEnabled = true;
		}
		
		
		// This runs after the status check, so too little money disables the button even in the
		// enabled case and turns the price red.
		if(GameState.instance.buildingStatus[buildingNumber].buildCost > GameState.instance.getMoney()){
			button.isEnabled = false;
			button.transform.GetChild(0).gameObject.GetComponent<UILabel>().color = new Color32(180,48,48,255);
		}
		
		button.transform.GetChild(0).gameObject.GetComponent<UILabel>().text = GameState.instance.buildingStatus[buildingNumber].buildCost + " $";
		
		if(GameState.instance.buildingStatus[buildingNumber].status == 0){
			months.text = GameState.instance.buildingStatus[buildingNumber].timeToBuild.ToString();	
		} else if (GameState.instance.buildingStatus[buildingNumber].status == 1){
			months.text = GameState.instance.buildingStatus[buildingNumber].timeLeft.ToString();	
		} else if (GameState.instance.buildingStatus[buildingNumber].status == 2){
			months.transform.parent.gameObject.SetActive(false);
		}
	}
	
	public void OnClickButton () {
		// Charges buildCost through GameState.Cost with 11 as the second argument, and shows one
		// less than the stored timeLeft.
		GameState.instance.Cost(GameState.instance.buildingStatus[buildingNumber].buildCost, 11);	
		button.isEnabled = false;
		months.text = (GameState.instance.buildingStatus[buildingNumber].timeLeft - 1).ToString();
	}
	
	void OnHover () {	
		InfoText.text = Language.getText(localizationText.key + "_DESCRIPTION");
		InfoTitle.text = Language.getText(localizationText.key);
	}
	
	/// <summary>
	/// Editor helper that wires the serialized fields from the children "cost",
	/// "months/label_months" and "label_title" and copies the object's name.
	/// </summary>
	[ContextMenu ("Get workers")]
	void GetVars () {
		button = gameObject.transform.FindChild("cost").gameObject.GetComponent<UIButton>();
		name = gameObject.name;	
		months = gameObject.transform.FindChild("months").FindChild("label_months").gameObject.GetComponent<UILabel>();
		localizationText = gameObject.transform.FindChild("label_title").gameObject.GetComponent<LocalizationRTM>();
	}
}
