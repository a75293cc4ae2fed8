/*
 * Plays the default animation once after a random delay of 0.01 to 15 seconds, so copies start out
 * of step.
 */
using UnityEngine;

public class startAnimRand : MonoBehaviour {
	
	private float startAnimation;
	
	void Awake () {
		startAnimation = Random.Range(0.01f,15f);
		Invoke("Animate", startAnimation);
	}
	
	void Update () {
	
	}
	
	void Animate(){
		animation.Play();
	}
}
