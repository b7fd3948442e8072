/*
 * Creates and recycles skill objects for one owner through the global resources pool. Init records
 * the skill, its level and its owner, and preloads one pooled copy of the skill prefab. Init must
 * run before Instantiate or Destroy, because both look up the prefab by the stored skill's asset
 * id.
 */
using UnityEngine;
using Zenject;
using Zendenor;

namespace BriroTia
{
    public class SkillInstancier : IGameObjectInstancier<GameObject>
    {
        [Inject]
        private DiContainer diContainer;

        [Inject]
        private GlobalResourcesManager globalResourcesManager;

        [Inject]
        private GameDataModel gameDataModel;

        [Inject]
        private VisualEffectManager visualEffectManager;

        public SkillVO SkillVO { get; private set; }
        public int SkillLevel { get; private set; }
        public GameObject Owner { get; private set; }
        public GameObject Original { get; private set; }

        public void Init(SkillVO skillVO, int skillLevel, GameObject owner)
        {
            SkillVO = skillVO;
            SkillLevel = skillLevel;
            Owner = owner;
            globalResourcesManager.PreloadPoolByResourceId(SkillVO.PrefabAssetId, 1, diContainer);
        }

        public void Destroy(GameObject obj)
        {
            globalResourcesManager.DespawnResource(obj, SkillVO.PrefabAssetId);
        }

        public GameObject Instantiate()
        {
            GameObject obj = globalResourcesManager.GetPooledGameObjectByResourceId(SkillVO.PrefabAssetId, diContainer);
            // SkillLevel is used as an index into Levels, so level 0 takes the first entry. The
            // skill component is initialized on every reuse, and before the positioned overload
            // moves it.
            obj.GetComponent<IAISkillComponent>().Init(Owner.transform, SkillVO, SkillVO.Levels[SkillLevel]);
            return obj;
        }

        public GameObject Instantiate(Vector3 position, Quaternion rotation)
        {
            GameObject obj = Instantiate();
            obj.transform.position = position;
            obj.transform.rotation = rotation;
            return obj;
        }
    }
}
