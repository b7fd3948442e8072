/*
 * Switches the parent unit to area-of-effect projectiles taken from its level data. It sets the
 * projectile, AOE attack type, multiplier and min/max range on the unit's shared projectile stats.
 * It prewarms pools for the projectile's attack and damage effects, re-initializes the
 * ProjectileInstancier with the changed stats and preloads one pooled prefab instance. Units with
 * no shared information only log an error, and units without a ProjectileInstancier are left
 * unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Zenject;

namespace BriroTia
{
    public class AOEPassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        [Inject] private DiContainer container;
        [Inject] private GameDataModel gameDataModel;
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private VisualEffectManager visualEffectManager;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            PassiveSkillVO = passiveSkillVO;
            IAISharedInformations unitAI = transform.parent.GetComponentInParent<IAISharedInformations>();
            if (unitAI != null)
            {
                ProjectileStatsVO projectileStatsVO = unitAI.GetProjectileStatsVO();

                Zendenor.IOffensiveComponent offensiveComponent = transform.parent.GetComponent<Zendenor.IOffensiveComponent>();
                if (offensiveComponent != null && offensiveComponent.Instancier is ProjectileInstancier)
                {
                    ProjectileInstancier projectileInstance = offensiveComponent.Instancier as ProjectileInstancier;
                    float tmpAOEMultiplier = passiveSkillVO.Levels[currentLevel].PassiveSkillStats.AOEMultiplier;
                    List<float> tmpAOERange = new List<float>();
                    tmpAOERange.Add(passiveSkillVO.Levels[currentLevel].PassiveSkillStats.AOERangeMin);
                    tmpAOERange.Add(passiveSkillVO.Levels[currentLevel].PassiveSkillStats.AOERangeMax);

                    projectileStatsVO.Projectile = gameDataModel.ProjectileModel.Get(passiveSkillVO.Levels[currentLevel].PassiveSkillStats.ProjectileId);
                    projectileStatsVO.AttackType = AttackType.AOE;
                    projectileStatsVO.AOEMultiplier = tmpAOEMultiplier;
                    projectileStatsVO.AOERange = tmpAOERange;

                    // An id of -1 is skipped, so only effects the projectile defines get a pool of
                    // one instance.
                    if (projectileStatsVO.Projectile.OnAttackEffectId != -1)
                    {
                        visualEffectManager.InstantiatePool(projectileStatsVO.Projectile.OnAttackEffectId, 1);
                    }
                    if (projectileStatsVO.Projectile.OnDamageEffectId != -1)
                    {
                        visualEffectManager.InstantiatePool(projectileStatsVO.Projectile.OnDamageEffectId, 1);
                    }

                    // Called after the stats are edited in place, so the instancier receives the
                    // new projectile and area settings.
                    projectileInstance.Init(projectileStatsVO, transform.parent.GetComponentInParent<Zendenor.BaseItemAI>());

                    globalResourcesManager.PreloadPoolByResourceId(projectileStatsVO.Projectile.PrefabAssetId, 1, container);
                }
            }
            else
            {
                Debug.LogError("Should have an Unit AI");
            }
        }
    }
}
