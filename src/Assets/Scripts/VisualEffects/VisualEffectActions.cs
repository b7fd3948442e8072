namespace BriroTia
{
    // The moments of an item's life that an effect component plays a visual effect for.
    public enum VisualEffectActions
    {
        OnSpawn,
        OnAttack,
        OnAttackSecondary,
        OnAttackShield,
        OnDamageToGive,
        OnDamageToReceive,
        OnSkillEffectApplied,
        OnDestruction,
        Continuous
    }
}
