/*
 * Draws one quest slot: its title, description, progress bar, reward, VIP marker and cooldown
 * timer, plus the claim and discard buttons. Init stores the quest VO, draws it once and sets up
 * three subscriptions. One runs on each server-time change and updates the cooldown timer while
 * the quest is claimed. The other two watch the VO's start and cooldown-end times and redraw the
 * whole item when either changes. Claiming and discarding fire their server commands and scale the
 * item down; the next redraw scales it back up.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using Zenject;
using Zendenor;


namespace BriroTia
{
	public class QuestListItem : MonoBehaviour
	{
        [SerializeField] protected RagnaUIText titleLabel;
        [SerializeField] protected RagnaUIText claimTitleLabel;
        [SerializeField] protected RagnaUIText descriptionLabel;
        [SerializeField] protected RagnaUIText progressLabel;
        [SerializeField] protected RagnaUIText timerLabel;
        [SerializeField] protected Slider slider;
        [SerializeField] protected RagnaUIText questRewardAmount;

        [SerializeField] protected GameObject inProgressState;
        [SerializeField] protected GameObject claimableState;
        [SerializeField] protected GameObject cooldownState;
        [SerializeField] protected GameObject contentGroup;
        [SerializeField] protected GameObject discardButton;
        [SerializeField] private GameObject questVIPIcon;

        [Inject] public ModelSignal.DisplayCollectedResourcesSignal displayCollectedResourcesSignal;
        [Inject] public IAnalyticsManager analyticsManager;
        [Inject] private HeroModel heroModel;

        private QuestProgressVO vo;
        private PlayerModel playerModel;
        private GlobalResourcesManager globalResources;
        private GameDataModel gameDataModel;
        private ClaimQuestRewardCommand claimQuestRewardCommand;
        private UISignal.DisplayMessageSignal displayMessageSignal;
        private ServerModel serverModel;
        private DiscardQuestCommand discardQuestCommand;

        [Inject]
        private void Constructor(PlayerModel playerModel, GlobalResourcesManager globalResources, GameDataModel gameDataModel, ServerModel serverModel, ClaimQuestRewardCommand claimQuestRewardCommand, DiscardQuestCommand discardQuestCommand, UISignal.DisplayMessageSignal displayMessageSignal)
        {
            this.playerModel = playerModel;
            this.globalResources = globalResources;
            this.gameDataModel = gameDataModel;
            this.claimQuestRewardCommand = claimQuestRewardCommand;
            this.discardQuestCommand = discardQuestCommand;
            this.displayMessageSignal = displayMessageSignal;
            this.serverModel = serverModel;
        }

        public void Init(QuestProgressVO vo)
        {
            this.vo = vo;
            Refresh();

            // Each server-time update recomputes the remaining cooldown. Only Claimed quests touch
            // the timer label, so other states keep the value written by Refresh.
            serverModel.UTCTime
                .Subscribe(time =>
                {
                    var remainingCooldown = vo.EndCooldownTime - serverModel.UTCTime.Value;
                    if (vo.Status == QuestStatus.Claimed)
                        timerLabel.text = (remainingCooldown > 0 ? remainingCooldown : 0).ToTimeString();

                }).AddTo(this);

            // ObserveEveryValueChanged polls the VO's StartTime, so a new quest landing in this
            // slot triggers a full redraw.
            vo
                .ObserveEveryValueChanged(x => vo.StartTime)
                .Subscribe(_ =>
                {
                    Refresh();
                }).AddTo(this);


            // The cooldown end time is watched as well, so a new cooldown also redraws the item.
            vo
                .ObserveEveryValueChanged(x => vo.EndCooldownTime)
                .Subscribe(_ =>
                {
                    Refresh();
                }).AddTo(this);

            UpdateVIPIcon();
        }


        private void Refresh()
        {
            // A cooldown that has already passed is shown as zero, not as a negative time.
            var remainingCooldown = vo.EndCooldownTime - serverModel.UTCTime.Value;
            timerLabel.text = (remainingCooldown > 0 ? remainingCooldown : 0).ToTimeString();

            titleLabel.text = vo.Name.ToLocalizedString();
            claimTitleLabel.text = vo.Name.ToLocalizedString();
            string description = vo.Description.ToLocalizedString();
            // For hero and rarity conditions, the localized description is a format string. The
            // name of the hero or rarity whose id is in Requirement fills its {0} slot.
            if (vo.Condition == QuestCondition.PlayHero) {
                description = string.Format(vo.Description.ToLocalizedString(), heroModel.Get(vo.Requirement).Name.ToLocalizedString());
            } else if (vo.Condition == QuestCondition.PlayRarity) {
                description = string.Format(vo.Description.ToLocalizedString(), gameDataModel.RarityModel.Get(vo.Requirement).Name.ToLocalizedString());
            }

            discardButton.SetActive(vo.IsDiscardable);
            descriptionLabel.text = description;
            // Float division turns the counts into a fill fraction, e.g. 3 of 10 gives 0.3 and the
            // label "3/10".
            slider.value = (float) vo.ProgressValue / (float) vo.TargetValue;
            progressLabel.text = vo.ProgressValue + "/" + vo.TargetValue;
            inProgressState.SetActive(vo.Status == QuestStatus.InProgress);
            claimableState.SetActive(vo.Status == QuestStatus.Completed);
            cooldownState.SetActive(vo.Status == QuestStatus.Claimed);
            // Content is visible only in the Unlock and Completed states; the other three groups
            // each match exactly one status.
            contentGroup.SetActive(vo.Status == QuestStatus.Unlock || vo.Status == QuestStatus.Completed);
            // Only the Special1 amount of the reward is shown.
            questRewardAmount.text = vo.Reward.Get(ResourceType.Special1).ToFormattedPrice();
            // Scaling back to 1 on every redraw restores an item that a claim or discard shrank to
            // 0.
            PlayAppearEffect();
        }


        public void DiscardQuest()
        {
            // A discard is allowed only when server time is strictly past the player's next
            // allowed discard time.
            if (serverModel.UTCTime.Value > playerModel.NextQuestDiscardAvailableTime)
            {
                discardQuestCommand.Fire(new DiscardQuestServiceRequestVO(vo.SlotIndex));
                PlayDisappearEffect();
            }
            else
            {
                // Otherwise the localized alert is formatted with the configured discard cooldown,
                // shown as a time string.
                var title = string.Format("RC_NEGATIVE_ALERT_062".ToLocalizedString(), gameDataModel.GameConfigs.DiscardQuestCooldown.ToTimeString());
                displayMessageSignal.Fire(title, MessageType.Negative);
            }
        }

        private void UpdateVIPIcon()
        {
            questVIPIcon.SetActive(playerModel.IsVIP());
        }

        public void ClaimQuest()
        {
            // Claiming acts only on Completed quests; Claimed quests get a negative message, and
            // any other status is ignored.
            if (vo.Status == QuestStatus.Completed)
            {
				var analyticsData = new Dictionary<string, object>() {
					{ "Condition", vo.Condition },
					{ "Requirement", vo.Requirement }
				};
				analyticsManager.LogEvent("Claim_Quest", analyticsData);
                // Starts the collected-resource display from this item's world position before the
                // claim request is fired.
                displayCollectedResourcesSignal.Fire(ResourceType.Special1, transform.position);
                claimQuestRewardCommand.Fire(new ClaimQuestRewardServiceRequestVO(vo.SlotIndex));
                PlayDisappearEffect();
            }
            else if (vo.Status == QuestStatus.Claimed)
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_030".ToLocalizedString(), MessageType.Negative);
            }
        }

        private void PlayDisappearEffect()
        {
            var rectTransform = GetComponent<RectTransform>();
            // Scales the item to zero over 0.3 seconds; PlayAppearEffect reverses this on the next
            // Refresh.
            rectTransform.DOScale(0.0f, 0.3f);
        }

        private void PlayAppearEffect()
        {
            var rectTransform = GetComponent<RectTransform>();
            rectTransform.DOScale(1f, 0.3f);
        }

        /// <summary>
        /// Zenject factory type used to create quest list items.
        /// </summary>
        public class Factory : Factory<QuestListItem>
        {
        }
    }
}
