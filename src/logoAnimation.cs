/*
 * Scales a GUITexture's rectangle from a 1920-pixel-wide layout to the current screen width on
 * every frame. It fades the texture in after count seconds and out after count1 seconds. When the
 * fade-out finishes, it activates logo1 and logo2 if they are set.
 */
using UnityEngine;

public class logoAnimation : MonoBehaviour {
	private float scale;
	private float x;
	private float y;
	private float h;
	private float w;
	private Color col;
	public float count;
	public float count1;
	public GameObject logo1;
	public GameObject logo2;
	
	void Start () {
		x = guiTexture.pixelInset.x;
		y = guiTexture.pixelInset.y;
		h = guiTexture.pixelInset.height;
		w = guiTexture.pixelInset.width;
		// For example, on a 1280-pixel-wide screen the scale is about 0.667, so a 300-pixel inset
		// width becomes 200.
		scale = Screen.width/1920.0f;
		guiTexture.pixelInset = new Rect(scale * x, scale * y, scale * w, scale * h);
		// Both fades run every 0.015 s and change alpha by 0.01, so a full fade takes about 100
		// calls, roughly 1.5 s; each fade cancels itself at its limit.
		InvokeRepeating ("logo_on", count, .015f);
		InvokeRepeating ("logo_off", count1, .015f);
	}
	
	void Update () {
		scale = Screen.width/1920.0f;
		guiTexture.pixelInset = new Rect(scale * x, scale * y, scale * w, scale * h);
	}
	
	void logo_on(){
		col = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, guiTexture.color.a);
		col.a += 0.01f;
		guiTexture.color = col;
		if(guiTexture.color.a >= 1){
			CancelInvoke("logo_on");
		}
	}
	
	void logo_off(){
		col = new Color(guiTexture.color.r, guiTexture.color.g, guiTexture.color.b, guiTexture.color.a);
		col.a -= 0.01f;
		guiTexture.color = col;
		if(guiTexture.color.a <= 0){
			CancelInvoke("logo_off");
			if(logo1){
				logo1.SetActive(true);
			}
			if(logo2){
				logo2.SetActive(true);
			}
		}
	}
}
