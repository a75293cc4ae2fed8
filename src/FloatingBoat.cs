/*
 * Floats a rigidbody by pushing up at each buoyancy point near a fixed water height, and can drive
 * it round a waypoint loop. Start schedules a half-second mass change along a looping curve.
 * FixedUpdate sets thrust and turn rate from the turn object, applies buoyancy, then steers and
 * pushes when the engine is on. OnTriggerEnter moves the shared index k to the next waypoint.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatingBoat : MonoBehaviour
{
    public AnimationCurve curve;
    float timer = 0;
    public float floatingStrenght;
    private float waterLevel = 20f;
    public float floatHeight = 1f;
    public float bounceDamp = 0.05f;
    public float raycastHeightOffset = 10f;
    public Vector3 forceEngine;
    public Vector3 forceWater;

    public List<Transform> bPoints = new List<Transform>();
    public Vector3 engineForce = new Vector3(0f, 0f, 2.5f);
    public GameObject[] waypoints;
    int k = 0;
    public float turning = 0.1f;
    public bool engineOn = false;
    public GameObject turn;

    void Start()
    {

        // Looping wrap lets the ever-growing timer keep reading the curve past its last key.
        curve.preWrapMode = WrapMode.Loop;
        curve.postWrapMode = WrapMode.Loop;
        InvokeRepeating("waterLevelfunction", 0.01f, 0.5f);
    }
    void FixedUpdate()
    {
        if (turn.activeSelf == true)
        {
            turning = 3f;
            engineForce = new Vector3(0f, 0f, 12f);

        }
        else {
            turning = 0.1f;
            engineForce = new Vector3(0f, 0f, 2.5f);

        }

            foreach (var t in bPoints)
            {
                Vector3 actionPoint = t.transform.position;
                
                // A point at y 20.5 with floatHeight 1 scores 0.5, which splits over 4 points to
                // 0.125; at y 21 or higher the score is zero or less and gets no push.
                float wavesLevel = 1.0f - (actionPoint.y - waterLevel) / floatHeight;
                wavesLevel = wavesLevel / bPoints.Count ;
                if (wavesLevel > 0.0f)
                {
                    Vector3 archimedesForce = -Physics.gravity * (wavesLevel - rigidbody.velocity.y * (bounceDamp / bPoints.Count * Time.deltaTime));

                    rigidbody.AddForceAtPosition(archimedesForce, actionPoint);
                }
                
            }


        if (engineOn == true)
        {

            Quaternion wp = Quaternion.LookRotation(waypoints[k].transform.position - this.transform.position);

            // Only y and w come from the waypoint rotation, blended by deltaTime times turning.
            this.transform.rotation = Quaternion.Slerp(this.transform.rotation, new Quaternion(this.transform.rotation.x, wp.y, this.transform.rotation.z, wp.w), Time.deltaTime * turning);

            rigidbody.AddRelativeForce(engineForce, ForceMode.Force);

        }
        }
    
    void waterLevelfunction()
    {
        rigidbody.mass = 0.8f + curve.Evaluate(timer)* floatingStrenght;
        timer = timer + 0.1f;
    }

    void OnTriggerEnter(Collider collider)
    {
       
    
            if (collider.name == waypoints[k].name)
            {
                if (k != waypoints.Length - 1)
                {
                    k++;
                }
                else { k = 0; }
            }

    }         

}
