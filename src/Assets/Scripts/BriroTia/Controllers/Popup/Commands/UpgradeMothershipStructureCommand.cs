/*
 * Zenject signal carrying a structure upgrade request.
 */
using Zenject;

namespace BriroTia
{
	public class UpgradeMothershipStructureCommand : Signal<UpgradeMothershipStructureCommand, UpgradeMothershipStructureRequestVO> { }
}
