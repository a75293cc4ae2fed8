using UnityEngine;

/// <summary>
/// A department tab of the research tree; a click shows the department it was given.
/// </summary>
public class UIShowResearch : MonoBehaviour {

	private int i;

	public void setI(int i)
	{
		this.i = i;
	}

	void OnClick()
	{
		NGUIRDManager.instance.onTabsClick(i);
	}
}
