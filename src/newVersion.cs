/*
 * Shows a changelog panel two seconds after start until the player closes it. Closing stores "no"
 * under the newVersion PlayerPrefs key, so the panel stays hidden afterwards. The text is built
 * from the XML asset's root children, one "- " line each.
 */
using UnityEngine;
using System.Xml;

public class newVersion : MonoBehaviour {
	[SerializeField]
	private GameObject changelog;
	[SerializeField]
	private TextAsset changelogFile;
	[SerializeField]
	private UILabel changelogT;
	string changelogText;
	// Use this for initialization
	void Start () {
		if(PlayerPrefs.GetString("newVersion", "yes") == "yes"){
			Debug.Log("b");
			Invoke("showChangelog", 2.0f);
			getChangelog();
			changelogT.text = changelogText;
		}
	}
	
	void showChangelog() {
		NGUITools.SetActive(changelog, true);
	}
	
	public void OnExitChangelog(){
		NGUITools.SetActive(changelog, false);
		PlayerPrefs.SetString("newVersion", "no");
	}
	
	void getChangelog() {
		XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( changelogFile.text );
		// The root is taken as the second top-level node; changelogText starts null, and C#
		// concatenation treats null as empty.
		XmlElement root = xmlDoc.FirstChild.NextSibling as XmlElement;
		XmlNodeList nodes = root.ChildNodes;
		
		for (int i = 0; i < nodes.Count; i++) {
			changelogText += "- " + nodes[i].InnerText + "\n";
		}
	}
}
