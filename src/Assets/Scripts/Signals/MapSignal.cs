/*
 * Declares the map's Zenject signal types and the values each one passes when fired.
 */
using System.Collections.Generic;
using BriroTia;
using UnityEngine;
using Zendenor;
using Zenject;

namespace MapSignal
{
    public class BuildingSlotSelectedSignal : Signal<BuildingSlotSelectedSignal, BuildingSlot, bool> { }
    public class ConstructBuildingSignal : Signal<ConstructBuildingSignal, BuildingVO> { }
    /// <summary>
    /// Carries the query inputs: a position, an AttackTargetType and a candidate list.
    /// SendNearestUnitSignal carries the single chosen IDefensiveComponent.
    /// </summary>
    public class FindNearestUnitSignal : Signal<FindNearestUnitSignal, Vector3, AttackTargetType, IList<IDefensiveComponent>> { }
    public class MapReadySignal : Signal<MapReadySignal> { }
    public class SendNearestUnitSignal : Signal<SendNearestUnitSignal, IDefensiveComponent> { }
    /// <summary>
    /// Passes two Ref&lt;int&gt;, then a Ref&lt;Vector3&gt;, then a Ref&lt;bool&gt;, in that order.
    /// </summary>
    public class SpawnDefensiveUnitSignal : Signal<SpawnDefensiveUnitSignal, Ref<int>, Ref<int>, Ref<Vector3>, Ref<bool>> { }
    public class SpawnOffensiveUnitSignal : Signal<SpawnOffensiveUnitSignal, MinionAI> { }
    public class TombestoneUpdateSignal : Signal<TombestoneUpdateSignal> { }
}
