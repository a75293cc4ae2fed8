using UnityEngine;

/// <summary>
/// Fades the GUITexture out by 0.01 alpha per frame, about 100 frames, then stops.
/// </summary>
public class fade : MonoBehaviour {
	private Color col;
	private bool fadeOut = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {	
		if(fadeOut){	
			col = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, guiTexture.color.a);
			col.a -= 0.01f;
			guiTexture.color = col;
			
			if(guiTexture.color.a <= 0){
				fadeOut = false;
			}
		}
	}
}
