// Stand-in for Unity (UnityEngine): Transform hierarchy with real position/rotation/scale math, RectTransform; not the real engine.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp;
		internal Quaternion lr = Quaternion.identity;
		internal Vector3 ls = Vector3.one;

		internal RectTransform ToRect()
		{
			var r = new RectTransform { gameObject = gameObject, _parent = _parent, children = children, lp = lp, lr = lr, ls = ls };
			var go = gameObject;
			go.components[go.components.IndexOf(this)] = r;
			if (_parent != null) _parent.children[_parent.children.IndexOf(this)] = r;
			foreach (var c in children) c._parent = r;
			destroyed = true;
			return r;
		}

		public Transform parent { get => _parent; set => SetParent(value, true); }
		public Transform root => _parent == null ? this : _parent.root;
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		/// <summary>
		/// The enumerator walks a copy of the children taken when it starts, so adding or removing
		/// children during a foreach doesn't change the walk. Unity's enumerator reads the live
		/// child list by index.
		/// </summary>
		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if ((object)p == _parent) return;
			Vector3 wp = position, ws = lossyScale;
			Quaternion wr = rotation;
			bool was = gameObject.activeInHierarchy;
			if (_parent != null) { gameObject.sceneHandle = root.gameObject.sceneHandle; _parent.children.Remove(this); }
			_parent = p;
			p?.children.Add(this);
			if (worldPositionStays)
			{
				position = wp;
				rotation = wr;
				var ps = p == null ? Vector3.one : p.lossyScale;
				ls = new Vector3(ps.x == 0 ? ws.x : ws.x / ps.x, ps.y == 0 ? ws.y : ws.y / ps.y, ps.z == 0 ? ws.z : ws.z / ps.z);
			}
			Engine.ActiveChanged(gameObject, was);
		}

		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				var found = t.children.Find(c => c.name == part);
				// a placeholder holds the child its prefab would (a blank one)
				if (found == null && t.gameObject.isPlaceholder) found = Engine.BlankChild(t, part);
				if ((t = found) == null) return null;
			}
			return t;
		}
		/// <summary>
		/// A root object always reports index 0 in this stub, while Unity gives its place among the
		/// scene's root objects.
		/// </summary>
		public int GetSiblingIndex() => _parent == null ? 0 : _parent.children.IndexOf(this);
		public void SetSiblingIndex(int index)
		{
			// On a root object, SetSiblingIndex does nothing here, and so do SetAsFirstSibling and
			// SetAsLastSibling. In Unity these reorder the scene's root objects.
			if (_parent == null) return;
			_parent.children.Remove(this);
			_parent.children.Insert(Mathf.Clamp(index, 0, _parent.children.Count), this);
		}
		public void SetAsFirstSibling() => SetSiblingIndex(0);
		public void SetAsLastSibling() => SetSiblingIndex(int.MaxValue);

		public Vector3 localPosition { get => lp; set => lp = value; }
		public Quaternion localRotation { get => lr; set => lr = value; }
		public Vector3 localScale { get => ls; set => ls = value; }
		public Vector3 localEulerAngles { get => lr.eulerAngles; set => lr = Quaternion.Euler(value); }
		public Vector3 position
		{
			get => _parent == null ? lp : _parent.TransformPoint(lp);
			set => lp = _parent == null ? value : _parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get => _parent == null ? lr : _parent.rotation * lr;
			set => lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
		}
		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
		public Vector3 lossyScale => _parent == null ? ls : Vector3.Scale(_parent.lossyScale, ls);
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 right => rotation * Vector3.right;
		public Vector3 up => rotation * Vector3.up;

		public Vector3 TransformPoint(Vector3 p)
		{
			var l = lp + lr * Vector3.Scale(ls, p);
			return _parent == null ? l : _parent.TransformPoint(l);
		}
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			var w = _parent == null ? p : _parent.InverseTransformPoint(p);
			var v = Quaternion.Inverse(lr) * (w - lp);
			return new Vector3(ls.x == 0 ? 0 : v.x / ls.x, ls.y == 0 ? 0 : v.y / ls.y, ls.z == 0 ? 0 : v.z / ls.z);
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			var q = Quaternion.Euler(eulers);
			if (relativeTo == Space.Self) lr = lr * q;
			else rotation = q * rotation;
		}
		public void LookAt(Transform target) => LookAt(target.position, Vector3.up);
		public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
		public void LookAt(Vector3 worldPosition, Vector3 worldUp)
		{
			var d = worldPosition - position;
			if (d != Vector3.zero) rotation = Quaternion.LookRotation(d, worldUp);
		}
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100), pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchoredPosition { get => new Vector2(lp.x, lp.y); set => lp = new Vector3(value.x, value.y, lp.z); }
		public Vector3 anchoredPosition3D { get => lp; set => lp = value; }
		public Rect rect
		{
			get
			{
				var ps = _parent is RectTransform p ? p.rect.size : Vector2.zero;
				var size = sizeDelta + Vector2.Scale(anchorMax - anchorMin, ps);
				return new Rect(-pivot.x * size.x, -pivot.y * size.y, size.x, size.y);
			}
		}
	}

	public static class RectTransformUtility
	{
		public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint) => rect.rect.Contains(rect.InverseTransformPoint(screenPoint));
	}
}
