/*
 * Trigger kinds for tutorials. Values follow declaration order, from OnEnterMainMenu = 0 to
 * WhileHeroSwitchReady = 21, so inserting a member renumbers every member after it.
 */
namespace BriroTia
{
    public enum TutorialTriggerType
    {
        OnEnterMainMenu,
        OnMainMenuReady,
        OnEnterCombat,
        OnCombatIntroOver,
        OnColonyIntroOver,
        OnLeaveColony,
        OnCombatOver,
        OnHeroPanelClose,
        OnPlayerLevelUpClose,
        OnStructureLevelUpClose,
        OnHeroTakeDamage,
        OnCrateRewardClose,
        OnBattleButtonClick,
        OnSwitchToHomeTab,
        OnValidateTurretConstruction,
        OnReachMapPoint,
        Sequence,
        OnArtilleryAttack,
        OnAttackTarget,
        OnDestroyTarget,
        WhileSkillReady,
        WhileHeroSwitchReady
    }
}
