namespace Zendenor
{
	using System;

	/** A skill that can be applied again once its cooldown has elapsed **/
	public interface ISkillComponent : IItemComponent
	{
		event EventHandler OnSkillActivated;
		event EventHandler OnSkillDeactivated;
		event EventHandler OnSkillCooldownElapsed;

		float Cooldown { get; set; }
		float SkillReadiness { get; }

		bool Apply();
	}
}
