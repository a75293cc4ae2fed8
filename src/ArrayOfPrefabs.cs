/*
 * Draws a "Hello" label centred between flexible spaces, turned red in Start unless deserializing;
 * prefabs and aTextAsset are only held as fields here.
 */
using UnityEngine;

public class ArrayOfPrefabs : MonoBehaviour
{
	public GUIStyle style;
	
	public Transform[] prefabs = null;

	public TextAsset aTextAsset = null;
	
	void Start ()
	{
		if (LevelSerializer.IsDeserializing) {
			return;
		}
		style.normal.textColor = Color.red;
	}
	
	void OnGUI ()
	{
		GUILayout.FlexibleSpace();
		GUILayout.Label("Hello", style);
		GUILayout.FlexibleSpace();
	}
}
