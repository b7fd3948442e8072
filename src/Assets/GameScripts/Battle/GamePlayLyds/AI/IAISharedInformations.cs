/*
 * Exposes the attack effect id, two effect anchors and the projectile stats that a unit's AI
 * shares with other code; UnitAI implements it.
 */
using UnityEngine;

namespace BriroTia
{
    public interface IAISharedInformations
    {
        int OnAttackEffectId { get; }
        Transform EffectAnchor { get; set; }
        Transform SkillEffectAnchor { get; set; }

        ProjectileStatsVO GetProjectileStatsVO();
    }
}
