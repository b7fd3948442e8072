/*
 * Displays one reward slot, either as empty or as a crate with a name, an icon and a timer. Init
 * sets the groups and remembers which crate it drew. Each frame, Update reruns Init if the slot
 * now holds a different crate; otherwise it calls Refresh for the opening and ready state and the
 * timer. OnClick opens the crate once its opening has finished, and otherwise shows the crate info
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class RewardListItem : MonoBehaviour
    {
        [Inject] GlobalResourcesManager globalResourcesManager;
        [Inject] ServerModel serverModel;
        [Inject] ShowCrateInfoPopupCommand showCrateInfoPopupCommand;
        [Inject] OpenRewardCommand openRewardCommand;

        [SerializeField] private RawImage crateIcon;
        [SerializeField] private RagnaUIText crateNameLabel;
        [SerializeField] private RagnaUIText timerLabel;
        [SerializeField] private GameObject emptyGroup;
        [SerializeField] private GameObject crateGroup;
        [SerializeField] private GameObject openingGroup;
        [SerializeField] private GameObject readyGroup;

        public RewardVO Vo { get; private set; }
        /// <summary>
        /// Compared by reference in Update, so a new crate object, or null, in the slot triggers a
        /// full Init.
        /// </summary>
        private CrateVO shownCrate;

        public void Init(RewardVO vo)
        {
            Vo = vo;
            shownCrate = vo.RewardData;
            emptyGroup.SetActive(vo.RewardData == null);
            crateGroup.SetActive(vo.RewardData != null);
            openingGroup.SetActive(false);
            readyGroup.SetActive(false);
            if (vo.RewardData != null)
            {
                crateNameLabel.text = vo.RewardData.Name.ToLocalizedString();
                crateIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(vo.RewardData.IconId);
                Refresh();
            }
        }

        public float GetRemainingTime()
        {
            // Clamped so a finished opening reads 0: EndOpeningTime 100 at UTC time 130 gives 0,
            // not -30.
            return Mathf.Max(0, Vo.EndOpeningTime - serverModel.UTCTime.Value);
        }

        public void OnClick()
        {
            if (Vo.RewardData == null)
            {
                return;
            }
            if (Vo.OpenStarted && GetRemainingTime() <= 0)
            {
                openRewardCommand.Fire(new OpenRewardServiceRequestVO(Vo.SlotIndex, Vo.RewardData));
            }
            else
            {
                showCrateInfoPopupCommand.Fire(Vo.RewardData, Vo.SlotIndex, CrateInfoMode.NormalCrate);
            }
        }

        private void Update()
        {
            // Vo stays null until the first Init, so Update does nothing before then.
            if (Vo != null && Vo.RewardData != shownCrate)
            {
                Init(Vo); // the slot was emptied or given a crate
            }
            else if (Vo != null && Vo.RewardData != null)
            {
                Refresh();
            }
        }

        private void Refresh()
        {
            int remainingTime = (int)GetRemainingTime();
            bool isReady = Vo.OpenStarted && remainingTime <= 0;
            openingGroup.SetActive(Vo.OpenStarted && !isReady);
            readyGroup.SetActive(isReady);
            // Before opening starts the label shows the crate's full OpenTime; after that, the
            // whole seconds left.
            timerLabel.text = (Vo.OpenStarted ? remainingTime : Vo.RewardData.OpenTime).ToTimeString();
        }

        public class Factory : Factory<RewardListItem>
        { }
    }
}
