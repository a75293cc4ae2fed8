/*
 * ScriptableObject holding one float, seeded from Random.value in the 0 to 1 range when it is
 * created.
 */
using UnityEngine;

[AddComponentMenu("Storage/Tests/AdditionalData")]
public class AdditionalData : ScriptableObject
{
	public float value = Random.value;
}
