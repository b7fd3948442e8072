/*
 * Service signal carrying a GetLeagueDetailsRequestVO to the league details handler.
 */
namespace BriroTia
{
	using Zenject;

	public class GetLeagueDetailsCommand : BaseServiceSignal<GetLeagueDetailsCommand, GetLeagueDetailsRequestVO> { }
}
