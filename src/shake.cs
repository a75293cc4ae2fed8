using UnityEngine;

public class shake : MonoBehaviour {
	
	//rotacja kamery
	Quaternion originRotation;
	
	void Start () {
		// Captured once. The shake is always centred on this rotation, so changes made elsewhere
		// are pulled back toward it.
		originRotation			= transform.rotation; 																//przypisz pocz¹tkow¹ pozycjê
	}
	
	void Update () {
		shakeCam();
	}
	
	void shakeCam(){
		// Each quaternion component is jittered by at most 0.2 * 0.2 = 0.04.
		float				ROTATION_RANGE			= 0.2f;   				// radians to shake off the CameraTarget's rotation for a rotation effect.
			Quaternion			xQuaternion				= (new Quaternion
			                                               (
			originRotation.x + Random.Range (-ROTATION_RANGE, ROTATION_RANGE) * 0.2f,		//osk widziana
			originRotation.y + Random.Range (-ROTATION_RANGE, ROTATION_RANGE) * 0.2f,
			originRotation.z + Random.Range (-ROTATION_RANGE, ROTATION_RANGE) * 0.2f,			//ol widziana
			originRotation.w + Random.Range (-ROTATION_RANGE, ROTATION_RANGE) * 0.2f			//pitch widziany
			));
			// Slerping at deltaTime*2 smooths the per-frame noise instead of snapping to it.
			transform.rotation 	= Quaternion.Slerp(transform.rotation, xQuaternion, Time.deltaTime*2);
	}
}
