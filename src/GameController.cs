/*
 * Plays the assigned sequencer once at startup, if one is set.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{

	public USSequencer sequenceToPlay;

	void Start()
	{

		if (sequenceToPlay) {
			sequenceToPlay.Play();
		}
	}
	
	void Update()
	{
	}
}
