/*
 * Gives the rigidbody one random spin on the first physics step, up to 10 rad/s, then never again.
 */
using UnityEngine;

public class AddSomeForce : MonoBehaviour
{
	private bool done = false;

	public Transform aChild;
	
	void Awake ()
	{
		aChild = GetComponentsInChildren<Transform>()[1];
	}

	void FixedUpdate ()
	{
		if (done) {
			return;
		}
		done = true;
		rigidbody.angularVelocity = Random.insideUnitSphere * 10;	
	}
}
