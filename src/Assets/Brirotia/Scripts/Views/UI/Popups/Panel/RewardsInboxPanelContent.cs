/*
 * Lists the player's reward inbox: each activation creates one factory-made row per inbox entry
 * under the container, and each deactivation destroys those rows, so the list is rebuilt from the
 * current inbox every time the panel opens.
 */
namespace BriroTia
{
    using UnityEngine;
    using Zenject;
    using System.Collections.Generic;

    public class RewardsInboxPanelContent : BasePopupContent
    {
        [SerializeField]
        private Transform container;

        private PlayerModel playerModel;
        private RewardListItem.Factory rewardListItemFactory;
        private List<RewardListItem> rewardListItemList;

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }
        [Inject]
        void Constructor(PlayerModel playerModel, RewardListItem.Factory rewardListItemFactory)
        {
            this.playerModel = playerModel;
            this.rewardListItemFactory = rewardListItemFactory;
            rewardListItemList = new List<RewardListItem>();
        }

        public override void OnActivated()
        {
            base.OnActivated();
            FillContent();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            ClearContent();
        }

        private void FillContent()
        {
            // Read at activation only; entries added while the panel is open appear on the next
            // opening.
            var rewards = playerModel.RewardsInbox;
            foreach (var rewardVO in rewards)
            {
                RewardListItem questListItem = rewardListItemFactory.Create();
                questListItem.Init(rewardVO);
                questListItem.transform.SetParent(container, false);
                rewardListItemList.Add(questListItem);
            }
        }

        /// <summary>
        /// Clearing the tracking list after destroying keeps a second deactivation from destroying
        /// the same objects again.
        /// </summary>
        private void ClearContent()
        {
            foreach (RewardListItem questListItem in rewardListItemList)
            {
                Destroy(questListItem.gameObject);
            }
            rewardListItemList.Clear();
        }
    }
}
