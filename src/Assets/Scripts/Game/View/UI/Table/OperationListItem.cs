/*
 * Shows one operation in a list and switches between two panels: a cooldown panel with a countdown
 * (groups[0]) and a detail panel with title, stars, illustration and loot (groups[1]). Init stores
 * the operation, draws it once, then watches its EndCooldownTime and IsRefreshing every frame. A
 * new cooldown end redraws the item and scales it back to full size, and the start of a refresh
 * shrinks it to zero. Update keeps the countdown text current between redraws. The buttons either
 * open the PVE mission panel for this operation or show a negative alert while it is on cooldown.
 */
using System;
using DG.Tweening;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class OperationListItem : MonoBehaviour
    {
        [SerializeField] protected RagnaUIText titleLabel;
        [SerializeField] private RagnaUIText   SC1LootLabel;
        [SerializeField] private RagnaUIText   SC2LootLabel;
        [SerializeField] private RagnaUIText   HCLootLabel;
        [SerializeField] private Image[]        stars;
        [SerializeField] private Sprite[]       starsSprites;
        [SerializeField] private RawImage       illustration;
        [SerializeField] private RagnaUIText    timeLabel;
        [SerializeField] private GameObject     operationVIPIcon;
        [SerializeField] private GameObject[]   groups;

        private BattleModel                   battleModel;
        private LoadBattleSceneCommand        loadBattleSceneCommand;
        private GlobalResourcesManager        globalResourcesManager;
        private GameDataModel                 gameDataModel;
        private ServerModel                   serverModel;
        private PlayerModel playerModel;
        private          ShowPVEMissionPanelCommand showPVEMissionPanelCommand;
        private          UISignal.DisplayMessageSignal    displayMessageSignal;
        /// <summary>
        /// Null until Init; Refresh and Update do nothing while it is null.
        /// </summary>
        private OperationVO                            vo;

        [Inject]
        private void Constructor(BattleModel battleModel,
                                 LoadBattleSceneCommand loadBattleSceneCommand,
                                 GlobalResourcesManager globalResourcesManager,
                                 GameDataModel gameDataModel,
                                 ServerModel serverModel,
                                 PlayerModel playerModel,
                                 ShowPVEMissionPanelCommand showPVEMissionPanelCommand,
                                 UISignal.DisplayMessageSignal displayMessageSignal)
        {
            this.battleModel = battleModel;
            this.loadBattleSceneCommand = loadBattleSceneCommand;
            this.globalResourcesManager = globalResourcesManager;
            this.gameDataModel = gameDataModel;
            this.serverModel = serverModel;
            this.playerModel = playerModel;
            this.showPVEMissionPanelCommand = showPVEMissionPanelCommand;
            this.displayMessageSignal = displayMessageSignal;
        }

        public void Init(OperationVO vo)
        {
            this.vo = vo;
            
            Refresh();

            // AddTo binds both watches to this component.
            vo.ObserveEveryValueChanged(x => vo.EndCooldownTime)
              .Subscribe(_ =>
              {
                  Refresh();
                  PlayAppearEffect();
              }).AddTo(this);

            vo.ObserveEveryValueChanged(x => vo.IsRefreshing)
              .Subscribe(_ =>
              {
                  if (vo.IsRefreshing)
                  {
                      PlayDisappearEffect();
                  }
              }).AddTo(this);
        }
        
        private void Refresh()
        {
            if (vo != null)
            {
                // An end time equal to the current time still counts as cooldown. With end 1300
                // and server time 1200, the cooldown panel shows 100 formatted as a time.
                if (vo.EndCooldownTime >= serverModel.UTCTime.Value)
                {
                    groups[0].SetActive(true);
                    groups[1].SetActive(false);
                    timeLabel.text = (vo.EndCooldownTime - serverModel.UTCTime.Value).ToTimeString(false);
                }
                else
                {
                    groups[0].SetActive(false);
                    groups[1].SetActive(true);

                    titleLabel.text = vo.Name.ToLocalizedString();

                    // Star i gets the first sprite when vo.Stars is greater than i. With 2 stars
                    // and three images, the first two use starsSprites[0] and the third uses
                    // starsSprites[1].
                    for (var i = 0; i < stars.Length; i++)
                        stars[i].sprite = vo.Stars > i ? starsSprites[0] : starsSprites[1];

                    var currentEnv = gameDataModel.EnvironmentModel.Get(vo.EnvironmentId);
                    illustration.texture = globalResourcesManager.GetResourceById<Texture2D>(currentEnv.IllustrationId);

                    // A completed operation shows 0 for all three rewards.
                    SC1LootLabel.text = vo.IsCompleted ? 0.ToFormattedPrice() : vo.Reward.Get(ResourceType.Soft1).ToFormattedPrice();
                    SC2LootLabel.text = vo.IsCompleted ? 0.ToFormattedPrice() : vo.Reward.Get(ResourceType.Soft2).ToFormattedPrice();
                    HCLootLabel.text  = vo.IsCompleted ? 0.ToFormattedPrice() : vo.Reward.Get(ResourceType.Premium).ToFormattedPrice();
                }

                UpdateVIPIcon();
            }
        }

        private void Update()
        {
            if (vo != null)
            {
                if (!vo.IsRefreshing)
                {
                    // No countdown is drawn while the operation is refreshing or when
                    // EndCooldownTime is 0. An end time in the past shows 0 rather than a negative
                    // value.
                    if (vo.EndCooldownTime != 0)
                    {
                        var delay = vo.EndCooldownTime - serverModel.UTCTime.Value;
                        timeLabel.text = (delay > 0 ? delay : 0).ToTimeString(false);
                    }
                }
            }
        }

        public void OnCooldownPressed()
        {
            displayMessageSignal.Fire("RC_NEGATIVE_ALERT_030".ToLocalizedString(), MessageType.Negative);
        }

        public void StartOperation()
        {
            // Opens the mission panel with no mission and this operation.
            showPVEMissionPanelCommand.Fire((PVEMissionVO) null, vo);
        }

        private void OnEnable()
        {
            // Redraws each time the item becomes active, so it catches up with time that passed
            // while it was hidden; before Init this does nothing.
            Refresh();
        }

        private void UpdateVIPIcon()
        {
            // Each Refresh sets the VIP icon from the player's current VIP state.
            operationVIPIcon.SetActive(playerModel.IsVIP());
        }
        
        private void PlayDisappearEffect()
        {
            var rect = GetComponent<RectTransform>();
            // Scales to 0 over 0.3 seconds; PlayAppearEffect restores scale 1 the same way.
            rect.DOScale(0,0.3f);
        }
            
        private void PlayAppearEffect()
        {
            var rect = GetComponent<RectTransform>();
            rect.DOScale(1,0.3f);
        }

        public class Factory : Factory<OperationListItem>
        { }
    }
}
