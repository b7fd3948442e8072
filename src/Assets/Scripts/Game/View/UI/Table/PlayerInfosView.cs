/*
 * Shows the player's name and VIP icon and keeps both current. Init runs as a Zenject inject
 * method: it writes the current name, subscribes the label to later name changes for this
 * component's lifetime, registers for the VIP mode signal and sets the icon from the current VIP
 * state. OnDestroy removes the signal listener.
 */
using EnhancedUI.EnhancedScroller;
using UniRx;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace BriroTia
{
    public class PlayerInfosView : MonoBehaviour
    {
        [SerializeField] private RagnaUIText playerNameLabel;
        [SerializeField] private GameObject  vipIcon;

        [Inject] PlayerModel playerModel;
        [Inject] GameDataModel gameDataModel;
        [Inject] GlobalResourcesManager globalResourcesManager;
        [Inject] UISignal.SetVIPModeSignal setVIPModeSignal;

        [Inject]
        public void Init()
        {
            playerNameLabel.text = playerModel.UserName.Value;

            playerModel.UserName
                       .SubscribeToRagnaUIText(playerNameLabel)
                       .AddTo(this);

            setVIPModeSignal.AddListener(UpdateVIPIcon);
            
            UpdateVIPIcon(playerModel.IsVIP());
        }

        private void OnDestroy()
        {
            setVIPModeSignal.RemoveListener(UpdateVIPIcon);
        }

        private void UpdateVIPIcon(Ref<bool> isActive)
        {
            vipIcon.SetActive(isActive);
        }
    }
}
