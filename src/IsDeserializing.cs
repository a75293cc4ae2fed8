using UnityEngine;

/// <summary>
/// Every method is empty, so this component does nothing at runtime.
/// </summary>
public class IsDeserializing : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
	{
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
