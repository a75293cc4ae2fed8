using UnityEngine;

/// <summary>
/// Sets the loading text from the localisation table.
/// </summary>
public class loadingLanguage : MonoBehaviour {
	// Use this for initialization
	void Start () {
		gameObject.guiText.text = Language.getText("LOADING");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
