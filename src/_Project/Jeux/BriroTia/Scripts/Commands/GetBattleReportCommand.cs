/*
 * Declares the signal used to send a battle-report request, carrying a GetBattleReportRequestVO.
 */
using Zenject;

namespace BriroTia
{
	public class GetBattleReportCommand : BaseServiceSignal<GetBattleReportCommand,GetBattleReportRequestVO>
	{
	}
}
