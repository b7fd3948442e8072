/*
 * Pooled damage or label text that drifts upward and fades out. Each Init overload parents the
 * text, sets its content, and starts a DOTween sequence that returns the object to its pool when
 * it ends. Reset, run by the pool on reuse, detaches the object and restores a neutral position
 * and colour.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace BriroTia
{
	public class FloatingText : MonoBehaviour
	{
		[SerializeField]
		private RagnaUIText label;
		[SerializeField]
		private RectTransform container;

		[Inject]
		private FloatingText.Pool floatingTextPool;

		Sequence sequence;
		/// <summary>
		/// Shows |value|, green for positive and red for zero or negative. For example, -5 is shown
		/// as a red "5".
		/// </summary>
		public void Init(Vector2 position, Transform parent, float value, Vector3 size)
		{
			transform.SetParent(parent, false);
			container.anchoredPosition = position;
			label.text = Mathf.Abs(value).ToString();
			label.color = (value > 0) ? Color.green : Color.red;
			label.transform.localScale = size;
			sequence = DOTween.Sequence();
			// Random.Range with int arguments yields -20..19 for x and 50..69 for the rise. The x
			// target is absolute rather than relative to the start.
			sequence.Append(container.DOAnchorPos(new Vector2(Random.Range(-20, 20), container.anchoredPosition.y + Random.Range(50, 70)), 0.5f));
			// The fade is joined to the move but delayed 0.2s, so the text starts fading
			// mid-flight and finishes after 0.7s in total.
			sequence.Join(DOTween.To(() => { return label.color; }, x => { label.color = x; }, new Color(label.color.r, label.color.g, label.color.b, 0), 0.5f).SetDelay(0.2f));
			sequence.OnComplete(() => { floatingTextPool.Despawn(this); });
			sequence.Play();
		}

		public void Init(Vector2 position, Transform parent, string value, Color color, Vector3 size)
		{
			transform.SetParent(parent, false);
			// This overload sets the container's world position, unlike the anchored position used
			// by the numeric overload.
			container.transform.position = position;
			label.text = value;
			label.color = color;
			label.transform.localScale = size;
			sequence = DOTween.Sequence();
			sequence.Append(container.DOAnchorPos(new Vector2(Random.Range(-20, 20), container.anchoredPosition.y + Random.Range(50, 70)), 0.5f));
			sequence.Join(DOTween.To(() => { return label.color; }, x => { label.color = x; }, new Color(label.color.r, label.color.g, label.color.b, 0), 0.5f).SetDelay(0.2f));
			sequence.OnComplete(() => { floatingTextPool.Despawn(this); });
			sequence.Play();
		}

		private void Reset()
		{
			transform.SetParent(null, false);
			container.anchoredPosition = Vector2.zero;
			label.color = Color.white;
		}

		public class Pool : MonoMemoryPool<FloatingText>
		{
			/// <summary>
			/// Runs when the pool hands out an object, clearing state left by the previous use.
			/// </summary>
			protected override void Reinitialize(FloatingText obj)
			{
				obj.Reset();
			}
		}
	}
}
