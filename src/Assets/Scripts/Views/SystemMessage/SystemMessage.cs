/*
 * Shows a short message with text, colour and a positive or negative icon. Call Setup first, then
 * Play, which fades the message out and raises FadeComplete when it is gone.
 */
namespace BriroTia
{
	using System;
	using DG.Tweening;
	using UnityEngine;

	public class SystemMessage : MonoBehaviour
	{
		[SerializeField] private RagnaUIText messageLabel;
		[SerializeField] private CanvasGroup canvasGroup;
		[SerializeField] private GameObject positiveIcon;
		[SerializeField] private GameObject negativeIcon;
		[SerializeField] private float displayDuration = 2f;
		[SerializeField] private float fadeDuration = 0.5f;

		public event Action FadeComplete;

		public void Setup(string text, Color color, bool isPositive)
		{
			messageLabel.text = text;
			messageLabel.color = color;
			positiveIcon.SetActive(isPositive);
			negativeIcon.SetActive(!isPositive);
		}

		public void Play()
		{
			// Resets alpha to 1 on each Play, so a reused message becomes visible again. With the
			// defaults it stays 2 seconds, then fades over 0.5 seconds, for 2.5 seconds in total.
			canvasGroup.alpha = 1f;
			canvasGroup.DOFade(0f, fadeDuration).SetDelay(displayDuration).OnComplete(() =>
			{
				if (FadeComplete != null)
				{
					FadeComplete();
				}
			});
		}
	}
}
