/*
 * Moves a person along one randomly picked waypoint list and flips through a randomly picked frame
 * list as its texture. Start picks the path and the frame set, schedules frame changes and sets a
 * random speed. Update, while engineOn is true, turns and smoothly moves toward waypoints[k].
 * Trigger entries named like that waypoint advance k; after the last one the object is destroyed
 * unless it is named person.
 */
using UnityEngine;
using System.Collections.Generic;

public class personAi : MonoBehaviour {
	
	//zmienne globalne
	public bool 						engineOn 		= false;	//silnik w³¹czony/wy³¹czony
	public List<Transform>				path1			= new List<Transform>();
	public List<Transform> 				path2			= new List<Transform>();
	public List<Transform> 				path3			= new List<Transform>();
	public List<Transform> 				path4			= new List<Transform>();
	public float 						turning 		= 0.1f;
	public List<Texture2D>				gif1			= new List<Texture2D>();
	public List<Texture2D>				gif2			= new List<Texture2D>();
	private int							k				= 0;
	private int							i				= 0;
	private Vector3 					velocity 		= Vector3.zero;
	public float 						speed 			= 8.0f;
	private int							path;
	private List<Transform> 			waypoints 		= new List<Transform>();
	private Color[]						colors			= new Color[6];
	private int							gifTexture;
	public List<Texture2D>				gif				= new List<Texture2D>();
	public float						gifSpeed		= 2.0f;
	private float						fps;
	
	void Start(){
		pathRand();
		gifTexture = Random.Range(0,2);
		if(gifTexture == 0) 	gif = gif1;
		else 					gif = gif2;
		fps = gifSpeed/gif.Count;
		
		// With gifSpeed 2 and four frames, fps is 0.5, so the texture changes every half second,
		// starting after one second.
		InvokeRepeating("animatePerson",1,fps);
		
		speed = Random.Range(0.1f,2f);
	}
	
	void Update(){
		if(engineOn){
			Quaternion calcRotation 	= Quaternion.LookRotation(waypoints[k].transform.position - transform.position);
			// The target quaternion keeps x and z from the current rotation and takes y and w from
			// the look rotation; turning scales the Slerp step.
			transform.rotation 			= Quaternion.Slerp(transform.rotation, new Quaternion(transform.rotation.x,calcRotation.y,transform.rotation.z,calcRotation.w), Time.deltaTime *turning);
			transform.position			= Vector3.SmoothDamp(transform.position, waypoints[k].position,ref velocity, 0.5f, speed, Time.deltaTime);
		}
		
	}
	void OnTriggerEnter(Collider collider){
		// Checks k against Count before indexing, so an empty list or a stale index is ignored.
		if(waypoints.Count > k && collider.name == waypoints[k].name){
			if(k != waypoints.Count-1){
				k++;
			}
			else{
				k=0;	
				if(gameObject.name != "person") 
					Destroy(this.gameObject);
			}
				
		}
	}
	
	void pathRand(){
		k = 0;
		path = Random.Range(0,3);
		if(path == 0)
			waypoints = path1;
		else if(path == 1)
			waypoints = path2;
		else if(path == 2)
			waypoints = path3;
		else if(path == 3)
			waypoints = path4;
		
		// Snaps to the first waypoint's x and z while keeping height, then faces the second, so
		// the chosen list needs at least two entries.
		this.transform.position = new Vector3(waypoints[0].position.x, transform.position.y, waypoints[0].position.z);
		this.transform.LookAt(waypoints[1]);
	}
	
	void animatePerson(){
		// Wraps to 0 after the last frame: with four frames i runs 0,1,2,3,0.
		if(gif.Count-1 <= i)
			i = 0;
		else
			i++;
		gameObject.renderer.material.SetTexture("_MainTex", gif[i]);
		// The first child shows the same frame as this object.
		gameObject.transform.GetChild(0).renderer.material.SetTexture("_MainTex", gif[i]);
	}
}
