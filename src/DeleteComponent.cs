/*
 * On a fresh start, destroys the DeletedComponent on the same GameObject.
 */
using UnityEngine;

[AddComponentMenu("Storage/Tests/Delete Component")]
public class DeleteComponent : MonoBehaviour
{			
	void Start ()
	{
		if (LevelSerializer.IsDeserializing) {
			return;
		}
		Destroy(GetComponent<DeletedComponent>());
	}
}
