/*
 * Rotates a transform back and forth with a looping DOTween sequence and pauses after a set number
 * of swings. Init builds the sequence once. Its completion callback restarts it, counts swings,
 * and uses Invoke to call Activate after the pause. When activateOnStart is off, Init leaves the
 * sequence paused until Activate is called. Desactivate resets the rotation, pauses the sequence
 * and cancels any pending resume.
 */
using DG.Tweening;
using UnityEngine;

public class BoomerangEffect : MonoBehaviour
{
	[SerializeField]
	private bool activateOnStart;

	[SerializeField]
	private Transform goToAnimate;

	[SerializeField]
	private Vector3 startRotation;

	[SerializeField]
	private Vector3 endRotation;

	[SerializeField]
	private Vector3 initialRotation;

	[SerializeField]
	private int animationAmountBeforePause = 2;

	[SerializeField]
	private float pauseTime = 2;

	[SerializeField]
	private float timeAnimation = 1;

	private Sequence sequence;

	private int currentAnimationSequence;

	private bool isInit;

	// Start is called before the first frame update
	public void Start()
	{
		if (activateOnStart)
		{
			Init();
		}
	}

	public void Init()
	{
		if (!isInit)
		{
			currentAnimationSequence = 0;
			sequence = DOTween.Sequence();

			if (goToAnimate != null)
			{
				sequence.Append(goToAnimate.DORotate(startRotation, timeAnimation));
				sequence.Append(goToAnimate.DORotate(endRotation, timeAnimation));
				sequence.OnComplete(() =>
				{
					sequence.Restart(false);
					this.currentAnimationSequence++;
					// Example: with the default of 2, the sequence pauses after every second full
					// swing and resumes pauseTime seconds later.
					if (this.currentAnimationSequence >= animationAmountBeforePause)
					{
						this.currentAnimationSequence = 0;
						sequence.Pause();
						this.Invoke("Activate", pauseTime);
					}
				});
			}

			isInit = true;

			if (!activateOnStart)
			{
				sequence.Pause();
			}
		}
	}

	public void Activate()
	{
		sequence.Play();
	}

	public void Desactivate()
	{
		goToAnimate.eulerAngles = initialRotation;
		sequence.Pause();
		CancelInvoke("Activate");
	}
}
