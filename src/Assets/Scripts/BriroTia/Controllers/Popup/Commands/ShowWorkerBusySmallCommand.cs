/*
 * Zenject signal carrying a time, an optional cost and two callbacks for the worker-busy popup.
 */
using System;
using Zenject;

namespace BriroTia
{
    public class ShowWorkerBusySmallCommand : Signal<ShowWorkerBusySmallCommand, Ref<int>, ResourcesVO, Action, Action>
    {
    }
}
