// Stand-in for EnhancedScroller (EnhancedUI.EnhancedScroller, the studio's version taking Zenject factories): asks its delegate for every cell and stacks them top down, drawing nothing; not the real plug-in.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace EnhancedUI.EnhancedScroller
{
	public interface IEnhancedScrollerDelegate
	{
		int GetNumberOfCells(EnhancedScroller scroller);
		float GetCellViewSize(EnhancedScroller scroller, int dataIndex);
		EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
	}

	public class EnhancedScrollerCellView : MonoBehaviour
	{
		internal Factory<EnhancedScrollerCellView> factory;
	}

	[RequireComponent(typeof(ScrollRect))]
	public class EnhancedScroller : MonoBehaviour
	{
		readonly List<EnhancedScrollerCellView> activeCells = new List<EnhancedScrollerCellView>();
		readonly List<EnhancedScrollerCellView> recycledCells = new List<EnhancedScrollerCellView>();

		public IEnhancedScrollerDelegate Delegate { get; set; }
		public ScrollRect ScrollRect => GetComponent<ScrollRect>();
		/// <summary>
		/// Setting ScrollPosition here only stores the number; in EnhancedScroller it scrolls the
		/// ScrollRect to that position.
		/// </summary>
		public float ScrollPosition { get; set; }

		RectTransform Container
		{
			get
			{
				var scrollRect = ScrollRect;
				if (scrollRect.content == null)
				{
					var go = new GameObject("Container", typeof(RectTransform));
					go.transform.SetParent(transform, false);
					scrollRect.content = (RectTransform)go.transform;
				}
				return scrollRect.content;
			}
		}

		public EnhancedScrollerCellView GetCellView(Factory<EnhancedScrollerCellView> cellFactory)
		{
			var cell = recycledCells.Find(c => c != null && c.factory == cellFactory);
			if (cell != null) recycledCells.Remove(cell);
			else
			{
				cell = cellFactory.Create();
				cell.factory = cellFactory;
			}
			return cell;
		}

		public void HideCells()
		{
			foreach (var cell in activeCells)
			{
				if (cell == null) continue;
				cell.gameObject.SetActive(false);
				recycledCells.Add(cell);
			}
			activeCells.Clear();
		}

		public void ReloadData()
		{
			HideCells();
			var container = Container;
			float offset = 0f;
			int count = Delegate.GetNumberOfCells(this);
			for (int i = 0; i < count; i++)
			{
				float size = Delegate.GetCellViewSize(this, i);
				var cell = Delegate.GetCellView(this, i, i);
				cell.transform.SetParent(container, false);
				cell.transform.SetAsLastSibling();
				if (cell.transform is RectTransform rt)
				{
					rt.sizeDelta = new Vector2(rt.sizeDelta.x, size);
					rt.anchoredPosition = new Vector2(rt.anchoredPosition.x, -offset - size * 0.5f);
				}
				offset += size;
				cell.gameObject.SetActive(true);
				activeCells.Add(cell);
			}
			container.sizeDelta = new Vector2(container.sizeDelta.x, offset);
		}
	}
}
