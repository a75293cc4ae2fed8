using UnityEngine;

public class showMouse : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// Runs only once at start. Nothing here keeps the cursor visible afterwards.
		Screen.showCursor = true;
		Screen.lockCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
	}
}
