/*
 * Panel that lists quests and tracks progress toward the quest crate reward. Zenject injection
 * through Constructor stores the dependencies, subscribes the reward header to resource changes
 * and hooks the collected-resources signal for particle effects. OnActivated hides the parent mask
 * graphic, draws the header without animation and builds one row per quest; OnDeactivated restores
 * the mask graphic and destroys those rows. The header compares the Special1 amount held with the
 * crate's Special1 cost to drive a slider and an "owned/cost" text. ClaimMainQuest sends the claim
 * only when the whole cost is affordable.
 */
namespace BriroTia
{
    using DG.Tweening;
    using Zendenor;
    using System.Collections;
    using System.Collections.Generic;
    using TMPro;
    using UniRx;
    using UnityEngine;
    using UnityEngine.UI;
    using Zenject;

    public class QuestsPanelContent : BasePopupContent
    {
        [Inject]
        private GlobalResourcesManager globalResourcesManager;
        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        private PlayerModel playerModel;

        [Inject]
        public ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal;

        [SerializeField]
        private Transform container;

        [SerializeField]
        private RawImage crateIcon;

        [SerializeField]
        private TextMeshProUGUI crateName;

        [SerializeField]
        private TextMeshProUGUI leagueName;

        [SerializeField]
        private RawImage leagueIcon;

        [SerializeField]
        private Slider globalRewardSlider;

        [SerializeField]
        private Color globalRewardSliderColor;

        [SerializeField]
        private TextMeshProUGUI globalRewardSliderText;

        [SerializeField]
        private GameObject inProgressRoot;

        [SerializeField]
        private GameObject completedRoot;

        [SerializeField]
        private Transform specialResourcesAnchor;

        [SerializeField]
        private ParticleAttractor specialParticles;

        /// <summary>
        /// Counter shown in the "x/y" slider text; the animated refresh tweens it toward the
        /// current Special1 amount, so it keeps the last displayed number between refreshes.
        /// </summary>
        private int specialValue;

        private UnityEngine.UI.Mask bodyMask;
        /// <summary>
        /// Rows created by FillContent, kept so ClearContent can destroy exactly those rows.
        /// </summary>
        private List<QuestListItem> questListItemList;
        private QuestModel questModel;
        private QuestListItem.Factory questListItemFactory;
        private ClaimQuestCrateCommand claimQuestCrateCommand;
        private UISignal.DisplayMessageSignal displayMessageSignal;
        private ResourcesModel<ResourcesVO> resourcesModel;

        public override Popup Type
        {
            get
            {
                return Popup.Panel;
            }
        }

        /// <summary>
        /// Zenject calls this on injection, so the resources subscription made here updates the
        /// reward header for the component's whole lifetime, not only while the panel is shown.
        /// </summary>
        [Inject]
        void Constructor(ResourcesModel<ResourcesVO> resourcesModel, QuestModel questModel,
            QuestListItem.Factory questListItemFactory,
            ClaimQuestCrateCommand claimQuestCrateCommand, 
            UISignal.DisplayMessageSignal displayMessageSignal)
        {
            this.questModel = questModel;
            this.questListItemFactory = questListItemFactory;
            this.claimQuestCrateCommand = claimQuestCrateCommand;
            this.displayMessageSignal = displayMessageSignal;
            this.resourcesModel = resourcesModel;
            questListItemList = new List<QuestListItem>();
            // AddTo(this) ties the subscription to this component and disposes it when the
            // GameObject is destroyed.
            resourcesModel.Resources.Subscribe(_ => RefreshMainReward(true)).AddTo(this);
            // Paired with the removal in OnDestroy so the signal never calls back into a destroyed
            // panel.
            displayCollectedResourcesSignal += DisplayCollectedResources;
            specialValue = resourcesModel.Resources.Value.Get(ResourceType.Premium);
        }

        void OnDestroy()
        {
            displayCollectedResourcesSignal -= DisplayCollectedResources;
        }

        /// <summary>
        /// Only Special1 plays the attractor: the particles are moved to the collection point and
        /// target is the offset from there to the anchor, e.g. from (100,0,0) with the anchor at
        /// (300,50,0) gives a target of (200,50,0). Other types do nothing.
        /// </summary>
        private void DisplayCollectedResources(ResourceType type, Vector3 from)
        {
            ParticleAttractor toDisplay = null;
            if (type == ResourceType.Special1)
            {
                audioManager.PlaySound(AudioList.CoinsIncrease);
                toDisplay = specialParticles;
                toDisplay.target = specialResourcesAnchor.transform.position - from;

                toDisplay.GetComponent<RectTransform>().position = from;
                toDisplay.Play();
            }
        }

