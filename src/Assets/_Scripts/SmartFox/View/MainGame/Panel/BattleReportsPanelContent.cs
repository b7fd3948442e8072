/*
 * Lists battle reports. Init creates one factory-built item per report under listRoot and shows
 * the empty marker when the list has no reports. The isReady flag makes every later Init call do
 * nothing, so the list is built once per panel instance. Each activation scrolls back to the top.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class BattleReportsPanelContent : BasePopupContent
    {
        [Inject]
        private BattleReportListItem.Factory battleReportListItemFactory { get; set; }

        [Inject]
        private PlayerModel playerModel { get; set; }

        [SerializeField]
        private Transform listRoot;

        [SerializeField]
        private ScrollRect scrollRect;

        [SerializeField]
        private GameObject emptyReport;

        private bool isReady;

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();

            // In ScrollRect a vertical normalized position of 1 is the top of the content.
            scrollRect.verticalNormalizedPosition = 1;
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
        }


        public void Init(IList<BattleReportVO> list)
        {
            // After the first call the flag stays true, so a different report list passed later is
            // ignored.
            if(!isReady)
            {
                foreach(BattleReportVO report in list)
                {
                    BattleReportListItem battleReportListItem = battleReportListItemFactory.Create();
                    battleReportListItem.Init(report);

                    battleReportListItem.transform.SetParent(listRoot, false);
                }

                emptyReport.SetActive(list.Count == 0);

                isReady = true;
            }
        }

        /// <summary>
        /// Unity's Destroy takes effect at the end of the frame, so destroying children while
        /// iterating listRoot does not disturb the loop; isReady is left unchanged here.
        /// </summary>
        private void CleanBattleReportdPanel()
        {
            if(listRoot.childCount > 0)
            {
                foreach(Transform child in listRoot)
                {
                    Destroy(child.gameObject);
                }
            }
        }
    }
}
