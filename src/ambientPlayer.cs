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
		// A clip that has played to its end is no longer playing: the other one starts.
		if (!audio.isPlaying) {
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
