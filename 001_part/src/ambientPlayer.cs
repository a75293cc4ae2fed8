using UnityEngine;

/// <summary>
/// Switches between the first two clips each time the current one ends, so ambient needs at least 2
/// entries.
/// </summary>
public class ambientPlayer : MonoBehaviour {

	public AudioClip[] ambient;
	int i;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// This fires only once playback time reaches the clip length, so no check for whether the
		// audio is playing is used.
		if (audio.clip.length - audio.time <= 0) {
			if(i == 0) {
				i++;
			} else {
				i--;
			}
			audio.clip = ambient[i];
			audio.Play();
		}

	}
}
