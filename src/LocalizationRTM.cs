using UnityEngine;

/// <summary>
/// Shows the text of key in the current language on the label, again whenever the language
/// changes (or has only just loaded).
/// </summary>
public class LocalizationRTM : MonoBehaviour {

	public string key;

	private string shownLanguage;

	void OnEnable()
	{
		Update();
	}

	void Update()
	{
		if(Language.instance != null && shownLanguage != Language.instance.choosenLanguage)
		{
			shownLanguage = Language.instance.choosenLanguage;
			GetComponent<UILabel>().text = Language.getText(key);
		}
	}
}
