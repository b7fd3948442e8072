/*
 * Drives one free crate button, either the timed free offer or the ad crate, chosen by the
 * serialized Type. Construct subscribes to the server clock. On each new time it compares the
 * clock with the player's next availability time for that Type, then switches the button between a
 * cooldown look with a countdown and a ready look with particles and a notification. AddTo binds
 * the subscription to this component. The subscription also keeps the isInCooldown flag, which
 * OnClick reads to either open the crate info popup or show a negative alert.
 */
using System;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class OfferInfosItem : MonoBehaviour
    {
        public enum OfferType
        {
            Free,
            Ads,
        }

        [Inject] ShowCrateInfoPopupCommand  showCrateInfoPopupCommand;

        private UISignal.DisplayMessageSignal displayMessageSignal;
        private GetShopOfferCommand           getShopOfferCommand;
        private GameDataModel                 gameDataModel;


        [SerializeField] OfferType        Type;
        [SerializeField] RagnaUIText      availability;
        [SerializeField] GameObject       clockIcon;
        [SerializeField] RawImage         icon;
        [SerializeField] ParticleSystem   particles;
        [SerializeField] GameObject       notification;
        /// <summary>
        /// Written only by the clock subscription; it is false until the first update.
        /// </summary>
        private          bool             isInCooldown;

        [Inject]
        private void Construct(PlayerModel playerModel, ServerModel serverModel, GetShopOfferCommand getShopOfferCommand, UISignal.DisplayMessageSignal displayMessageSignal, GameDataModel gameDataModel)
        {
            this.getShopOfferCommand = getShopOfferCommand;
            this.displayMessageSignal = displayMessageSignal;
            this.gameDataModel = gameDataModel;

            serverModel.UTCTime.Subscribe(_ =>
            {
                // A remaining time of zero or less counts as ready. With availability 1000 and
                // server time 940, delta is 60 and the countdown shows it; at time 1000 the button
                // is ready.
                int delta = 0;
                if (Type == OfferType.Free)
                    delta = playerModel.NextShopOfferAvailability.Value - serverModel.UTCTime.Value;
                else if (Type == OfferType.Ads)
                    delta = playerModel.NextAdsCrateAvailability.Value - serverModel.UTCTime.Value;

                if (delta > 0)
                {
                    particles.Stop();
                    // Stop leaves particles already emitted on screen, so Clear removes them as
                    // well.
                    particles.Clear();
                    clockIcon.SetActive(true);
                    notification.SetActive(false);
                    icon.color = Color.gray;
                    availability.text = delta.ToTimeString(false);
                    isInCooldown = true;
                }
                else
                {
                    particles.Play();
                    clockIcon.SetActive(false);
                    notification.SetActive(true);
                    icon.color = Color.white;
                    if (Type == OfferType.Free)
                        availability.text = "RC_GENERAL_BUTTON_040".ToLocalizedString();
                    else if (Type == OfferType.Ads)
                        availability.text = "RC_GENERAL_BUTTON_034".ToLocalizedString();
                    isInCooldown = false;
                }
            }).AddTo(this);
        }

        public void OnClick()
        {
            if (!isInCooldown)
            {
                // Free and Ads open different crates from the game configs and pass different
                // popup modes, NormalCrate and ConfirmAds.
                if (Type == OfferType.Free)
                {
                    var freeCrate = gameDataModel.CrateModel.Get(gameDataModel.GameConfigs.FreeCrateId);
                    showCrateInfoPopupCommand.Fire(freeCrate, -1, CrateInfoMode.NormalCrate);
                }
                else if (Type == OfferType.Ads)
                {
                    var freeCrateAds = gameDataModel.CrateModel.Get(gameDataModel.GameConfigs.AdsCrateId);
                    showCrateInfoPopupCommand.Fire(freeCrateAds, -1, CrateInfoMode.ConfirmAds);   
                }
            }
            else
            {
                displayMessageSignal.Fire("RC_NEGATIVE_ALERT_030".ToLocalizedString(), MessageType.Negative);
            }
        }   
    }
}
