/*
 * Builds credits text from an XML asset when "Get Credits" is chosen in the context menu. Optional
 * LgColor, MdColor and SmColor root attributes are parsed as "r, g, b" floats. Each child node
 * becomes a CreditsEntry with a size. Children named backer are collected, sorted and placed after
 * all other entries, and the entries are joined into the UILabel one per line.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class getCredits : MonoBehaviour {
	
	/// <summary>
	/// The array holds exactly one entry per child node of the root.
	/// </summary>
	public class CreditsEntry{
		public float Size = 1.0f;
		public string Text = string.Empty;
		public Color32 color = Color.white;
	}
		
	private bool creditsOn;
	
	public TextAsset CreditsFile;
	private CreditsEntry[] Credits;
	private UILabel label;
	
	private Color SmallColor = Color.white;
	private Color MediumColor = Color.white;
	private Color LargeColor = Color.white;
	private List<string> backers = new List<string>();
	
	[ContextMenu ("Get Credits")]
	void NewCredits () {
		backers.Clear();
		getCreditsFromXML();
		label = GetComponent<UILabel>();
		// The label starts as a single space, and showCredits appends each entry followed by a
		// newline.
		label.text = " ";
		showCredits();
	}
	
		
	void showCredits () {
			for (int i = 0; i < Credits.Length; i++) {
				label.text += Credits[i].Text + "\n";
			}
	}
	
	void getCreditsFromXML () {
		XmlDocument xmlDoc = new XmlDocument();
			xmlDoc.LoadXml( CreditsFile.text );
		// The root is taken as the second top-level node, which assumes one node, such as an XML
		// declaration, comes before it.
		XmlElement root = xmlDoc.FirstChild.NextSibling as XmlElement;
		XmlNodeList nodes = root.ChildNodes;
		
		string col;
		string[] colArray;
		
		if (root.HasAttribute("LgColor")) {
				// The separator set is ',' and ' ', and the empty pieces of "1, 0.5, 0" are dropped;
				// float.Parse is culture-dependent.
				colArray = root.Attributes["LgColor"].Value.Split( ", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );
		  		LargeColor = new Color(float.Parse(colArray[0]), float.Parse(colArray[1]), float.Parse(colArray[2]));
		}
		
		if (root.HasAttribute("MdColor")) {
				colArray = root.Attributes["MdColor"].Value.Split( ", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );
		  		MediumColor = new Color(float.Parse(colArray[0]), float.Parse(colArray[1]), float.Parse(colArray[2]));
		}
		
		if (root.HasAttribute("SmColor")) {
				colArray = root.Attributes["SmColor"].Value.Split( ", ".ToCharArray(), System.StringSplitOptions.RemoveEmptyEntries );
		  		SmallColor = new Color(float.Parse(colArray[0]), float.Parse(colArray[1]), float.Parse(colArray[2]));
		}
			  	
			Credits = new CreditsEntry[nodes.Count];
				
			for (int i = 0; i < nodes.Count; i++) {
				Credits[i] = new CreditsEntry();
				if ( (nodes[i] as XmlElement).HasAttribute("size") ) {
					col = (nodes[i] as XmlElement).Attributes["size"].Value;
					
					// Comparisons ignore case: Lg gives 2.0, Md gives 1.0, and Fw or any other
					// value gives 0.8; entries without a size attribute keep 1.0.
					if (string.Compare(col, "Lg", true) == 0) Credits[i].Size = 2.0f;
					else if (string.Compare(col, "Md", true) == 0) Credits[i].Size = 1.0f;
					else if (string.Compare(col, "Fw", true) == 0) Credits[i].Size = 0.8f;
					else Credits[i].Size = 0.8f;
				}
				
				// For example, nodes A, backer X, B give Credits[0] = A and Credits[1] = B,
				// because B's index 2 minus one backer is 1.
				if (nodes[i].InnerText != null && nodes[i].Name == "backer") {
					this.backers.Add(nodes[i].InnerText);
				} else {
					// Other entries close up ahead of the backers read so far; the backers fill the
					// last slots below.
					Credits[i - backers.Count].Text = nodes[i].InnerText;
				}
			}
		
		// Backers are sorted with the default string comparison before placement.
		this.backers.Sort();
		
		// With 3 nodes and 1 backer, offset is 2, so the sorted backers fill Credits[2] onward.
		int offset = Credits.Length - backers.Count;
		for (int j = 0; j < backers.Count; j++){
			Credits[offset + j].Text = this.backers[j];
		}
	}
}
