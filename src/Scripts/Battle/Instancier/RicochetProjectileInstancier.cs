/*
 * Instantiates a pooled projectile configured from ProjectileStatsVO, then passes passive skill
 * data and level to its RicochetProjectileComponent. Init must run before Instantiate, because
 * Instantiate reads the skill fields that Init sets.
 */
using Zendenor;
using UnityEngine;
using Zenject;

namespace BriroTia
{
    public class RicochetProjectileInstancier : ProjectileInstancier
    {
        public PassiveSkillsVO passiveSkillsVO;
        public int passiveSkillsLevel;

        #region constructors

        public RicochetProjectileInstancier() { }

        #endregion
        public void Init(
            ProjectileStatsVO projectileStatsVO, 
            BaseItemAI owner, 
            PassiveSkillsVO passiveSkillsVO, 
            int passiveSkillsLevel
            )
        {
            // The base overload handles stats and owner; this overload only adds the two skill
            // fields.
            Init(projectileStatsVO, owner);

            this.passiveSkillsLevel = passiveSkillsLevel;
            this.passiveSkillsVO = passiveSkillsVO;
        }
        
        public override GameObject Instantiate()
        {
            // Without a detector component, the projectile gets a default TagFilter instead of the
            // detector's.
            TagFilter tagFilter = detectorComponent != null ? detectorComponent.TagFilter : new TagFilter();
            
            // The object is taken from a pool keyed by the projectile's resource Id, so it may be
            // a reused instance and is reinitialized below.
            var newProjectile =
                globalResourcesManager.GetPooledGameObjectByResourceId(ProjectileStatsVO.Projectile.Id, container)
                    .GetComponent<BaseProjectileComponent>();
            
            newProjectile.InitComponents(
                ProjectileStatsVO.Projectile, 
                ProjectileStatsVO.AttackType,
                ProjectileStatsVO.AttackRate,
                ProjectileStatsVO.AttackDelay,
                ProjectileStatsVO.AttackValue,
                ProjectileStatsVO.Speed,
                ProjectileStatsVO.AOERange,
                ProjectileStatsVO.AOEMultiplier,
                ProjectileStatsVO.NumberOfProjectilesByEmission,
                tagFilter);
            
            // The pooled prefab must carry a RicochetProjectileComponent; otherwise GetComponent
            // returns null and this line throws.
            newProjectile.GetComponent<RicochetProjectileComponent>().Init(passiveSkillsVO, passiveSkillsLevel);
            
            return newProjectile.gameObject;
        }
    }
}
