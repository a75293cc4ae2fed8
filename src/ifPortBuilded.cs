/*
 * Shows both boats only while the "sea launch facility" building status is above 1 and hides them
 * otherwise; Check runs in Start and can be called again.
 */
using UnityEngine;

public class ifPortBuilded : MonoBehaviour {
	[SerializeField]
	private GameObject boat1;
	[SerializeField]
	private GameObject boat2;
	
	// Use this for initialization
	void Start () {
		Check();
	}
	
	public void Check() {
		if(GameState.instance.GetBuildingStatus("sea launch facility") > 1){
			boat1.SetActive(true);
			boat2.SetActive(true);
		} else {
			boat1.SetActive(false);
			boat2.SetActive(false);
		}
	}
}
