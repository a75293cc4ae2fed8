/*
 * Picks a random opaque colour in Start, then raises each channel by up to 0.01 per frame and
 * pushes it to the material.
 */
using UnityEngine;

public class ChangeColor : MonoBehaviour
{
	[SerializeThis]
	private Color color;

	void Start ()
	{
		color.r = Random.value;
		color.g = Random.value;
		color.b = Random.value;
		color.a = 1;
	}
	
	void Update ()
	{
		color.r += Random.value/100f;
		color.g += Random.value/100f;
		color.b += Random.value/100f;
		renderer.material.color = color;
	}
}
