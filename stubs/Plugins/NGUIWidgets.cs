// Stands in for NGUI's rectangles: UIRect (alpha, the parent rectangle, anchors), UIWidget (colour,
// alpha, size), UILabel (text), UISprite (fill amount) and UIPanel (alpha). Widgets are centred on
// their transform; nothing is drawn, the values are kept for the host to print.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	// One side of the rectangle tied to a target: relative 0 is the target's left or bottom edge,
	// 1 its right or top edge; absolute is added in pixels.
	[System.Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;

		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public abstract float alpha { get; set; }

	// The nearest rectangle above this one in the hierarchy.
	public UIRect parent
	{
		get
		{
			for (Transform t = transform.parent; t != null; t = t.parent)
			{
				UIRect r = t.GetComponent<UIRect>();
				if (r != null) return r;
			}
			return null;
		}
	}

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = t;
		rightAnchor.target = t;
		bottomAnchor.target = t;
		topAnchor.target = t;
		UpdateAnchors();
	}

	// Moves each anchored side to its target, in the space of this rectangle's parent.
	public void UpdateAnchors()
	{
		float left, bottom, right, top;
		GetLocalRect(out left, out bottom, out right, out top);
		left = Side(leftAnchor, true, left);
		right = Side(rightAnchor, true, right);
		bottom = Side(bottomAnchor, false, bottom);
		top = Side(topAnchor, false, top);
		SetLocalRect(left, bottom, right, top);
	}

	float Side(AnchorPoint a, bool horizontal, float current)
	{
		if (a.target == null) return current;
		Vector3 min = a.target.position, max = min;
		UIWidget w = a.target.GetComponent<UIWidget>();
		if (w != null) w.GetWorldCorners(out min, out max);
		if (transform.parent != null)
		{
			min = transform.parent.InverseTransformPoint(min);
			max = transform.parent.InverseTransformPoint(max);
		}
		float from = horizontal ? min.x : min.y, to = horizontal ? max.x : max.y;
		return Mathf.Lerp(Mathf.Min(from, to), Mathf.Max(from, to), a.relative) + a.absolute;
	}

	protected virtual void GetLocalRect(out float left, out float bottom, out float right, out float top)
	{
		left = right = transform.localPosition.x;
		bottom = top = transform.localPosition.y;
	}

	protected virtual void SetLocalRect(float left, float bottom, float right, float top)
	{
		transform.localPosition = new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, transform.localPosition.z);
	}

	// Anchored rectangles follow their targets every frame.
	protected virtual void Update()
	{
		if (leftAnchor.target != null || rightAnchor.target != null || bottomAnchor.target != null || topAnchor.target != null)
			UpdateAnchors();
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int width = 100;
	public int height = 100;

	public override float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	internal void GetWorldCorners(out Vector3 min, out Vector3 max)
	{
		Vector3 a = transform.TransformPoint(new Vector3(-width * 0.5f, -height * 0.5f, 0f));
		Vector3 b = transform.TransformPoint(new Vector3(width * 0.5f, height * 0.5f, 0f));
		min = new Vector3(Mathf.Min(a.x, b.x), Mathf.Min(a.y, b.y), Mathf.Min(a.z, b.z));
		max = new Vector3(Mathf.Max(a.x, b.x), Mathf.Max(a.y, b.y), Mathf.Max(a.z, b.z));
	}

	protected override void GetLocalRect(out float left, out float bottom, out float right, out float top)
	{
		Vector3 p = transform.localPosition;
		left = p.x - width * 0.5f;
		right = p.x + width * 0.5f;
		bottom = p.y - height * 0.5f;
		top = p.y + height * 0.5f;
	}

	protected override void SetLocalRect(float left, float bottom, float right, float top)
	{
		width = Mathf.RoundToInt(right - left);
		height = Mathf.RoundToInt(top - bottom);
		base.SetLocalRect(left, bottom, right, top);
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	[SerializeField] float mFillAmount = 1f;

	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}
}

public class UIPanel : UIRect
{
	[SerializeField] float mAlpha = 1f;

	public override float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}
}
