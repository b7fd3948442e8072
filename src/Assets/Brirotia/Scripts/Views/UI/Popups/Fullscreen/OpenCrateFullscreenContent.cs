/*
 * Fullscreen popup that reveals a queue of opened crates one at a time. Init must supply the queue
 * before activation, because OnActivated dequeues the first crate straight away. Each continue
 * click either shows the next crate or, once the queue is empty, hides the fullscreen popup and
 * fires the close signal. Reward items come from a factory for the current crate and are destroyed
 * before the next crate appears and on deactivation.
 */
namespace BriroTia
{
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class OpenCrateFullscreenContent : BasePopupContent
    {
        [Inject]
        private GlobalResourcesManager globalResourcesManager;
        [Inject]
        private RewardItem.Factory rewardItemFactory;
        [Inject]
        private UISignal.HidePopupSignal hidePopupSignal;
        [Inject]
        private UISignal.OnCreateRewardClose onCreateRewardClose;

        [SerializeField]
        private RawImage crateIcon;
        [SerializeField]
        private RagnaUIText crateNameLabel;
        [SerializeField]
        private RagnaUIText remainingCratesLabel;
        [SerializeField]
        private Transform rewardsContainer;

        /// <summary>
        /// Shared with the caller by reference, so dequeuing here consumes the caller's queue.
        /// </summary>
        private Queue<CrateOpeningVO> crates;
        /// <summary>
        /// Tracks the reward items created for the crate on screen so that ClearRewards can destroy
        /// exactly those.
        /// </summary>
        private readonly List<RewardItem> rewardItems = new List<RewardItem>();

        public override Popup Type
        {
            get
            {
                return Popup.Fullscreen;
            }
        }

        public void Init(Queue<CrateOpeningVO> crates)
        {
            this.crates = crates;
        }

        public override void OnActivated()
        {
            base.OnActivated();
            ShowNextCrate();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            // Destroying the rewards here means a later activation starts with an empty container.
            ClearRewards();
        }

        public void OnContinueClick()
        {
            // The count check keeps ShowNextCrate from dequeuing an empty queue after a click.
            if (crates.Count > 0)
            {
                ShowNextCrate();
            }
            else
            {
                // The popup is hidden before the close signal fires.
                hidePopupSignal.Fire(Popup.Fullscreen);
                onCreateRewardClose.Fire();
            }
        }

        private void ShowNextCrate()
        {
            // Clearing first keeps the previous crate's rewards from mixing with the new ones.
            ClearRewards();
            // Dequeue throws InvalidOperationException on an empty queue, so activation needs at
            // least one crate. Later calls are guarded by the check in OnContinueClick.
            CrateOpeningVO opening = crates.Dequeue();
            crateNameLabel.text = opening.Crate.Name.ToLocalizedString();
            crateIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(opening.Crate.IconId);
            // The count is read after Dequeue, so it shows crates still waiting. For example, with
            // three queued, the first reveal shows 2, and the label hides on the last crate.
            remainingCratesLabel.text = crates.Count.ToString();
            remainingCratesLabel.gameObject.SetActive(crates.Count > 0);
            foreach (CrateRewardVO reward in opening.Rewards)
            {
                RewardItem item = rewardItemFactory.Create();
                item.Init(reward);
                // Passing false keeps the item's local layout under the container instead of
                // preserving its world position.
                item.transform.SetParent(rewardsContainer, false);
                rewardItems.Add(item);
            }
        }

        private void ClearRewards()
        {
            foreach (RewardItem item in rewardItems)
            {
                // Unity defers Destroy to the end of the frame, but the list is cleared at once,
                // so items for the next crate are tracked on their own.
                Destroy(item.gameObject);
            }
            rewardItems.Clear();
        }
    }
}
