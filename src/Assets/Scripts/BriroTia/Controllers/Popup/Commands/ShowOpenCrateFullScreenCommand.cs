/*
 * Zenject signal carrying the crates to open plus two Ref<bool> flags that decide what follows.
 */
using System.Collections.Generic;
using UISignal;
using Zenject;

namespace BriroTia
{
    public class ShowOpenCrateFullScreenCommand : Signal<ShowOpenCrateFullScreenCommand, IList<CrateOpeningVO>, Ref<bool>, Ref<bool>>
    {
    }
}
