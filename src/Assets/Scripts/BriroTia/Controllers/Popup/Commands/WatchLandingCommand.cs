/*
 * Zenject service signal whose payload is a WatchLandingRequestVO request object.
 */
using Zenject;

namespace BriroTia
{
    public class WatchLandingCommand : BaseServiceSignal<WatchLandingCommand, WatchLandingRequestVO> { }
}
