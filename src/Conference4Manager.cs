using UnityEngine;

/// <summary>
/// The question panel of a conference: the arrows beside the answers, and the effect icons and
/// figures of the chosen answer.
/// </summary>
public class Conference4Manager : MonoBehaviour {

	[SerializeField]
	GameObject[] arrows = new GameObject[4];
	// One group of effect icons an answer; each icon holds the label of its figure.
	[SerializeField]
	GameObject[] icons = new GameObject[4];

	public void disableArrows()
	{
		for (int i = 0; i < arrows.Length; i++) {
			arrows[i].SetActive(false);
			icons[i].SetActive(false);
		}
	}

	/// <summary>
	/// The answering starts: the arrows point at the answers.
	/// </summary>
	public void OnCloseButton()
	{
		for (int i = 0; i < arrows.Length; i++) {
			arrows[i].SetActive(true);
		}
	}

	public void onAnswerShowIcons(int i)
	{
		icons[i].SetActive(true);
	}

	public void onAnswerChangeEffects(int i, int e4, int e1, int e3, int e2, int e0)
	{
		int[] effects = { e4, e1, e3, e2, e0 };
		UILabel[] figures = icons[i].GetComponentsInChildren<UILabel>(true);
		for (int j = 0; j < figures.Length; j++) {
			figures[j].text = (effects[j] > 0 ? "+" : "") + effects[j];
		}
	}
}
