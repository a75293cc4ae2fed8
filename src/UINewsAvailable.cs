using UnityEngine;

/// <summary>
/// The mail icon beside the news label: visible while news waits to be read. GameState.addNews
/// calls OnEnable when news arrives; the icon goes again once the news panel has consumed it. A
/// click on it opens the news while there is news.
/// </summary>
public class UINewsAvailable : MonoBehaviour {

	public void OnEnable()
	{
		bool waiting = GameState.instance.newsResearches.Count > 0;
		GetComponent<UIWidget>().alpha = waiting ? 1f : 0f;
		GetComponent<UIButton>().isEnabled = waiting;
	}

	void Update()
	{
		OnEnable();
	}
}
