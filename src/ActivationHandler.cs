using UnityEngine;

/// <summary>
/// Ties a panel to NGUIManager's events while it is shown: an event or the pause menu hides it,
/// and it comes back once neither is left. NGUIManager.hidePanel takes the panel off the events
/// again, and showPreviousPanel reopens it through SavePanel.
/// </summary>
public class ActivationHandler : MonoBehaviour {

	private bool hiddenByEvent = false;
	private bool hiddenByPause = false;

	void OnEnable()
	{
		hiddenByEvent = false;
		hiddenByPause = false;
		// Taken off first, so a panel shown again is not subscribed twice.
		NGUIManager manager = NGUIManager.GetInstance();
		manager.ShowWindow -= ShowPanel;
		manager.HideWindow -= HidePanel;
		manager.EventEnd -= ShowPanelEvent;
		manager.EventStart -= HidePanelEvent;
		manager.ShowWindow += ShowPanel;
		manager.HideWindow += HidePanel;
		manager.EventEnd += ShowPanelEvent;
		manager.EventStart += HidePanelEvent;
	}

	public void ShowPanel()
	{
		hiddenByPause = false;
		setVisible();
	}

	public void HidePanel()
	{
		hiddenByPause = true;
		setVisible();
	}

	public void ShowPanelEvent()
	{
		hiddenByEvent = false;
		setVisible();
	}

	public void HidePanelEvent()
	{
		hiddenByEvent = true;
		setVisible();
	}

	private void setVisible()
	{
		NGUITools.SetActive(gameObject, !hiddenByEvent && !hiddenByPause);
	}

	public void SavePanel()
	{
		NGUIManager.GetInstance().showPanel(gameObject);
	}
}
