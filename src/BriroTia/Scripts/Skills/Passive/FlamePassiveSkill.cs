/*
 * Reconfigures the parent unit to fire area-of-effect projectiles. From the current level it picks
 * a projectile and sets the AOE multiplier and a min/max range on the unit's shared projectile
 * stats. It then re-initializes the unit's ProjectileInstancier with those stats. It also sets
 * this skill's own offensive amount to the negated AttackValue and preloads one pooled instance of
 * the new projectile prefab, all within Init.
 */
using Zendenor;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class FlamePassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        [Inject] private GameDataModel gameDataModel;
        [Inject] private GlobalResourcesManager globalResourcesManager;
        [Inject] private DiContainer container;

        private IOffensiveComponent skillOffensiveComponent;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            PassiveSkillVO = passiveSkillVO;

            // Looks on the parent and its ancestors for the shared unit information; without it
            // only an error is logged.
            IAISharedInformations unitAI = transform.parent.GetComponentInParent<IAISharedInformations>();
            if (unitAI != null)
            {
                ProjectileStatsVO projectileStatsVO = unitAI.GetProjectileStatsVO();

                Zendenor.IOffensiveComponent offensiveComponent = transform.parent.GetComponent<Zendenor.IOffensiveComponent>();
                // Only units whose instancier is a ProjectileInstancier are changed; others are
                // left as they were.
                if (offensiveComponent != null && offensiveComponent.Instancier is ProjectileInstancier)
                {
                    if (offensiveComponent != null)
                    {
                        offensiveComponent.OnEmission += OffensiveComponent_OnEmission;
                    }
                    skillOffensiveComponent = GetComponent<IOffensiveComponent>();
                    if (skillOffensiveComponent != null)
                    {
                        skillOffensiveComponent.SetAmount(0, -PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.AttackValue);
                    }
                    ProjectileInstancier projectileInstance = offensiveComponent.Instancier as ProjectileInstancier;
                    float tmpAOEMultiplier = passiveSkillVO.Levels[currentLevel].PassiveSkillStats.AOEMultiplier;
                    // The range list holds exactly two values, in the order min then max.
                    List<float> tmpAOERange = new List<float>();
                    tmpAOERange.Add(passiveSkillVO.Levels[currentLevel].PassiveSkillStats.AOERangeMin);
                    tmpAOERange.Add(passiveSkillVO.Levels[currentLevel].PassiveSkillStats.AOERangeMax);

                    projectileStatsVO.Projectile = gameDataModel.ProjectileModel.Get(passiveSkillVO.Levels[currentLevel].PassiveSkillStats.ProjectileId);
                    projectileStatsVO.AttackType = AttackType.AOE;
                    projectileStatsVO.AOEMultiplier = tmpAOEMultiplier;
                    projectileStatsVO.AOERange = tmpAOERange;

                    // The stats object is edited in place first, so the instancier receives the
                    // projectile, attack type, multiplier and range set just above.
                    projectileInstance.Init(projectileStatsVO, transform.parent.GetComponentInParent<BaseItemAI>());

                    // Puts one instance of the new prefab in the pool so one is ready before the
                    // first shot.
                    globalResourcesManager.PreloadPoolByResourceId(projectileStatsVO.Projectile.PrefabAssetId, 1, container);
                }
            }
            else
            {
                Debug.LogError("Should have an Unit AI");
            }
        }

        private void OffensiveComponent_OnEmission(object sender, System.EventArgs e)
        {
        }
    }
}
