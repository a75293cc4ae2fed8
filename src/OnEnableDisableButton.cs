/*
 * Disables the attached UIButton each time this object is enabled.
 */
using UnityEngine;

public class OnEnableDisableButton : MonoBehaviour {

	private void OnEnable()
	{
		GetComponent<UIButton>().isEnabled = false;
	}

}
