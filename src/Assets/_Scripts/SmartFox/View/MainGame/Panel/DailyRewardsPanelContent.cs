/*
 * Lists the daily rewards for a league using pooled list items. Init rebuilds the list only when
 * the league id differs from the last one, and it fires the hero card update signal on every call.
 * Items return to the pool on a rebuild and when the panel is destroyed.
 */
using System.Collections.Generic;
using UniRx;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class DailyRewardsPanelContent : BasePopupContent
    {
        [Inject]
        private GlobalResourcesManager  globalResourcesManager { get; set; }

        [Inject]
        private GameDataModel           gameDataModel { get; set; }

        [Inject]
        private DailyRewardListItem.Pool           pool { get; set; }

        [Inject]
        private ModelSignal.HeroCardUpdateSignal   heroCardUpdateSignal { get; set; }

        [SerializeField]
        public Transform dailyRewardListRoot;

        /// <summary>
        /// The -1 start means the first Init with any other league id builds the list; passing -1
        /// first would build nothing.
        /// </summary>
        private int currentLeagueId = -1;

        private IList<DailyRewardListItem>  dailyRewardListItem = new List<DailyRewardListItem>();

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        public void Init(int currentLeague)
        {
            // Calling Init(3) twice builds the items once; the second call only fires the signal.
            if(currentLeagueId != currentLeague)
            {
                currentLeagueId = currentLeague;

                ClearItems();

                IList<DailyRewardVO> dailyRewardListVO = gameDataModel.DailyRewardModel.GetDailyRewardByLeague(currentLeagueId);

                foreach(DailyRewardVO dailyReward in dailyRewardListVO)
                {
                    DailyRewardListItem dailyRewardItem = pool.Spawn();

                    dailyRewardItem.Init(dailyReward);

                    dailyRewardItem.transform.SetParent(dailyRewardListRoot, false);

                    dailyRewardListItem.Add(dailyRewardItem);
                }
            }   

            // Fired on every Init call, including calls that skip the rebuild.
            heroCardUpdateSignal.Fire();
        }

        /// <summary>
        /// Returns the spawned items to the pool when the panel goes away.
        /// </summary>
        private void OnDestroy()
        {
            ClearItems();
        }

        private void ClearItems()
        {
            // Each item goes back to the pool rather than being destroyed, so it can be spawned
            // again on the next rebuild.
            foreach(DailyRewardListItem item in dailyRewardListItem)
            {
                pool.Despawn(item);
            }

            dailyRewardListItem.Clear();
            dailyRewardListItem = new List<DailyRewardListItem>();
        }
    }
}
