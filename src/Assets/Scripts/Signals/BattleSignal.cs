/*
 * Declares the battle signal types. Each is a Zenject Signal whose first type argument is itself
 * and whose remaining arguments are the values passed when it is fired.
 */
using BriroTia;
using UnityEngine;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using Zenject;

namespace BattleSignal
{
    /// <summary>
    /// A signal with only its own type argument carries no data; handlers learn only that it fired.
    /// </summary>
    public class ActivateSkillSignal : Signal<ActivateSkillSignal> { }
    public class ChangeHeroSignal : Signal<ChangeHeroSignal, Ref<int>> { }
    public class CommandCenterInViewSignal : Signal<CommandCenterInViewSignal> { }
    public class EndBattleResultReceivedSignal : Signal<EndBattleResultReceivedSignal, BattleResultVO> { }
    public class EndBattleResultWaitingSignal : Signal<EndBattleResultWaitingSignal> { }
    public class FindBattleSignal : Signal<FindBattleSignal, BattleVO> { }
    /// <summary>
    /// Carries a Transform, the text, a Color32 and a Vector3, in that order, and handlers must
    /// take them in the same order.
    /// </summary>
    public class FloatingTextSignal : Signal<FloatingTextSignal, Transform, string, Color32, Vector3> { }
    public class HeroSwitchedSignal : Signal<HeroSwitchedSignal, UnitAI> { }
    public class LoadingOverSignal : Signal<LoadingOverSignal> { }
    public class RetreatSignal : Signal<RetreatSignal> { }
    public class ShowHideBattleUISignal : Signal<ShowHideBattleUISignal> { }
    public class ShowHideHealthBarSignal : Signal<ShowHideHealthBarSignal> { }
    public class SpawnCharmedEnemy : Signal<SpawnCharmedEnemy, IDetectableComponent> { }
    public class SpawnDefensiveHeroSignal : Signal<SpawnDefensiveHeroSignal, IDefensiveComponent> { }
    public class UpdateAutoPlaySignal : Signal<UpdateAutoPlaySignal> { }
    /// <summary>
    /// The four invincibility signals share one shape, a single Ref&lt;bool&gt;. Separate types let
    /// a handler subscribe to one without receiving the others.
    /// </summary>
    public class UpdateBuildingInvincibilitySignal : Signal<UpdateBuildingInvincibilitySignal, Ref<bool>> { }
    public class UpdateDefensiveMinionInvincibilitySignal : Signal<UpdateDefensiveMinionInvincibilitySignal, Ref<bool>> { }
    public class UpdateHeroInvincibilitySignal : Signal<UpdateHeroInvincibilitySignal, Ref<bool>> { }
    public class UpdateOffensiveMinionInvincibilitySignal : Signal<UpdateOffensiveMinionInvincibilitySignal, Ref<bool>> { }
    public class UpdateTimerSignal : Signal<UpdateTimerSignal, Ref<int>> { }
}
