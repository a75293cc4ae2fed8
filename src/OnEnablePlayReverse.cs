/*
 * Rewinds an alpha tween on each enable.
 */
using UnityEngine;

public class OnEnablePlayReverse : MonoBehaviour {

	[SerializeField]
	private TweenAlpha tween;
	private float alpha;

	// Use this for initialization
	void Awake () {
		// Awake runs before the first OnEnable, so the saved alpha is set before any reset uses
		// it.
		alpha = tween.gameObject.GetComponent<UISprite>().alpha;
	}

	private void OnEnable()
	{
		tween.ResetToBeginning();
		tween.gameObject.GetComponent<UISprite>().alpha = alpha;
	}
}
