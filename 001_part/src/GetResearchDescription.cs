using UnityEngine;

/// <summary>
/// A research of the research tree or a part of the assembly screen. Only the members the scripts
/// call so far; the rest comes later.
/// </summary>
public class GetResearchDescription : MonoBehaviour {

	public void resetPart()
	{
	}
}
