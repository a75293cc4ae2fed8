/*
 * Sizes a 1018x139 guiTexture by screen width over 1920 and centres it on its anchor, each frame;
 * at width 960 it becomes 509x69.5.
 */
using UnityEngine;

public class rtm_logo : MonoBehaviour {

	private float scale;

	void Start () {
		scale = Screen.width/1920f;
		guiTexture.pixelInset = new Rect(-(scale*1018f)/2.0f,-(scale*139f)/2.0f,scale*1018f, scale*139f);
	}
	
	void Update () {
		scale = Screen.width/1920f;
		guiTexture.pixelInset = new Rect(-(scale*1018f)/2.0f,-(scale*139f)/2.0f,scale*1018f, scale*139f);
	}
}
