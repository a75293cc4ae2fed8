// Stands in for NGUI's helpers: NGUITools (SetActive, AddChild), NGUIMath
// (CalculateAbsoluteWidgetBounds), UICamera (lastHit, the object last clicked) and RealTime.
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go) go.SetActive(state);
	}

	// A copy of the prefab, placed at the parent's origin and active.
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		go.SetActive(true);
		return go;
	}
}

public static class NGUIMath
{
	// World-space bounds of the active widgets under trans (a point at trans when there are none).
	public static Bounds CalculateAbsoluteWidgetBounds(Transform trans)
	{
		UIWidget[] widgets = trans.GetComponentsInChildren<UIWidget>();
		if (widgets.Length == 0) return new Bounds(trans.position, Vector3.zero);
		Vector3 min, max;
		widgets[0].GetWorldCorners(out min, out max);
		Bounds b = new Bounds(min, Vector3.zero);
		foreach (UIWidget w in widgets)
		{
			w.GetWorldCorners(out min, out max);
			b.Encapsulate(min);
			b.Encapsulate(max);
		}
		return b;
	}
}

public class UICamera : MonoBehaviour
{
	// Set by the host for each click, before the OnClick message.
	public static RaycastHit lastHit;
}

public static class RealTime
{
	// Frame time that Time.timeScale does not change.
	public static float deltaTime { get { return Time.unscaledDeltaTime; } }
}
