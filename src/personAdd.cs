/*
 * Spawns copies of the person prefab: a flag set every 7 seconds lets Update schedule one spawn
 * after a delay, and each spawn picks the next delay between 2 and 50 seconds.
 */
using UnityEngine;

public class personAdd : MonoBehaviour {
	private int carsCount;
	public GameObject person;
	private bool can;
	private float howFarPerson = 7.0f;
	// Use this for initialization
	void Start () {
		InvokeRepeating("enterInstantiatePeople", 0.01f, 7.0f);
	}
	
	void Update () {	
		if (can == true) {
			Invoke("Person", howFarPerson);
			can = false;
		}
	}
	
	private void Person() {
		howFarPerson = Random.Range(2.0f, 50.0f);
		Instantiate(person);
	}
	
	private void enterInstantiatePeople () {
		can = true;
	}
}
