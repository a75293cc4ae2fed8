/*
 * Pulses a UI widget's alpha, starting at i × 0.2. It rises by 0.025 per frame until it reaches 1,
 * then falls by 0.05 per frame to 0, and repeats. Because the steps are per frame, the speed
 * depends on the frame rate; for example, i = 2 starts at 0.4 and needs 24 frames to reach 1.
 */
using UnityEngine;

public class dot : MonoBehaviour {
	private float scale;
	[SerializeField]
	private UIWidget dotSprite;
	private Color col;
	private bool animate;
	public float i;
	void Start () {
		col = new Color(dotSprite.color.r, dotSprite.color.g, dotSprite.color.b, dotSprite.color.a);
		col.a = i * .2f;
		dotSprite.color = col;
	}
	
	void Update () {	
		if(animate){
			col = new Color(dotSprite.color.r, dotSprite.color.g, dotSprite.color.b, dotSprite.color.a);
			col.a -= 0.05f;
			dotSprite.color = col;
			if(dotSprite.color.a <= 0){
				animate = false;
			}
		} else {
			col = new Color(dotSprite.color.r, dotSprite.color.g, dotSprite.color.b, dotSprite.color.a);
			col.a += 0.025f;
			dotSprite.color = col;
			if(dotSprite.color.a >= 1){
				animate = true;
			}
		}
	}
}
