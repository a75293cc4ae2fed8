// Stands in for NGUI's UIGrid (lays its active children out in cells) and UIScrollView (its
// content back at the start position).
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Children on one line before the next line starts below; 0 keeps them all on one line.
	public int maxPerLine = 0;

	public void Reposition()
	{
		int i = 0;
		foreach (Transform child in transform)
		{
			if (!child || !child.gameObject.activeSelf) continue;
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			child.localPosition = new Vector3(cellWidth * x, cellHeight * -y, child.localPosition.z);
			++i;
		}
	}
}

public class UIScrollView : MonoBehaviour
{
	bool startKept;
	Vector3 startPosition;

	void Awake()
	{
		KeepStart();
	}

	void KeepStart()
	{
		if (startKept) return;
		startKept = true;
		startPosition = transform.localPosition;
	}

	public void ResetPosition()
	{
		KeepStart();
		transform.localPosition = startPosition;
	}
}
