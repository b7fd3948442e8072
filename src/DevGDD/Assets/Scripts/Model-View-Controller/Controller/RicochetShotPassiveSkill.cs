/*
 * Switches the parent unit's attack over to ricochet projectiles. Init looks up the level's
 * projectile data, writes it into the parent's shared projectile stats with the default attack
 * type and initialises the injected instancier with those stats. It then hands the instancier to
 * the parent's offensive component and marks its projectiles as auto-managed. Nothing changes
 * unless the parent has both an offensive component and shared AI information.
 */
using Zendenor;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class RicochetShotPassiveSkill : MonoBehaviour, IPassiveSkill
    {
        public PassiveSkillsVO PassiveSkillVO { get; private set; }

        [Inject]
        private GameDataModel gameDataModel;
        [Inject]
        private RicochetProjectileInstancier projectileInstancier;
        [Inject]
        private VisualEffectManager visualEffectManager;
        [Inject]
        private DiContainer container;
        [Inject]
        private GlobalResourcesManager globalResourcesManager;

        private IOffensiveComponent offensiveComponent;

        public void Init(PassiveSkillsVO passiveSkillVO, int currentLevel)
        {
            PassiveSkillVO = passiveSkillVO;
            this.offensiveComponent = transform.parent.GetComponent<IOffensiveComponent>();

            if (this.offensiveComponent != null)
            {
                // The projectile id comes from the current level's stats, so different levels can
                // use different projectiles.
                var projectileId = PassiveSkillVO.Levels[currentLevel].PassiveSkillStats.ProjectileId;

                var aISHaredInformationComponent = transform.parent.GetComponent<IAISharedInformations>();
                if (aISHaredInformationComponent != null)
                {
                    var projectileVO = gameDataModel.ProjectileModel.Get(projectileId);

                    var aiStatsVO = aISHaredInformationComponent.GetProjectileStatsVO();
                    aiStatsVO.Projectile = projectileVO;
                    aiStatsVO.AttackType = AttackType.Default;

                    // Stats are fetched again after the edits above, so the instancier sees the
                    // projectile and attack type set here.
                    projectileInstancier.Init(aISHaredInformationComponent.GetProjectileStatsVO(), transform.parent.GetComponent<BaseItemAI>(), passiveSkillVO, currentLevel);

                    // Pools are warmed only when the projectile id resolved to data, but the
                    // instancier is assigned to the offensive component below either way.
                    if (projectileVO != null)
                    {
                        globalResourcesManager.PreloadPoolByResourceId(projectileVO.PrefabAssetId, 1, container);
                        this.visualEffectManager.InstantiatePool(projectileVO.OnAttackEffectId, 1);
                        this.visualEffectManager.InstantiatePool(projectileVO.OnDamageEffectId, 1);
                        this.visualEffectManager.InstantiatePool(projectileVO.TrailEffectId, 1);
                    }
                    
                    offensiveComponent.Instancier = projectileInstancier;
                    offensiveComponent.AutoManagedProjectile = true;
                }
            }
        }
    }
}
