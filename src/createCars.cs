/*
 * Spawns copies of the car prefab: a flag set every 7 seconds lets Update schedule one spawn after
 * a delay, and each spawn picks the next delay between 7 and 50 seconds.
 */
using UnityEngine;

public class createCars : MonoBehaviour {
	private int carsCount;
	public GameObject car;
	private bool can;
	private float howFarCars = 7.0f;
	// Use this for initialization
	void Start () {
		InvokeRepeating("enterInstantiate", 0.01f, 7.0f);
	}
	
	void Update () {	
		if (can == true) {
			Invoke("Cars", howFarCars);
			can = false;
		}
	}
	
	private void Cars() {
		howFarCars = Random.Range(7.0f, 50.0f);
		Instantiate(car);
	}
	
	private void enterInstantiate () {
		can = true;
	}
}
