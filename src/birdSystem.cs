/*
 * Every 120 seconds, starting after one second, moves the bird particle system to a random spawn
 * point and emits 15 to 49 birds.
 */
using UnityEngine;

public class birdSystem : MonoBehaviour {

	int startIndex;
	int targetIndex;

	public GameObject birds;

	public Transform[] startPosition;

	// Use this for initialization
	void Start () {
		InvokeRepeating("birdsFly", 1, 120);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void birdsFly() {
		startIndex = Random.Range(0, 16);

		birds.transform.position = startPosition[startIndex].position;

		birds.particleSystem.Emit(Random.Range(15, 50));

		// The 16 points form two groups, 0–7 and 8–15, and the flock always faces a point in the
		// other group.
		if (startIndex > 7) {
			targetIndex = Random.Range(0, 8);
		} else {
			targetIndex = Random.Range(8, 16);
		}

		birds.transform.LookAt(startPosition[targetIndex].transform);
	}
}
