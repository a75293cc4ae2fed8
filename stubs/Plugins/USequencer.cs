// Stands in for uSequencer: USSequencer plays a timeline of USEventBase components found on it and
// its children, firing each at its fire time and processing the fired ones every frame until the
// sequence's duration is over; USequencerEventAttribute names an event type in the editor menu.
using System.Collections.Generic;
using UnityEngine;

public class USSequencer : MonoBehaviour
{
	public float Duration = 10f;

	bool playing;
	float runningTime;
	List<USEventBase> waiting = new List<USEventBase>();
	List<USEventBase> fired = new List<USEventBase>();

	public void Play()
	{
		if (playing) return;
		playing = true;
		runningTime = 0f;
		waiting = new List<USEventBase>(GetComponentsInChildren<USEventBase>());
		fired.Clear();
	}

	void Update()
	{
		if (!playing) return;
		runningTime += Time.deltaTime;
		foreach (USEventBase e in waiting.ToArray())
		{
			if (e.FireTime > runningTime) continue;
			waiting.Remove(e);
			fired.Add(e);
			e.FireEvent();
		}
		foreach (USEventBase e in fired) e.ProcessEvent(runningTime - e.FireTime);
		if (runningTime >= Duration) playing = false;
	}
}

public abstract class USEventBase : MonoBehaviour
{
	public float FireTime;

	public abstract void FireEvent();

	// Called each frame after the event fired, with the time since it fired.
	public abstract void ProcessEvent(float runningTime);
}

[System.AttributeUsage(System.AttributeTargets.Class)]
public class USequencerEventAttribute : System.Attribute
{
	public USequencerEventAttribute(string eventPath) { }
}
