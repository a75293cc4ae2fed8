/*
 * Empty component with no behaviour; DeleteComponent destroys it in Start.
 */
using UnityEngine;

[AddComponentMenu("Storage/Tests/Deleted Component")]
public class DeletedComponent : MonoBehaviour
{ 
}
