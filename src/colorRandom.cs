using UnityEngine;

/// <summary>
/// Gives the object one of six body colours at random on start.
/// </summary>
public class colorRandom : MonoBehaviour {
	
	// Use this for initialization
	private Color[] colors = new Color[6];
	void Start () {
		colors[0] = Color.white;
		colors[1] = new Color32(92, 22, 22, 255);
		colors[2] = new Color32(43, 72, 24, 255);
		colors[3] = new Color32(112, 81, 60, 255);
		colors[4] = new Color32(60, 84, 112, 255);
		colors[5] = new Color32(51, 53, 55, 255);
		
		// The int upper bound is exclusive, so indices 0..5.
		gameObject.renderer.material.SetColor("_Color", colors[Random.Range(0, 6)]);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
