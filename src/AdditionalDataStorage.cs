/*
 * In Start, unless LevelSerializer reports deserializing, makes sure data points to an
 * AdditionalData instance, creating one if it is empty.
 */
using UnityEngine;

[AddComponentMenu("Storage/Tests/Additional Data Storage")]
public class AdditionalDataStorage : MonoBehaviour
{
	public AdditionalData data;
	
	void Start ()
	{
		if (LevelSerializer.IsDeserializing) {
			return;
		}
		if (data == null) {
			data = ScriptableObject.CreateInstance<AdditionalData>();
		}
	}
}
