/*
 * Shows the building placed on one slot and keeps it in step with the slot's data. Refresh looks
 * up the data for the slot's building level, copies it and adds the slot's hero. It replaces the
 * building object only when the prefab asset id changes. BounceAndOutline and RemoveHighlight act
 * on that spawned building, so Refresh must have created one first.
 */
using System;
using UnityEngine;
using Zenject;
using DG.Tweening;
using GameSparks.Core;

namespace BriroTia
{
    public class BuildingSlot : MonoBehaviour
    {
        public Action<SlotVO> OnRemoveSlot;
        public Action<SlotVO> OnMovingSlot;
        public Action<SlotVO> OnStopMovingSlot;

        [Inject]
        DiContainer container;
        [Inject]
        ServerModel serverModel;
        [Inject]
        GameDataModel gameDataModel;
        [Inject]
        GameManager gameManager;
        [Inject]
        GlobalResourcesManager globalResourcesManager;

        /// <summary>
        /// Must be assigned before Refresh, which reads it without a null check.
        /// </summary>
        SlotVO slotVO;
        public SlotVO SlotVO {
            get { return slotVO; }
            set { slotVO = value; }
        }

        BuildingVO buildingVO;
        public BuildingVO BuildingVO {
            get { return buildingVO; }
        }

        BuildingAI building;
        public BuildingAI Building {
            get { return building; }
        }

        private ParticleSystem landingParticles;



        #region Mozgatás, cserélés
        public void BounceAndOutline()
        {
            // DOComplete ends any running tween first, so quick repeated bounces start from the
            // resting scale; the yoyo then goes to 1.1 and back over 2 × 0.07 s.
            building.transform.DOComplete();
            building.transform.DOScale(1.1f, 0.07f).SetLoops(2, LoopType.Yoyo);
            var defensiveHighlight = building.gameObject.GetComponent<DefensiveHighlightComponent>();
            if (defensiveHighlight != null)
            {
                defensiveHighlight.PlayHighlightEffect();
            }
        }

        public void RemoveHighlight()
        {
            var defensiveHighlight = building.gameObject.GetComponent<DefensiveHighlightComponent>();
            if (defensiveHighlight != null)
            {
                defensiveHighlight.PlayRemoveHighlightEffect();
            }
        }

        #endregion


        #region Épület
        public void Refresh()
        {
            // A BuildingId of -1 marks an empty slot, so its data and object are dropped.
            if (slotVO.BuildingId != -1)
            {
                // Starting at -1 means the first Refresh, with no data held yet, always spawns a
                // prefab.
                int oldPrefabId = -1;
                if (buildingVO != null)
                {
                    oldPrefabId = buildingVO.PrefabAssetId;
                }

                // Hero fields are written on the copy from ShallowCopy, not on the entry held in
                // Levels.
                buildingVO = gameDataModel.BuildingModel.Get(slotVO.BuildingId).Levels[slotVO.Level].ShallowCopy();
                buildingVO.HeroId = slotVO.HeroId;
                buildingVO.HeroLevel = slotVO.HeroLevel;

                // A level change that keeps the same prefab reuses the existing object.
                if (oldPrefabId != buildingVO.PrefabAssetId)
                {
                    ClearBuildingPrefab();
                    AddPrefab();
                }
            }
            else
            {
                buildingVO = null;
                ClearBuildingPrefab();
            }
        }

        void ClearBuildingPrefab()
        {
            if (building != null)
            {
                GameObject.Destroy(building.gameObject);
            }
        }

        void AddPrefab()
        {
            if (buildingVO != null)
            {
                // Going through the container lets Zenject fill the new building's injected
                // fields.
                building = container.InstantiatePrefabForComponent<BuildingAI>(globalResourcesManager.GetResourceById<GameObject>(buildingVO.PrefabAssetId));
                building.InitComponents(buildingVO, null, slotVO.StoneLevel);

                // For example, slot Id 5 with "Tower" at level 3 gives "5_Building-Tower3".
                building.name = slotVO.Id + "_Building-" + buildingVO.Name + buildingVO.Level;
                building.transform.parent = transform;
                building.transform.localPosition = Vector3.zero;
            }
        }
        #endregion


        public class Factory : Factory<BuildingSlot>
        {
        }
    }
}
