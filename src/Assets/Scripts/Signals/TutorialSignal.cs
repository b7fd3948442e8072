/*
 * Declares twenty-three tutorial signal types. All but three carry no data; ArtilleryAttackSignal,
 * AttackTargetSignal and DestroyTargetSignal carry values.
 */
using UnityEngine;
using Zendenor;
using Zenject;

namespace TutorialSignal
{
    /// <summary>
    /// Carries a Ref&lt;float&gt; then a Ref&lt;Vector3&gt;, and handlers must take them in that
    /// order.
    /// </summary>
    public class ArtilleryAttackSignal : Signal<ArtilleryAttackSignal, Ref<float>, Ref<Vector3>> { }
    /// <summary>
    /// Shares the single Ref&lt;int&gt; payload with DestroyTargetSignal. Because they are separate
    /// types, a handler for one is not called for the other.
    /// </summary>
    public class AttackTargetSignal : Signal<AttackTargetSignal, Ref<int>> { }
    /// <summary>
    /// ByPassCurrentTutorial and DismissCurrentTutorial are separate types with no payload, so
    /// firing one does not reach handlers of the other.
    /// </summary>
    public class ByPassCurrentTutorial : Signal<ByPassCurrentTutorial> { }
    public class CloseHeroPanelSignal : Signal<CloseHeroPanelSignal> { }
    public class CloseTutorialPopup : Signal<CloseTutorialPopup> { }
    public class ColonyIntroOverSignal : Signal<ColonyIntroOverSignal> { }
    public class CombatIntroOverSignal : Signal<CombatIntroOverSignal> { }
    public class CombatOverSignal : Signal<CombatOverSignal> { }
    public class DestroyTargetSignal : Signal<DestroyTargetSignal, Ref<int>> { }
    public class DismissCurrentTutorial : Signal<DismissCurrentTutorial> { }
    public class EnterCombatSignal : Signal<EnterCombatSignal> { }
    public class EnterMainMenuSignal : Signal<EnterMainMenuSignal> { }
    public class MainMenuReadySignal : Signal<MainMenuReadySignal> { }
    public class OnBattleButtonClick : Signal<OnBattleButtonClick> { }
    public class OnHeroTakeDamage : Signal<OnHeroTakeDamage> { }
    public class OnLeaveColonySignal : Signal<OnLeaveColonySignal> { }
    public class OnProgressChange : Signal<OnProgressChange> { }
    public class OnStructureLevelUpClose : Signal<OnStructureLevelUpClose> { }
    public class OnSwitchToHomeTab : Signal<OnSwitchToHomeTab> { }
    public class OnTutorialComplete : Signal<OnTutorialComplete> { }
    public class OnValidateTurretConstruction : Signal<OnValidateTurretConstruction> { }
    public class PlayerLevelUpClose : Signal<PlayerLevelUpClose> { }
    public class SeasonAnimEnd : Signal<SeasonAnimEnd> { }
}
