/*
 * Cycles the localized end-turn label through one, two and three trailing dots, one step every two
 * seconds while the object is enabled.
 */
using UnityEngine;

public class animateLabelDots : MonoBehaviour {

	[SerializeField]
	UILabel label;

	int time;

	void animateDot() {
		if (time == 0) {
			label.text = Language.getText("ENDING_TURN") + ".";
		}
		if (time == 1) {
			label.text = Language.getText("ENDING_TURN") + "..";
		}
		if (time == 2) {
			label.text = Language.getText("ENDING_TURN") + "...";
		}

		time++;
		if (time == 3) {
			time = 0;
		}
	}

	void OnEnable()
	{
		InvokeRepeating ("animateDot", 0.01f, 2);
	}

	void OnDisable() {
		CancelInvoke ("animateDot");
	}

}
