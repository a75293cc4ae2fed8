// Stand-in for the engine's Transform: the hierarchy (children in order) and local and world
// position, rotation and scale as plain math.
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			// Keeps world position and rotation but leaves localScale as it was, whereas Unity's
			// parent setter also keeps world scale.
			set
			{
				Vector3 pos = position; Quaternion rot = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = pos; rotation = rot;
				Engine.Refresh(gameObject);
			}
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		internal Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}



		public void Rotate(Vector3 euler) { localRotation = localRotation * Quaternion.Euler(euler); }

		public void LookAt(Transform target)
		{
			Vector3 dir = target.position - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir);
		}
	}
}
