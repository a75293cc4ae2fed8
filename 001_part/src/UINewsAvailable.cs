using UnityEngine;

/// <summary>
/// The mail icon beside the news label: visible while news waits to be read. GameState.addNews
/// calls OnEnable when news arrives; the icon goes again once the news panel has consumed it.
/// </summary>
public class UINewsAvailable : MonoBehaviour {

	public void OnEnable()
	{
		GetComponent<UIWidget>().alpha = GameState.instance.newsResearches.Count > 0 ? 1f : 0f;
	}

	void Update()
	{
		OnEnable();
	}
}
