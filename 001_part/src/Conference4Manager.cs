using UnityEngine;

/// <summary>
/// The question panel of a conference. Only the members the scripts call so far; the arrows and
/// effect icons come later.
/// </summary>
public class Conference4Manager : MonoBehaviour {

	public void disableArrows()
	{
	}

	public void OnCloseButton()
	{
	}

	public void onAnswerShowIcons(int i)
	{
	}

	public void onAnswerChangeEffects(int i, int e4, int e1, int e3, int e2, int e0)
	{
	}
}
