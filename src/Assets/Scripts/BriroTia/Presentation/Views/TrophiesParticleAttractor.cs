/*
 * Animates a change in trophies. It reads the last-shown and the current counts from PlayerModel
 * and records the current one as shown. It plays trophy particles toward the target only when the
 * count rose, and it tweens the label from the old value to the new one, up or down, over
 * countDuration.
 */
using DG.Tweening;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class TrophiesParticleAttractor : MonoBehaviour
    {
        [Inject] private PlayerModel playerModel;

        [SerializeField] private ParticleAttractor attractor;
        [SerializeField] private RectTransform target;
        [SerializeField] private Canvas canvas;
        [SerializeField] private Transform fromParticlePosition;
        [SerializeField] private RagnaUIText trophiesLabel;
        [SerializeField] private float countDuration = 1f;

        public void ActivateTrophiesUpdate()
        {
            int oldTrophies = playerModel.OldTrophiesCount;
            int newTrophies = playerModel.TrophiesCount;
            // Stored before animating, so a repeat call with no new trophies shows no gain again.
            playerModel.OldTrophiesCount = newTrophies;
            if (newTrophies > oldTrophies)
            {
                var position = fromParticlePosition.position;
                // The world-space offset is divided by the canvas scale factor to turn it into the
                // canvas's unscaled units for the attractor.
                attractor.target = (target.transform.position - position) * (1 / canvas.scaleFactor);
                attractor.GetComponent<RectTransform>().position = position;
                attractor.Play(10);
            }
            int shown = oldTrophies;
            trophiesLabel.text = shown.ToFormattedPrice();
            DOTween.To(() => shown, x => { shown = x; trophiesLabel.text = x.ToFormattedPrice(); }, newTrophies, countDuration);
        }
    }
}
