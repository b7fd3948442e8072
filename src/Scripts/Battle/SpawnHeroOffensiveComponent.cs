/*
 * Links a building to its assigned hero in two settings, chosen by which Init is called. The
 * battle Init subscribes to the building's defensive component. On the first thing it receives, it
 * spawns the hero through the DefensiveHeroController at the building position plus spawnOffset
 * and announces it with a signal. The colony Init places an inert copy of the hero's prefab as a
 * child of the building.
 */
using UnityEngine;
using Zendenor;
using Zenject;

namespace BriroTia
{
    /** A building that houses a hero: in battle, the hero comes out to defend it when the building is first attacked **/
    public class SpawnHeroOffensiveComponent : MonoBehaviour
    {
        [Inject] private HeroModel heroModel;
        [Inject] private BattleSignal.SpawnDefensiveHeroSignal spawnDefensiveHeroSignal;

        /// <summary>
        /// This offset is added to the building's world position; by default the hero appears 1.5
        /// units back along z.
        /// </summary>
        [SerializeField] private Vector3 spawnOffset = new Vector3(0f, 0f, -1.5f);

        private DefensiveHeroController defensiveHeroController;
        private SlotVO slotVO;
        private int stonesLevel;
        private IDefensiveComponent buildingDefensiveComponent;
        private GameObject displayedHero;

        public void Init(DefensiveHeroController defensiveHeroController, SlotVO slotVO, int stonesLevel)
        {
            this.defensiveHeroController = defensiveHeroController;
            this.slotVO = slotVO;
            this.stonesLevel = stonesLevel;
            buildingDefensiveComponent = GetComponent<IDefensiveComponent>();
            // The handler is attached only when a hero is assigned (HeroId not -1), its level is
            // above 0 and the building has a defensive component; otherwise nothing ever spawns.
            if (slotVO.HeroId != -1 && slotVO.HeroLevel > 0 && buildingDefensiveComponent != null)
            {
                buildingDefensiveComponent.OnReceived += Building_OnReceived;
            }
        }

        /** In the colony: the hero assigned to the building stands on it, as a model only **/
        public void Init(BuildingSlot buildingSlot, DiContainer container, GlobalResourcesManager globalResourcesManager)
        {
            // Any previously displayed hero is destroyed first, so calling this again replaces the
            // model instead of stacking copies.
            if (displayedHero != null)
            {
                Destroy(displayedHero);
            }
            SlotVO slot = buildingSlot.SlotVO;
            // HeroId -1 means no hero, and an id the model cannot resolve also gives null; in both
            // cases no model is shown.
            HeroVO heroVO = slot.HeroId != -1 ? heroModel.Get(slot.HeroId) : null;
            if (heroVO == null)
            {
                return;
            }
            displayedHero = container.InstantiatePrefab(globalResourcesManager.GetResourceById<GameObject>(heroVO.PrefabAssetId), transform);
            displayedHero.transform.localPosition = Vector3.zero;
            // Every MonoBehaviour on the copy is disabled so its scripts do not run on the colony
            // model.
            foreach (MonoBehaviour behaviour in displayedHero.GetComponents<MonoBehaviour>())
            {
                behaviour.enabled = false;
            }
        }

        private void Building_OnReceived(object sender, ReceiverComponentEventArgs e)
        {
            // Unsubscribing first makes the hero spawn once only, on the first receipt.
            buildingDefensiveComponent.OnReceived -= Building_OnReceived;
            HeroVO heroVO = heroModel.Get(slotVO.HeroId);
            // If the hero id no longer resolves or SpawnHero returns null, no signal is fired.
            UnitAI hero = heroVO != null ? defensiveHeroController.SpawnHero(heroVO, slotVO.HeroLevel, transform.position + spawnOffset, null, stonesLevel) : null;
            if (hero != null)
            {
                spawnDefensiveHeroSignal.Fire(hero.GetCachedItemComponent<IDefensiveComponent>());
            }
        }
    }
}
