// Stand-in for Unity (UnityEngine.UI): selectable controls that keep their state and raise their events; not the real engine.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour
	{
		public bool interactable { get; set; } = true;
		public bool IsInteractable() => interactable;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
	}

	public class Slider : Selectable
	{
		public class SliderEvent : UnityEvent<float> { }
		float current;
		RectTransform fill;
		public SliderEvent onValueChanged { get; set; } = new SliderEvent();

		// A slider from a scene holds its fill image: a blank "Fill" child when none was given.
		public RectTransform fillRect
		{
			get
			{
				if (fill == null)
				{
					var go = new GameObject("Fill", typeof(RectTransform), typeof(Image));
					go.transform.SetParent(transform, false);
					fill = (RectTransform)go.transform;
				}
				return fill;
			}
			set => fill = value;
		}

		public float value
		{
			get => current;
			set
			{
				float v = Mathf.Clamp01(value);
				if (v == current) return;
				current = v;
				onValueChanged.Invoke(v);
			}
		}
	}

	public class ScrollRect : UIBehaviour
	{
		public RectTransform content;
		public bool vertical = true;
		public float horizontalNormalizedPosition { get; set; }
		public float verticalNormalizedPosition { get; set; }
	}
}
