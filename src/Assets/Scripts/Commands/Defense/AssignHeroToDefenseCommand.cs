/*
 * Assigns a hero to a defense slot through the "AssignHeroToDefense" service. Execute records the
 * hero and slot ids from the request. Only after the server confirms does the hero-tower
 * selected-hero signal fire with them, so the UI change follows a confirmed assignment.
 */
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class AssignHeroToDefenseCommand : BaseServiceSignal<AssignHeroToDefenseCommand, AssignHeroToDefenseRequestVO>
    {
    }

    public class AssignHeroToDefenseCommandHandler   : BaseServiceCommandHandler<
    											AssignHeroToDefenseRequestVOSerializer,
    											AssignHeroToDefenseRequestVO,
    											AssignHeroToDefenseResponseVOSerializer,
    											AssignHeroToDefenseResponseVO>
    {
    	[Inject]
    	private UISignal.ChangeHeroTowerSelectedHero changeHeroTowerSelectedHero;

    	private int heroId;
    	private int slotId;

    	public AssignHeroToDefenseCommandHandler()
    	{
    		this.serviceId = "AssignHeroToDefense";
    	}

    	public override void Execute(AssignHeroToDefenseRequestVO data)
    	{
    		this.heroId = data.HeroId;
    		this.slotId = data.SlotId;

    		base.Execute(data);
    	}
    	protected override void DoSuccess(AssignHeroToDefenseResponseVO data)
    	{
    		// The argument order is slot first, then hero, which is the reverse of the order the
    		// fields are set in Execute.
    		this.changeHeroTowerSelectedHero.Fire(this.slotId, this.heroId);
    	}
    }
}
