/*
 * Shows the combined number of hired engineers and project managers. It refreshes on every enable
 * and whenever NGUIStaffManager raises updateLabel, which Start subscribes to once.
 */
using UnityEngine;

public class getWorkersCount : MonoBehaviour {
	[SerializeField]
	private UILabel workersCountlabel;
	
	public void Start(){
		NGUIStaffManager.GetInstance().updateLabel += UpdateLabel;
	}
	
	public void OnEnable(){
		workersCountlabel.text = (WorkersGeneration.instance.hiredEngineers.Count
			+ WorkersGeneration.instance.hiredProjectManagers.Count).ToString();
	}
	
	private void UpdateLabel(){
		workersCountlabel.text = (WorkersGeneration.instance.hiredEngineers.Count
			+ WorkersGeneration.instance.hiredProjectManagers.Count).ToString();
	}
}
