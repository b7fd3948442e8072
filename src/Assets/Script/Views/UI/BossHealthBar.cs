/*
 * Health bar bound to one item's IDefensiveComponent. Init subscribes to its hit and destroy
 * events, fills the slider and docks the given marker at the icon slot. Each hit reveals the bar
 * if hidden and flashes it white and back to the configured colour. LateUpdate copies Amount /
 * MaximumAmount into the slider every frame and hides the bar once that ratio reaches zero. When
 * the component is destroyed, any flash is finished and both handlers are removed.
 */
using Zendenor;
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Graphic = UnityEngine.UI.Graphic;
namespace BriroTia
{
	public class BossHealthBar : MonoBehaviour
	{
		[SerializeField]
		private float minValue;

		[SerializeField]
		private float maxValue;

		[SerializeField]
		private Slider slider;

		[SerializeField]
		private Image bar;

		[SerializeField]
		private Image background;

		[SerializeField]
		private Color color;

		[SerializeField]
		private RectTransform rectTransform;

		[SerializeField]
		private RectTransform iconPosition;

		private IDefensiveComponent defensiveComponent;

		/// <summary>
		/// False until Init, so LateUpdate reads no component before one is bound.
		/// </summary>
		private bool isInit;

		private Tweener tweener;

		//init the full life bar
		public void Init(BaseItemAI item, GameObject marker)
		{
            tweener = null;
			isInit = true;
			defensiveComponent = item.GetComponent<IDefensiveComponent>();
			defensiveComponent.OnReceived += DefensiveComponent_OnReceived;
			defensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;
			// LateUpdate replaces this with the current health ratio on the next frame.
			slider.value = maxValue;
			marker.transform.SetParent(iconPosition.transform, worldPositionStays: false);
			marker.transform.localPosition = Vector3.zero;
			bar.color = color;
		}

		private void DefensiveComponent_OnDestroyed(object sender, EventArgs e)
		{
			if (tweener != null)
			{
				TweenExtensions.Complete(tweener);
			}
			defensiveComponent.OnReceived -= DefensiveComponent_OnReceived;
			defensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
		}

		private void DefensiveComponent_OnReceived(object sender, ReceiverComponentEventArgs e)
		{
			if (!base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(value: true);
			}
			// Completing the running flash snaps it to its end and also runs its OnComplete, so
			// flashes never overlap.
			if (tweener != null)
			{
				TweenExtensions.Complete(tweener);
			}
			// Flash: 0.05 toward white, then 0.05 back to color; only the first tween is tracked
			// in tweener.
			tweener = TweenSettingsExtensions.OnComplete(ShortcutExtensions46.DOColor(bar, Color.white, 0.05f), delegate
			{
				ShortcutExtensions46.DOColor(bar, color, 0.05f);
				tweener = null;
			});
		}

		private void LateUpdate()
		{
			
			if (isInit)
			{
				// For example, 250 of 1000 gives 0.25; at zero the object hides, and a later hit
				// re-activates it.
				float healthRatio = defensiveComponent.Amount / defensiveComponent.MaximumAmount;
				slider.value = healthRatio;
				if (healthRatio <= 0f)
				{
					base.gameObject.SetActive(value: false);
				}
			}
		}
	}
}
