/*
 * Clicking passes the number after the parent name's first 17 characters to chooseBuilding.
 */
using UnityEngine;

public class OnClickSendID : MonoBehaviour {

	[SerializeField]
	private NGUIAssemblyManager manager;

	private void OnClick()
	{
		manager.chooseBuilding(int.Parse(gameObject.transform.parent.name.Remove(0,17)));
	}
}
