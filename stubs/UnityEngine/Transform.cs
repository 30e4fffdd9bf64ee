// Stand-in for the game engine's UnityEngine API (console, simulated time): Transform (hierarchy, local and world pose).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentT;
		internal List<Transform> children = new List<Transform>();
		Vector3 lp = Vector3.zero, ls = Vector3.one;
		Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }

		public Vector3 position
		{
			get { return parentT is null ? lp : parentT.TransformPoint(lp); }
			set { lp = parentT is null ? value : parentT.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentT is null ? lr : parentT.rotation * lr; }
			set { lr = parentT is null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		public Vector3 localEulerAngles
		{
			get { return lr.eulerAngles; }
			set { lr = Quaternion.Euler(value); }
		}

		public Vector3 lossyScale { get { return parentT is null ? ls : Vector3.Scale(parentT.lossyScale, ls); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = lp + lr * Vector3.Scale(ls, p);
			return parentT is null ? v : parentT.TransformPoint(v);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = Quaternion.Inverse(lr) * ((parentT is null ? p : parentT.InverseTransformPoint(p)) - lp);
			return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}

		public Vector3 TransformDirection(Vector3 d)
		{
			return rotation * d;
		}

		// Local space: moves along the object's own axes.
		public void Translate(Vector3 translation)
		{
			position += rotation * translation;
		}

		public void Rotate(Vector3 eulers)
		{
			Quaternion q = lr * Quaternion.Euler(eulers);
			float n = Mathf.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			lr = new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		// Setting keeps the world pose; moving under an inactive (or active) parent disables (or enables) the object.
		public Transform parent
		{
			get { return parentT; }
			set
			{
				if (ReferenceEquals(parentT, value) || ReferenceEquals(value, this))
					return;
				GameObject g = gameObject;
				bool was = g.activeInHierarchy;
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				Link(value);
				position = p;
				rotation = r;
				Vector3 ps = parentT is null ? Vector3.one : parentT.lossyScale;
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				Runner.ActiveChanged(g, was);
			}
		}

		internal void Link(Transform value)
		{
			parentT?.children.Remove(this);
			parentT = value;
			value?.children.Add(this);
		}

		internal void CopyLocal(Transform src, Transform parent)
		{
			lp = src.lp;
			lr = src.lr;
			ls = src.ls;
			Link(parent);
		}

		public Transform root { get { return parentT is null ? this : parentT.root; } }

		/// <summary>
		/// A copy of the child list is enumerated, so children reparented during a foreach are all
		/// still visited; Unity reads the live children by index, so reparenting inside the loop
		/// skips some.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}
}
