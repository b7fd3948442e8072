/*
 * Spawns heroes on the defensive side of a battle and tracks the ones still alive. SpawnHero
 * clones a HeroVO, inverts its tag lists, creates the prefab through the DI container and replaces
 * navmesh steering with an AgentLinkMover. It then loads the defensive state-machine data and
 * attaches a screen-space health bar. Each unit joins DefensiveHeroes and leaves it, deactivated,
 * when its defensive component raises OnDestroyed. FindDefensiveHero hit-tests a point against
 * those units.
 */
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using Zendenor.Heimdall;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Zenject;

namespace BriroTia
{
    public class DefensiveHeroController : MonoBehaviour
    {
        [Inject]
        private GameDataModel gameDataModel;
        [Inject]
        private HeroModel heroModel;
        [Inject]
        private GlobalResourcesManager globalResourcesManager;
        [Inject]
        private DiContainer container;
        [Inject]
        private HeroHealthBar.Factory heroHealthBarFactory;

        [SerializeField]
        private FSMData defensiveHeroData;

        [SerializeField]
        private Vector2 unitHealthBarSize;

        /// <summary>
        /// Holds spawned heroes that have not yet raised OnDestroyed, in spawn order.
        /// </summary>
        private List<UnitAI> defensiveHeroes = new List<UnitAI>();
        public List<UnitAI> DefensiveHeroes { get { return defensiveHeroes; } }


        /// <summary>
        /// Test spawn with a random hero and level. Integer Random.Range excludes its max, so a
        /// hero with 5 levels gets level 1 to 3. An empty hero list makes the index fail.
        /// </summary>
        public void SpawnHero()
        {
            IList<HeroVO> availableHeroesVO = heroModel.Get();
            HeroVO heroVO = availableHeroesVO[UnityEngine.Random.Range(0, availableHeroesVO.Count)];

            int level = UnityEngine.Random.Range(1, heroVO.Levels.Count - 1);

            Vector3 position = new Vector3(0f, 1f, 26f);

            // Spawns without stones, passing -1 as the stone level.
            SpawnHero(heroVO, level, position, null, -1);

        }

        public UnitAI SpawnHero(HeroVO originHeroVO, int level, Vector3 position, List<StoneVO> stoneList, int stonesLevel)
        {
            // Level 0 is refused and null returned, so callers must handle a null unit.
            if (level == 0)
            {
                Debug.LogWarning("can not spwan hero of level 0");
                return null;
            }

            HeroVO heroVO = originHeroVO.Clone();
            Debug.Log("Spawn hero : " + heroVO.Name + " of level : " + level);

            // Each of the four tag lists, on the hero and on its skill, is inverted once for this
            // spawn.
            RagnaTagList.InvertTags(heroVO.skillVO.DetectableTags);
            RagnaTagList.InvertTags(heroVO.skillVO.DetectionTags);
            RagnaTagList.InvertTags(heroVO.DetectableTags);
            RagnaTagList.InvertTags(heroVO.DetectionTags);
            heroVO.skillVO.DoTransfertSkill = false;


            // Instantiating through the container lets the prefab's components receive their
            // [Inject] fields.
            UnitAI unitAI = container.InstantiatePrefabForComponent<UnitAI>(globalResourcesManager.GetResourceById<GameObject>(heroVO.PrefabAssetId));

            unitAI.InitComponents(heroVO, level, true, stoneList, stonesLevel);

            unitAI.gameObject.name = "Defensive_" + heroVO.Name;
            unitAI.transform.parent = BattleMediator.Instance.CurrentMap.transform;
            unitAI.transform.position = position;

            //we make the navmesh agent down of the hero, because his possition will be handle by LInkMover
            unitAI.GetComponent<UnityNavmeshAgentMovementComponent>().enabled = false;
            // An areaMask of -1 sets every bit and allows all navmesh areas; the agent itself is
            // then disabled.
            NavMeshAgent agent = unitAI.GetComponent<NavMeshAgent>();
            agent.areaMask = -1;
            agent.enabled = false;

            AgentLinkMover agentLinkMover = unitAI.gameObject.AddComponent<AgentLinkMover>(); ;
            agentLinkMover.method = OffMeshLinkMoveMethod.Parabola;

            FSMMonoController fsmMonoController = unitAI.GetComponent<FSMMonoController>();
            fsmMonoController.ResetWithNewInitialData(defensiveHeroData);


            IDefensiveComponent idefensiveComponent = unitAI.GetComponent<IDefensiveComponent>();
            // Unsubscribed again in DefensiveComponent_OnDestroyed, so each unit is handled once.
            idefensiveComponent.OnDestroyed += DefensiveComponent_OnDestroyed;

            if (gameDataModel.Cheat.isDefenseUnitInvincible)
            {
                idefensiveComponent.Invincibility = true;
            }

            HeroHealthBar unitHealthBar = heroHealthBarFactory.Create();
            // Passing false keeps the bar's local layout values instead of preserving its world
            // position under the canvas.
            unitHealthBar.transform.SetParent(BattleMediator.Instance.ScreenSpaceCanvas, false);
            unitHealthBar.Init(unitAI, unitAI.healthBarAnchor);

            unitHealthBar.rectTransform.sizeDelta = unitHealthBarSize;

            SphereDetectableComponent sphereDetectableComponent = unitAI.GetComponent<SphereDetectableComponent>();
            SphereCollider sphereCollider = sphereDetectableComponent.SphereCollider;
            // Shrinks the detection sphere and lowers it by 0.5; FindDefensiveHero tests clicks
            // against this collider.
            sphereCollider.radius = 0.75f;
            sphereCollider.center = new Vector3(0, -0.5f, 0);

            unitAI.transform.localEulerAngles = new Vector3(0, 180f, 0f);

            defensiveHeroes.Add(unitAI);



            return unitAI;
        }

        /// <summary>
        /// Unsubscribes, hides the unit and drops it from the list, so FindDefensiveHero no longer
        /// considers it.
        /// </summary>
        private void DefensiveComponent_OnDestroyed(object sender, EventArgs e)
        {
            IDefensiveComponent idefensiveComponent = sender as IDefensiveComponent;
            idefensiveComponent.OnDestroyed -= DefensiveComponent_OnDestroyed;
            idefensiveComponent.gameObject.SetActive(false);
            defensiveHeroes.Remove(idefensiveComponent.gameObject.GetComponent<UnitAI>());
        }

        /// <summary>
        /// Returns the first hero, in spawn order, whose collider bounds contain the point, or null
        /// when none does. The bounds are an axis-aligned box around the sphere, so points near its
        /// corners but outside the sphere also match.
        /// </summary>
        internal UnitAI FindDefensiveHero(Vector3 positionClick)
        {
            foreach (UnitAI unitAI in defensiveHeroes)
            {
                SphereDetectableComponent sphereDetectableComponent = unitAI.GetComponent<SphereDetectableComponent>();
                if (sphereDetectableComponent.SphereCollider.bounds.Contains(positionClick))
                {
                    return unitAI;
                }
            }
            return null;
        }
    }
}
