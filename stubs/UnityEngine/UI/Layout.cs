// Stand-in for Unity (UnityEngine.UI): layout and canvas-group components holding their settings (no layout is computed); not the real engine.
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public class RectOffset
	{
		public int left, right, top, bottom;
	}

	public sealed class CanvasGroup : Behaviour
	{
		float a = 1f;
		public float alpha { get => a; set => a = Mathf.Clamp01(value); }
	}
}

namespace UnityEngine.UI
{
	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
		public void SetLayoutHorizontal() { }
		public void SetLayoutVertical() { }
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
	}

	public class HorizontalLayoutGroup : HorizontalOrVerticalLayoutGroup { }
	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup { }

	public class ContentSizeFitter : UIBehaviour
	{
		public void SetLayoutHorizontal() { }
		public void SetLayoutVertical() { }
	}

	public class LayoutElement : UIBehaviour
	{
		public float minWidth { get; set; } = -1f;
		public float minHeight { get; set; } = -1f;
		public float preferredWidth { get; set; } = -1f;
		public float preferredHeight { get; set; } = -1f;
	}

	public static class LayoutRebuilder
	{
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which recomputes the layout at once.
		/// </summary>
		public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
		public static void MarkLayoutForRebuild(RectTransform rect) { }
	}
}
