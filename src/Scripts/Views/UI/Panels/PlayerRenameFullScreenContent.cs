/*
 * Shows a fullscreen popup for renaming the player: the input starts with the current name and is
 * capped at the configured maximum length. OK or validation sends a rename request and closes the
 * popup when the length is within the configured bounds; otherwise it shows a negative message.
 */
using UnityEngine;
using TMPro;
using Zenject;

namespace BriroTia
{
	public class PlayerRenameFullScreenContent : BasePopupContent
	{
		[Inject]
		UISignal.DisplayMessageSignal displayMessageSignal;

		[Inject]
		SetUserNameServiceCommand setUserNameCommand;

		[Inject]
		GameDataModel gameDataModel;

		[Inject]
		PlayerModel playerModel;

		[Inject]
		UISignal.HidePopupSignal hidePopupSignal;

    [SerializeField]
    TMP_InputField inputField;

    public override Popup Type { get { return Popup.Fullscreen; } }

    public override void OnActivated()
    {
      base.OnActivated();
      inputField.text = playerModel.UserName.Value;
      inputField.characterLimit = gameDataModel.GameConfigs.PlayerNameMaxLength;
    }

    public void OnValidateInput(string value){
      // Both bounds are inclusive. With min 3 and max 12, "Al" is rejected and "Alex" is sent. The
      // popup hides right after the command fires, without waiting for its result.
      if (value.Length >= gameDataModel.GameConfigs.PlayerNameMinLength &&
    value.Length <= gameDataModel.GameConfigs.PlayerNameMaxLength)
    {
      SetUserNameRequestVO requestVO = new SetUserNameRequestVO(value);
      setUserNameCommand.Fire(requestVO);
          hidePopupSignal.Fire(Type);
    }
    else
    {
      // The error text is formatted with the minimum length only.
      displayMessageSignal.Fire(string.Format(Language.Get("RC_NEGATIVE_ALERT_047"), gameDataModel.GameConfigs.PlayerNameMinLength), MessageType.Negative);
    }
    }

    public void OnClickOk()
    {
      OnValidateInput(inputField.text);
    }

    /// <summary>
    /// Closes without sending anything.
    /// </summary>
    public void Cancel()
    {
      hidePopupSignal.Fire(Type);
    }
  }
}
