// Stands in for NGUI's TweenAlpha: while enabled it moves the alpha of the widget or panel on its
// object from `from` to `to` over `duration` seconds of real time, then runs its onFinished list and
// disables itself.
using System.Collections.Generic;
using UnityEngine;

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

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
		if (factor < 1f) return;
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	void Sample()
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}
