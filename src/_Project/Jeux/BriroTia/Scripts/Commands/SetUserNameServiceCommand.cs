/*
 * Sets the user's name. Execute stores the requested name before sending, because the reply does
 * not carry the name. DoSuccess applies it only when the reply's Result is true: it marks the name
 * as set, updates UserName and calls tutorialManager.OnTutorialDismiss. A false result keeps the
 * old name.
 */
using Zenject;

namespace BriroTia
{
	public class SetUserNameServiceCommand : BaseServiceSignal<SetUserNameServiceCommand,SetUserNameRequestVO>
	{
	}
	
	public class SetUserNameServiceCommandHandler : BaseServiceCommandHandler<SetUserNameRequestVOSerializer, SetUserNameRequestVO, SetUserNameResponseVOSerializer, SetUserNameResponseVO>
	{
		[Inject]
		private TutorialManager tutorialManager;
		[Inject]
		private PlayerModel playerModel;
		private string newName;

		public SetUserNameServiceCommandHandler ()
		{
			serviceId = "SetUserName";
		}

		override public void Execute(SetUserNameRequestVO data)
		{
			newName = data.Name;
			base.Execute(data);
		}
		
		override protected void DoSuccess(SetUserNameResponseVO data)
		{
			if (data.Result)
			{
				playerModel.HasSetName.Value = true;
				playerModel.UserName.Value = newName;
				tutorialManager.OnTutorialDismiss();
			}
		}
	}
}
