/*
 * After 0.1 s, if the object is named Version, sets the label to the stored version string, "0.0"
 * if unset, followed by a fixed line.
 */
using UnityEngine;

public class versionText : MonoBehaviour {
    [SerializeField]
    private UILabel label;
    
	void Start () {
		Invoke("labelLang",0.1f);
	}
	
	private void labelLang(){
		if(gameObject.name == "Version")
    		label.text = "Version: " +PlayerPrefs.GetString("version","0.0") + "\n05.02.2014";
	}
}
