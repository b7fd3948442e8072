/*
 * Plays a crown particle flight toward a target whenever PvP, PvE or PvO crowns rise above the
 * counts captured at injection. Each reactive property triggers the same check. The first
 * subscribe call sees a difference of zero, so nothing plays at start. Only one particle system
 * plays per change, checked in PvP, PvE, PvO order.
 */
using Zendenor.Analytics;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;
using UniRx;

namespace BriroTia
{
    public class CrownsParticleAttractor : MonoBehaviour
    {
        [SerializeField] private ParticleAttractor pvpCrownParticles;
        [SerializeField] private ParticleAttractor pveCrownParticles;
        [SerializeField] private ParticleAttractor pvoCrownParticles;
        [SerializeField] private RectTransform target;
        [SerializeField] private Canvas canvas;
        [SerializeField] private Transform fromParticlePosition;
        [Inject] PlayerModel playerModel;
        [Inject] GameDataModel gameDataModel;

        private int initalPVPCount;
        private int initalPVECount;
        private int initalPVOCount;
        float timer;
        DG.Tweening.Tweener trophiesTweener;


        [Inject]
        public void Init()
        {
            // Baselines are set only here, so each later change plays the whole gain since
            // injection. Example: baseline 10 and current 13 give Play(3), and a further rise to
            // 14 gives Play(4).
            initalPVPCount = playerModel.Crowns.Value;
            initalPVECount = playerModel.PVECrowns.Value;
            initalPVOCount = playerModel.PVOCrowns.Value;

                  playerModel.Crowns.Subscribe(_ =>
                  {
                      UpdateCrateProgress();
                  }).AddTo(this);

              playerModel.PVECrowns.Subscribe(_ =>
              {
                  UpdateCrateProgress();
              }).AddTo(this);

                  playerModel.PVOCrowns.Subscribe(_ =>
                  {
                      UpdateCrateProgress();
                  }).AddTo(this);
        }

        private void UpdateCrateProgress()
        {
            int diffPVP = playerModel.Crowns.Value - initalPVPCount;
            int diffPVE = playerModel.PVECrowns.Value - initalPVECount;
            int diffPVO = playerModel.PVOCrowns.Value - initalPVOCount;

            // Only the first positive difference in PvP, PvE, PvO order plays, even if several
            // modes have gained crowns.
            if (diffPVP > 0)
            {
                var fromPosition = fromParticlePosition.position;
                // The world-space offset from source to target is divided by the canvas scale
                // factor to get canvas units. Example: offset (200,100) at scaleFactor 2 gives
                // target (100,50). The emitter is then placed at the source.
                pvpCrownParticles.target = (target.transform.position - fromPosition) * (1f / canvas.scaleFactor);
                pvpCrownParticles.GetComponent<RectTransform>().position = fromPosition;
                pvpCrownParticles.Play(diffPVP);
            }
            else if (diffPVE > 0)
            {
                var fromPosition = fromParticlePosition.position;
                pveCrownParticles.target = (target.transform.position - fromPosition) * (1f / canvas.scaleFactor);
                pveCrownParticles.GetComponent<RectTransform>().position = fromPosition;
                pveCrownParticles.Play(diffPVE);
            }
            else if (diffPVO > 0)
            {
                var fromPosition = fromParticlePosition.position;
                pvoCrownParticles.target = (target.transform.position - fromPosition) * (1f / canvas.scaleFactor);
                pvoCrownParticles.GetComponent<RectTransform>().position = fromPosition;
                pvoCrownParticles.Play(diffPVO);
            }
        }
    }
}
