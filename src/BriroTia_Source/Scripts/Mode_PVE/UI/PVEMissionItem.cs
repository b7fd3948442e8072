/*
 * Draws one mission node on the PVE mission map and opens that mission when it is tapped. Items
 * come from the nested memory pool, which shows an item when it is spawned and hides and resets it
 * when it is despawned. Init must run after spawning because the click handler reads the stored
 * VO. The stored VO also supplies the item's vertical map position.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;


namespace BriroTia
{
    public class PVEMissionItem : MonoBehaviour
    {
        private ShowPVEMissionPanelCommand showPVEMissionPanelCommand;
        private UISignal.DisplayMessageSignal displayMessageSignal;

        [SerializeField] private RagnaUIText missionNumberLabel;
        [SerializeField] private GameObject lockedGroup;
        [SerializeField] private GameObject unlockedGroup;
        [SerializeField] private GameObject bossIcon;
        [SerializeField] private Image[] stars;
        [SerializeField] private Sprite[] starsSprites;
        [SerializeField] private GameObject highlightItem;

        public PVEMissionVO VO { get; private set; }

        [Inject]
        private void Constructor(UISignal.DisplayMessageSignal displayMessageSignal, ShowPVEMissionPanelCommand showPVEMissionPanelCommand)
        {
            this.displayMessageSignal = displayMessageSignal;
            this.showPVEMissionPanelCommand = showPVEMissionPanelCommand;
        }

        public void Init(PVEMissionVO vo, bool doHighlight)
        {
            // The VO is kept for the click handler and for GetHeightPosition. Until Init runs, it
            // is null.
            VO = vo;
            missionNumberLabel.text = vo.SortOrder.ToString();
            highlightItem.SetActive(doHighlight);
            lockedGroup.SetActive(vo.IsLocked);
            unlockedGroup.SetActive(!vo.IsLocked);
            // Every fifth mission is a boss: SortOrder 5 or 10 shows the icon, and 7 does not.
            bossIcon.SetActive(vo.SortOrder % 5 == 0);

            for (var i = 0; i < stars.Length; i++)
            {
                // The first vo.Stars images get sprite 0 and the rest get sprite 1. For example,
                // with 2 stars out of 3 images, images 0 and 1 are earned and image 2 is empty.
                stars[i].sprite = vo.Stars > i ? starsSprites[0] : starsSprites[1];
            }
        }


        /// <summary>
        /// Resets the item to a neutral state when the pool despawns it, so a recycled item holds
        /// no data from its last mission.
        /// </summary>
        public void Clean()
        {
            VO = null;
            missionNumberLabel.text = string.Empty;
            lockedGroup.SetActive(true);
            unlockedGroup.SetActive(true);
            bossIcon.SetActive(true);

            for (var i = 0; i < stars.Length; i++)
            {
                stars[i].sprite = starsSprites[0];
            }
        }


        public void OnMissionClick()
        {
            if (VO.IsLocked)
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_022".ToLocalizedString(), MessageType.Negative);
            }
            else
            {
                // The second argument is passed as null; the command receives only the mission VO.
                showPVEMissionPanelCommand.Fire(VO, null);
            }
        }


        /// <summary>
        /// A cleaned or uninitialised item has no VO, so it reports 0 instead of reading a
        /// position.
        /// </summary>
        public int GetHeightPosition()
        {
            if (VO != null)
            {
                return VO.UIPositionY;
            }

            return 0;
        }

        /// <summary>
        /// Zenject memory pool that reuses mission items; despawning cleans before hiding, so a
        /// respawned item shows nothing until Init sets it up again.
        /// </summary>
        public class Pool : MemoryPool<PVEMissionItem>
        {
            protected override void OnSpawned(PVEMissionItem item)
            {
                base.OnSpawned(item);
                item.gameObject.SetActive(true);
            }

            protected override void OnDespawned(PVEMissionItem item)
            {
                base.OnDespawned(item);
                item.Clean();
                item.gameObject.SetActive(false);
            }
        }
    }
}
