/*
 * Drives a vehicle along one of three waypoint routes, chosen at random in Start, and tints it
 * with one of six colours. Each frame it turns and moves toward the waypoint at index k. Entering
 * the trigger of that waypoint advances k. After the last waypoint, the object named "car" stops
 * and any other instance is destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class carSystem : MonoBehaviour {
	private int k;
	public bool engineOn;
	private int path;
	public List<Transform> path1 = new List<Transform>();
	public List<Transform> path2 = new List<Transform>();
	public List<Transform> path3 = new List<Transform>();
	public List<Transform> waypoints = new List<Transform>();
	public float turning = 0.1f;
	private Vector3 velocity = Vector3.zero;
	public float speed = 8;
	private Color[] colors = new Color[6];
	// Use this for initialization
	void Start () {
		colors[0] = Color.white;
		colors[1] = new Color32(92, 22, 22, 255);
		colors[2] = new Color32(43, 72, 24, 255);
		colors[3] = new Color32(112, 81, 60, 255);
		colors[4] = new Color32(60, 84, 112, 255);
		colors[5] = new Color32(51, 53, 55, 255);
		
		// Random.Range with int bounds excludes the upper bound, so 0 to 5 covers every slot of
		// the six-entry array.
		gameObject.renderer.material.SetColor("_Color", colors[Random.Range(0, 6)]);
		pathRand();
		engineOn = true;
	}
	
	// Update is called once per frame

	void Update () {
		if (engineOn) {
			Quaternion targetRotation = Quaternion.LookRotation(waypoints[k].transform.position - transform.position);
			transform.rotation = Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x, targetRotation.y, transform.rotation.z, targetRotation.w), Time.deltaTime * turning);
			// SmoothDamp keeps its running speed in velocity between frames, so the car takes
			// about 0.5 seconds to settle on the waypoint and never moves faster than speed.
			transform.position = Vector3.SmoothDamp(transform.position, waypoints[k].position, ref velocity, 0.5f, speed , Time.deltaTime);
		}
	}
	
	void OnTriggerEnter(Collider collider) {
		// Waypoints are matched by name, so only a collider whose name equals the current
		// waypoint's name advances the car.
		if (collider.name == waypoints[k].name) {
			if (k < waypoints.Count - 1) {
				k++;
			} else {
				k = 0;
				if (gameObject.name == "car") {
					engineOn = false;
				} else {
					Destroy(gameObject);
				}
			}
		}
	}
	
	void pathRand() {
		k = 0;
		// Range(0, 3) yields 0, 1 or 2, so exactly one of the three routes is assigned.
		path = Random.Range(0, 3);
		if (path == 0) {
			waypoints = path1;
		} else if (path == 1) {
			waypoints = path2;
		} else if (path == 2) {
			waypoints = path3;
		}
		// The car is placed over the first waypoint at its own height, and the chosen route needs
		// at least two points because LookAt uses index 1.
		transform.position = new Vector3(waypoints[0].position.x, transform.position.y ,waypoints[0].position.z); 
		transform.LookAt(waypoints[1]);
	}
}
