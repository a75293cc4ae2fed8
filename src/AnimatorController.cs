using UnityEngine;

/// <summary>
/// Plays its object's animation when the cut-scene asks for it (USPlayAnimationController).
/// </summary>
public class AnimatorController : MonoBehaviour {

	public void PlayAnim()
	{
		animation.Play();
	}
}
