using UnityEngine;

public class CentreAndPointMe : MonoBehaviour
{
	public Transform ball1;
	public Transform ball2;
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		Vector3 direction = ball1.position - ball2.position;

		// Adjust position
		transform.position = ball2.position + 0.5f*direction;

		Vector3 axis = Vector3.up;
		// Apply rotation around the y axis
		transform.rotation = Quaternion.LookRotation(Quaternion.AngleAxis(90, axis)*direction, axis); 
	}
}