        public override void OnActivated()
        {
            base.OnActivated();
            // bodyMask is assigned only here, so OnDeactivated relies on OnActivated having run
            // first.
            bodyMask = this.GetComponentInParent<UnityEngine.UI.Mask>();
            bodyMask.showMaskGraphic = false;
            // Drawn without animation on opening so the slider jumps straight to the current value
            // instead of tweening from a stale one.
            RefreshMainReward(false);
            FillContent();
        }

        public override void OnDeactivated()
        {
            base.OnDeactivated();
            bodyMask.showMaskGraphic = true;
            ClearContent();
        }

        private void FillContent()
        {
            IList<QuestProgressVO> quests = questModel.GetQuests();
            foreach (QuestProgressVO questVO in quests)
            {
                QuestListItem questListItem = questListItemFactory.Create();
                questListItem.Init(questVO);
                // worldPositionStays false keeps the row's prefab-local layout values under the
                // container.
                questListItem.transform.SetParent(container, false);
                questListItemList.Add(questListItem);
            }
        }

        private void RefreshMainReward(bool animate)
        {
            // The same crate Cost drives both root toggles, so exactly one of inProgressRoot and
            // completedRoot ends up active.
            var mainQuestCrate = questModel.GetQuestCrateReward();

            inProgressRoot.SetActive(!resourcesModel.HasEnoughResources(mainQuestCrate.Cost));
            completedRoot.SetActive(resourcesModel.HasEnoughResources(mainQuestCrate.Cost));
            
            crateIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(mainQuestCrate.IconId);
            crateName.text = mainQuestCrate.Name.ToLocalizedString();

            var leagueVO = gameDataModel.LeagueModel.Get(playerModel.CurrentLeague);
            leagueIcon.texture = globalResourcesManager.GetResourceById<Texture2D>(leagueVO.IconId);
            leagueName.text = leagueVO.DisplayName.ToLocalizedString();

            // Fraction of the Special1 cost already owned; for example 40 owned against a cost of
            // 100 gives 0.4.
            var percentage = (resourcesModel.Resources.Value.Get(ResourceType.Special1) / (float)mainQuestCrate.Cost.Get(ResourceType.Special1));
            if (animate)
            {
                globalRewardSlider.DOValue(percentage, 0.5f);
                // Two yoyo loops of 0.25 s flash the fill to white and back, matching the 0.5 s
                // slider tween.
                globalRewardSlider.fillRect.GetComponent<Image>().DOColor(Color.white, 0.25f).SetLoops(2, LoopType.Yoyo);
            }
            else
            {
                globalRewardSlider.fillRect.GetComponent<Image>().color = globalRewardSliderColor;
                globalRewardSlider.value = percentage;
            }

            var currentValue = resourcesModel.Resources.Value.Get(ResourceType.Special1);
            if (animate)
            {
                // Counts specialValue toward the current amount over 0.5 s, rewriting the text on
                // each update and once more on completion, e.g. from 30 to 40 with a cost of 100
                // it ends at "40/100".
                DOTween.To(() => specialValue, x => specialValue = x, currentValue, 0.5f)
                .OnUpdate(() => globalRewardSliderText.text = string.Format("{0}/{1}", specialValue, mainQuestCrate.Cost.Get(ResourceType.Special1)))
                .OnComplete(() => globalRewardSliderText.text = string.Format("{0}/{1}", specialValue, mainQuestCrate.Cost.Get(ResourceType.Special1)));
            }
            else
            {
                globalRewardSliderText.text = string.Format("{0}/{1}", specialValue, mainQuestCrate.Cost.Get(ResourceType.Special1));
            }
        }

        public void ClaimMainQuest()
        {
            // Cost is re-read at click time; when affordable the claim goes through the command,
            // otherwise a localized negative alert is shown and nothing is sent.
            var mainQuestCrate = questModel.GetQuestCrateReward();
            var canClaimQuest = resourcesModel.HasEnoughResources(mainQuestCrate.Cost);
            if(canClaimQuest)
            {
                claimQuestCrateCommand.Fire(new ClaimQuestCrateServiceRequestVO());
            }
            else
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_045".ToLocalizedString(), MessageType.Negative);
            }
        }

        /// <summary>
        /// Destroys every row made by FillContent and empties the list, so the next activation
        /// rebuilds without duplicates.
        /// </summary>
        private void ClearContent()
        {
            foreach (QuestListItem questListItem in questListItemList)
            {
                Destroy(questListItem.gameObject);
            }
            questListItemList.Clear();
        }
    }
}
