// Stand-in for Unity's Transform: a parent/child hierarchy with local position, rotation (Euler
// angles) and scale, and world values computed through the parents.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 localScl = Vector3.one;
		Vector3 localEuler;

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT) return;
			Vector3 wp = position, ws = lossyScale, we = eulerAngles;
			bool wasActive = go.activeInHierarchy;
			if (parentT != null) parentT.children.Remove(this);
			parentT = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				if (p == null) { localPos = wp; localScl = ws; localEuler = we; }
				else
				{
					Vector3 ps = p.lossyScale;
					localPos = Div(Quaternion.Inverse(p.rotation) * (wp - p.position), ps);
					localScl = Div(ws, ps);
					localEuler = we - p.eulerAngles;
				}
			}
			Engine.HierarchyChanged(go, wasActive);
		}

		static Vector3 Div(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public IEnumerator GetEnumerator() { return new List<Transform>(children).GetEnumerator(); }

		public Transform Find(string n)
		{
			Transform cur = this;
			foreach (string part in n.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in cur.children)
					if (c.go.name == part && !c.destroyed) { next = c; break; }
				if (next == null) return null;
				cur = next;
			}
			return cur;
		}

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return localScl; } set { localScl = value; } }
		public Vector3 localEulerAngles { get { return localEuler; } set { localEuler = value; } }
		public Quaternion localRotation { get { return Quaternion.Euler(localEuler); } set { localEuler = value.eulerAngles; } }

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScl : Vector3.Scale(parentT.lossyScale, localScl); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { eulerAngles = value.eulerAngles; }
		}
		public Vector3 eulerAngles
		{
			// In this stub the world angles are the parent's angles plus the local ones, added
			// axis by axis; Unity composes the rotations as quaternions, so the results differ
			// once rotations about different axes are nested.
			get { return parentT == null ? localEuler : parentT.eulerAngles + localEuler; }
			set { localEuler = parentT == null ? value : value - parentT.eulerAngles; }
		}
		public Vector3 position
		{
			get { return parentT == null ? localPos : parentT.TransformPoint(localPos); }
			set { localPos = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p) { return Div(Quaternion.Inverse(rotation) * (p - position), lossyScale); }
		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Moves along the object's own axes (Unity's Space.Self), by world units.</summary>
		public void Translate(Vector3 translation) { position = position + TransformDirection(translation); }

		/// <summary>
		/// Adds the angles to the local Euler angles; Unity's Rotate multiplies the local rotation
		/// by Quaternion.Euler(eulers), which gives a different result when more than one axis
		/// turns.
		/// </summary>
		public void Rotate(Vector3 eulers) { localEuler = localEuler + eulers; }

		internal override Component CloneFor(GameObject target)
		{
			Transform c = target.transform;
			c.localPos = localPos;
			c.localScl = localScl;
			c.localEuler = localEuler;
			return c;
		}
	}
}
