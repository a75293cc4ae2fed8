/*
 * Keeps a 60x60 guiTexture scaled by screen width over 1920 and centred, and on a left click
 * inside it opens a web page chosen by the object's name, Fb or Tw.
 */
using UnityEngine;

public class social : MonoBehaviour {

	private float scale;

	// Use this for initialization
	void Start () {
		scale = Screen.width/1920f;
		guiTexture.pixelInset = new Rect(-(scale*60f)/2.0f,-(scale*60f)/2.0f,scale*60f, scale*60f);
	}
	
	// Update is called once per frame
	void Update () {
		scale = Screen.width/1920f;
		guiTexture.pixelInset = new Rect(-(scale*60f)/2.0f,-(scale*60f)/2.0f,scale*60f, scale*60f);
		// The inset is reset before this test, so the hit area matches the current size;
		// GetMouseButtonDown fires only on the press frame.
		if(guiTexture.GetScreenRect().Contains(Input.mousePosition) && Input.GetMouseButtonDown(0)){
			Debug.Log("dupa");
			if(gameObject.name == "Fb")
				Application.OpenURL("https://www.facebook.com/RaceToMars");
			if(gameObject.name == "Tw")
				Application.OpenURL("https://twitter.com/RaceToMars");
		}
	}
}
