// Stands in for NGUI's UIButton (a click runs its onClick list while the button is enabled),
// UIButtonActivate (a click sets a target active or inactive) and EventDelegate (a method of a
// target behaviour, called by name with optional arguments).
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set { mIsEnabled = value; }
	}

	// The click arrives as the OnClick message.
	public void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick()
	{
		if (target != null) NGUITools.SetActive(target, state);
	}
}

[System.Serializable]
public class EventDelegate
{
	public MonoBehaviour target;
	public string methodName;
	public object[] arguments;

	public EventDelegate(MonoBehaviour target, string methodName, params object[] arguments)
	{
		this.target = target;
		this.methodName = methodName;
		this.arguments = arguments;
	}

	public void Execute()
	{
		if (!target) return;
		int count = arguments == null ? 0 : arguments.Length;
		for (System.Type t = target.GetType(); t != null; t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == methodName && m.GetParameters().Length == count)
				{
					m.Invoke(target, count == 0 ? null : arguments);
					return;
				}
			}
		}
		Debug.LogError("EventDelegate: " + target.GetType().Name + " has no method " + methodName);
	}

	public static void Execute(List<EventDelegate> list)
	{
		foreach (EventDelegate d in list.ToArray()) d.Execute();
	}
}
