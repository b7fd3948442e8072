/*
 * Plays queued quest-progress pop-ups one after another. Each request holds a quest VO and the
 * progress count to start from. Display adds it to a queue and starts processing only if no
 * sequence is playing. Each pop-up slides in, fills the slider to the quest's current progress,
 * then slides out, and its OnComplete pulls the next entry. Start must run before Display, since
 * it creates the queue and the first sequence.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


namespace BriroTia
{
    /// <summary>
    /// One queued request: the quest and the raw progress count the slider animates up from.
    /// </summary>
    struct QuestProgressInfos
    {
        public QuestProgressVO Data;
        public float ProgressValue;

        public QuestProgressInfos(QuestProgressVO data, float progressValue)
        {
            Data = data;
            ProgressValue = progressValue;
        }
    }

    public class QuestProgress : MonoBehaviour
    {
        [SerializeField] private RagnaUIText questTitleLabel;
        [SerializeField] private Slider slider;
        [SerializeField] private Image sliderFill;
        [SerializeField] private RagnaUIText sliderLabel;

        [SerializeField] private Color[] sliderColors;

        private RectTransform questProgressRectTransform;
        private Sequence displaySequence;
        private Queue<QuestProgressInfos> progressQueue;

        void Start()
        {
            questProgressRectTransform = GetComponent<RectTransform>();
            // Moves the panel up by its own height, which is the hidden spot that each pop-up
            // slides in from and back to.
            questProgressRectTransform.anchoredPosition = new Vector2(0.0f, questProgressRectTransform.sizeDelta.y);
            // An empty sequence here lets the first Display call IsPlaying without a null check.
            displaySequence = DOTween.Sequence();
            progressQueue = new Queue<QuestProgressInfos>();
        }

        public void Display(QuestProgressVO questProgressVO, float initialProgressvalue)
        {
            progressQueue.Enqueue(new QuestProgressInfos(questProgressVO, initialProgressvalue));

            // If a sequence is running, the new entry waits; that sequence's OnComplete will reach
            // it through ProcessQueue.
            if (!displaySequence.IsPlaying())
            {
                ProcessQueue();
            }
        }
        private void ProcessQueue()
        {
            // When the queue is empty nothing is started, so the next Display call restarts
            // processing.
            if (progressQueue.Count > 0)
            {
                var currentQuestProgress = progressQueue.Dequeue();
                var currentQuestProgressVO = currentQuestProgress.Data;
                var currentProgressValue = currentQuestProgress.ProgressValue;

                var targetValue = (float) currentQuestProgressVO.ProgressValue / (float) currentQuestProgressVO.TargetValue;

                questTitleLabel.text = currentQuestProgressVO.Name.ToLocalizedString();
                // The start value is a raw count, so it is divided by the target. For example,
                // starting at 2 with target 10 and current progress 5, the bar goes from 0.2 to
                // 0.5.
                slider.value = currentProgressValue / currentQuestProgressVO.TargetValue;
                // sliderColors needs two entries: index 1 for a completed quest and index 0
                // otherwise.
                sliderFill.color = currentQuestProgressVO.Status == QuestStatus.Completed ? sliderColors[1] : sliderColors[0];
                sliderLabel.text = String.Format("{0}/{1}", currentProgressValue, currentQuestProgressVO.TargetValue);

                var defaultPosition = Vector2.zero;
                displaySequence = DOTween.Sequence()
                    .Append(questProgressRectTransform.DOAnchorPos(defaultPosition, 0.75f, false));


                displaySequence.Append(slider.DOValue(targetValue, 1.0f)
                    .OnUpdate(() => {
                        // Each frame the label shows the slider value turned back into a count,
                        // rounded up, so in the example it counts from "2/10" to "5/10".
                        sliderLabel.text = String.Format("{0}/{1}", Mathf.CeilToInt(slider.value * currentQuestProgressVO.TargetValue), currentQuestProgressVO.TargetValue);
                    }).OnStart(() =>
                {
                    // Two yoyo loops of 0.25 seconds flash the fill to white and back when the
                    // fill starts.
                    sliderFill.DOColor(Color.white, 0.25f).SetLoops(2, LoopType.Yoyo);
                }))
                .Append(questProgressRectTransform.DOAnchorPos(new Vector2(0.0f, questProgressRectTransform.sizeDelta.y), 0.75f, false)
                    .SetDelay(0.5f));

                // Chaining through OnComplete keeps pop-ups from overlapping: the next one starts
                // only after this one has slid out.
                displaySequence.OnComplete(() => { ProcessQueue(); });
            }
        }

    }
}
