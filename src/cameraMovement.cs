/*
 * Steers the main camera. With no launch or zoom running, it tilts toward the mouse within
 * degrees. During a rocket launch it turns to the target and narrows the view, then after 20
 * seconds switches to a shaking chase. offVision, reached at 40 seconds or on Space, restores the
 * saved pose and ends the launch event. ZoomOnTarget and ZoomOut lerp the rotation and field of
 * view toward a selected object and back. Setting explode triggers a delayed shake.
 */
using UnityEngine;

public class cameraMovement : MonoBehaviour {
	
	Transform mTrans;
	Quaternion mStart;

	public RocketLaunch rocketScript;

	public Transform target;
	Vector3 euler;
	float maxRot;
	float minRot;
	bool air;
	Quaternion rot;
	Vector3 pos;
	public bool offSteam;

	public GameObject guiZoom;
	public bool zoom;
	public bool zoomOut;

	public bool explode;

	float vel = 0;
	
	public Vector2 degrees = new Vector2(5f, 3f);
	public float range = 1f;
	
	Vector2 mRot = Vector2.zero;

	public GameObject rocket;

	public static cameraMovement instance;

	bool once = true;

	public bool launchZoom;
	public int angle;

	void Awake() {
		instance = this;
	}

	void Start ()
	{
		mTrans = transform;
		mStart = mTrans.localRotation;
		euler = transform.rotation.eulerAngles;
		rot = transform.rotation;
		pos = transform.position;
		minRot = euler.y - angle;
		maxRot = euler.y + angle;
	}

	float slerpVar, slerpVar2;
	
	void Update ()
	{
		if (explode) {
			// Shakes every 0.1 s from 1.8 s until it is cancelled at 4.2 s, roughly 24 shakes.
			InvokeRepeating("shake", 1.8f, 0.1f);
			Invoke("cancelShake", 4.2f);
			explode = false;
		}

		if (!rocketScript.rocketLaunched && !zoom && !zoomOut) {
			float delta = RealTime.deltaTime;
			
			Vector3 mouse = Input.mousePosition;
			float halfWidth = Screen.width * 0.5f;
			float halfHeight = Screen.height * 0.5f;

			if (range < 0.1f) range = 0.1f;
			// Normalizes the mouse offset to -1 to 1 per axis. At three quarters of the width with
			// range 1, x is 0.5, which settles to 2.5 degrees of yaw when degrees.x is 5; the 0.1
			// floor keeps the division finite.
			float x = Mathf.Clamp((mouse.x - halfWidth) / halfWidth / range, -1f, 1f);
			float y = Mathf.Clamp((mouse.y - halfHeight) / halfHeight / range, -1f, 1f);
			mRot = Vector2.Lerp(mRot, new Vector2(x, y), delta * 5f);
			
			mTrans.localRotation = mStart * Quaternion.Euler(-mRot.y * degrees.y, mRot.x * degrees.x, 0f);
		}
		else if (rocketScript.rocketLaunched) {
			// Once the rocket is no longer drawn, the view ends 10 seconds later.
			if(!rocketScript.renderer.enabled) {
				CancelInvoke("onAir");	
				Invoke("offVision", 10);
			}

			if(!air) {
				Quaternion targetRotation = Quaternion.LookRotation(target.position - transform.position);
		
				transform.rotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * 2);


				if(launchZoom) {
					camera.fieldOfView = Mathf.SmoothDamp(camera.fieldOfView, 20, ref vel, Time.deltaTime * 18);
				}
			}

			else if (air) {
				launchZoom = false;
				transform.position = Vector3.Lerp(transform.position, new Vector3(target.position.x+80, target.position.y-70, target.position.z+80), Time.deltaTime * 6);
				transform.LookAt(target);

				Quaternion tempQuat = transform.rotation;
				float radiusShake = 0.07f;
				Quaternion _newRot = new Quaternion(tempQuat.x + Random.Range(-radiusShake, radiusShake) * .2f, tempQuat.y + Random.Range(-radiusShake, radiusShake) * .2f, tempQuat.z + Random.Range(-radiusShake, radiusShake) * .2f, tempQuat.w + Random.Range(-radiusShake, radiusShake) * .2f);
			
				transform.rotation = Quaternion.Slerp(transform.rotation, _newRot, Time.deltaTime * 2);
			}

			// Schedules the chase and end timers once per launch; offVision resets the flag.
			if(once) {
				Invoke("onAir", 20);
				Invoke("offVision", 40);
				
				once = false;
			}
		}

		if (rocketScript.rocketLaunched && Input.GetKeyDown(KeyCode.Space)) {
			offVision();
		}

		if (!launchZoom) {
			if (zoom) {
				// The lerp factor grows by 0.3 per second from the current pose, so it reaches the
				// target within about 3.3 seconds.
				slerpVar2 += Time.deltaTime * 0.3f;
				Quaternion targetRotation = Quaternion.LookRotation(guiZoom.collider.bounds.center - transform.position);
				targetRotation *= Quaternion.Euler(0, 10, 0);
				
				transform.rotation = Quaternion.Lerp(transform.rotation, targetRotation, slerpVar2);
				
				camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 20, slerpVar2);
			}
			else if (slerpVar < 0.44 && zoomOut == true)
			{
				slerpVar += Time.deltaTime * 0.3f;
				transform.rotation = Quaternion.Lerp(transform.rotation, rot, slerpVar);
				
				camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, 45, slerpVar);
			}
			else if (slerpVar >= 0.44 && zoomOut == true) {
				zoomOut = false;
			}
		}
	}

	public void onAir() {
		offSteam = true;
		air = true;
		CancelInvoke("onAir");
	}

	public void offVision() {
		if (rocketScript.rocketLaunched) {
			// The next launch schedules its own timers again.
			CancelInvoke("onAir");
			CancelInvoke("offVision");
			once = true;
			air = false;
			launchZoom = false;
			rocketScript.rocketLaunched = false;
			rocketScript.isLaunching = false;
			transform.rotation = rot;
			transform.position = pos;
			Camera.main.fieldOfView = 45;
			NGUIManager.GetInstance().EndEvent();
			GameState.instance.Income(20000000, 19);
			
			GameState.instance.turnOffEventCollider();
		}
	}


	public void ZoomOnTarget() {
		slerpVar = 0;
		slerpVar2 = 0;

		// Stores the current rotation as the pose that ZoomOut lerps back to; a zoom from a zoom
		// keeps the pose it started from.
		if (!zoom && !zoomOut)
			rot = transform.rotation;
		zoom = true;
	}

	public void ZoomOut() {
		zoom = false;
		zoomOut = true;
	}

	public void setSelectiontarget(GameObject target) {
		guiZoom = target;
		ZoomOnTarget();
	}

	public void shake() {
		Quaternion quat = transform.rotation;
		float radiusShake = .4f;
		// Moves each quaternion component by up to 0.4 * 0.2 = 0.08 before the partial slerp.
		Quaternion _newRot = new Quaternion(quat.x + Random.Range(-radiusShake, radiusShake) * .2f, quat.y + Random.Range(-radiusShake, radiusShake) * .2f, quat.z + Random.Range(-radiusShake, radiusShake) * .2f, quat.w + Random.Range(-radiusShake, radiusShake) * .2f);
		
		transform.rotation = Quaternion.Slerp (transform.rotation, _newRot, Time.deltaTime * 2);
	}

	public void cancelShake() {
		CancelInvoke("shake");
	}
	
}
