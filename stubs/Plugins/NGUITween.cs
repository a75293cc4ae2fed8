// Stands in for NGUI's TweenAlpha: while enabled it moves the alpha of the widget or panel on its
// object from `from` to `to` over `duration` seconds of real time, then disables itself.
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;

	float factor;

	public void ResetToBeginning()
	{
		factor = 0f;
		Sample();
	}

	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		factor = duration > 0f ? Mathf.Clamp01(factor + RealTime.deltaTime / duration) : 1f;
		Sample();
		if (factor >= 1f) enabled = false;
	}

	void Sample()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}
