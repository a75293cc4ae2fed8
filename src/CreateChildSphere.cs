/*
 * On a fresh start, spawns prefab 3 units from this object in a random direction with 40% chance,
 * and parents it here.
 */
using UnityEngine;

public class CreateChildSphere : MonoBehaviour
{
	public Transform prefab = null;

	/// <summary>
	/// Runs once, before the first use of the class, and registers this type with DelegateSupport
	/// for string, bool and Transform function types.
	/// </summary>
	static CreateChildSphere ()
	{
		DelegateSupport.RegisterFunctionType<CreateChildSphere, string>();
		DelegateSupport.RegisterFunctionType<CreateChildSphere, bool>();
		DelegateSupport.RegisterFunctionType<CreateChildSphere, Transform>();
	}

	void Start ()
	{
		if (LevelSerializer.IsDeserializing) {
			return;
		}
		if (Random.value < 0.4) {
			Transform xObject = Object.Instantiate(prefab, transform.position + Random.onUnitSphere*3, Quaternion.identity) as Transform;
			xObject.parent = transform;
		}
	}
}
