// Stand-in for the engine's Transform: the hierarchy (children in order) and local and world
// position, rotation and scale as plain math.
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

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
			set { SetParent(value, true); }
		}

		public void SetParent(Transform newParent) { SetParent(newParent, true); }

		public void SetParent(Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) { position = pos; rotation = rot; }
			Engine.Refresh(gameObject);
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

		public bool IsChildOf(Transform other)
		{
			for (Transform t = this; t != null; t = t.parentTransform) if (t == other) return true;
			return false;
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale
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
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			Vector3 s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : local.x / s.x, s.y == 0 ? 0 : local.y / s.y, s.z == 0 ? 0 : local.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public void Translate(Vector3 t) { Translate(t, Space.Self); }

		public void Translate(Vector3 t, Space space) { position += space == Space.Self ? rotation * t : t; }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }

		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }

		public void Rotate(float x, float y, float z) { Rotate(new Vector3(x, y, z), Space.Self); }

		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}

		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 point) { LookAt(point, Vector3.up); }

		public void LookAt(Vector3 point, Vector3 up)
		{
			Vector3 dir = point - position;
			if (dir != Vector3.zero) rotation = Quaternion.LookRotation(dir, up);
		}
	}
}
