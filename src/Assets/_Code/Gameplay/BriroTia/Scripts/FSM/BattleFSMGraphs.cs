/*
 * Builds the battle and colony AI state machines in code and gives each AI the one that fits it.
 * For picks a graph from the AI's type and flags. Get builds that graph on the first request,
 * caches it by name and returns the same FSMData to every later caller. Each builder sets its
 * initial state and its own states, and Get then appends the shared stun and kill handling to
 * every graph it builds. State, When and On turn plain arguments into the FSM data records, with
 * enum events folded into the same uint id space as raw numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using Zendenor;
using Zendenor.GamePlay.Components.Detection;
using Zendenor.Heimdall;

namespace BriroTia
{
    public static class BattleFSMGraphs
    {
        /// <summary>
        /// Raw event id for the any-state jump to Move, which only the offensive hero graph
        /// declares. It is internal, so other code in the assembly can raise it. An enum event that
        /// On converts to the same number could not be told apart from it.
        /// </summary>
        internal const uint ManualDestinationEvent = 27;

        /// <summary>
        /// Private cache of built graphs, never cleared. Every AI of one kind shares one FSMData
        /// instance, so a change made to that instance reaches all of them.
        /// </summary>
        private static readonly Dictionary<string, FSMData> graphs = new Dictionary<string, FSMData>();

        /// <summary>
        /// The checks run in this order and the first match wins. Defensive UnitAI and defensive
        /// MinionAI both get the one cached DefensiveUnit graph. A BuildingAI gets Tower only if it
        /// has both an offensive and a detector component; without them, like any AI matching no
        /// branch, it gets null.
        /// </summary>
        public static FSMData For(BaseItemAI ai)
        {
            if (ai is UnitAI)
            {
                return (ai as UnitAI).IsDefensive ? Get("DefensiveUnit", DefensiveUnit) : Get("OffensiveHero", OffensiveHero);
            }
            if (ai is DroneMinionAI)
            {
                return Get("Drone", Drone);
            }
            if (ai is MinionAI)
            {
                return (ai as MinionAI).IsDefensive ? Get("DefensiveUnit", DefensiveUnit) : Get("OffensiveMinion", OffensiveMinion);
            }
            if (ai is PatrolMinionAI)
            {
                return Get("PatrolMinion", PatrolMinion);
            }
            if (ai is BuildingAI && ai.GetComponent<IOffensiveComponent>() != null && ai.GetComponent<IDetectorComponent>() != null)
            {
                return Get("Tower", Tower);
            }
            return null;
        }

        /// <summary>
        /// Build must set initialState, because the Stunned state reads it right after build runs
        /// to know where OnStunEnded leads. A graph starting in Waiting, for example, returns there
        /// after a stun. The name is both the cache key and the asset name, so two builders must
        /// not share one.
        /// </summary>
        private static FSMData Get(string name, System.Action<FSMData> build)
        {
            FSMData data;
            if (!graphs.TryGetValue(name, out data))
            {
                data = ScriptableObject.CreateInstance<FSMData>();
                data.name = name;
                build(data);
                // These shared entries are appended after the builder's own, so in the offensive
                // hero list the manual destination jump comes first.
                data.anyStateTransitions.Add(On(SharedFSMEvents.OnStunned, "Stunned"));
                data.anyStateTransitions.Add(On(SharedFSMEvents.OnKilled, "GameEnded"));
                data.states.Add(State("Stunned", typeof(StunState), Actions(), Actions(), Actions(),
                    On(SharedFSMEvents.OnStunEnded, data.initialState)));
                data.states.Add(State("GameEnded", typeof(GameEndedState), Actions(), Actions(), Actions()));
                graphs[name] = data;
            }
            return data;
        }

        // Offensive hero: led by the player's taps (destination or target), or in autoplay searching its targets and using its skill when ready.
        private static void OffensiveHero(FSMData data)
        {
            // IsAutoplayActive is listed before the tap checks in Idle. Each Auto state and Search
            // leads back to Idle on autoplay's false outcome.
            data.initialState = "Idle";
            data.anyStateTransitions.Add(On(ManualDestinationEvent, "Move"));
            data.states.Add(State("Idle", null, Actions(new StopMovement()), Actions(), Actions(),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsAutoplayActive(), "Search"),
                When(new IsCurrentTargetInRange(), "Attack"), // a target tapped within range: no walk
                When(new IsDestinationSet(), "Move"),
                When(new IsEnemyInRange(), "Attack")));
            data.states.Add(State("Move", null, Actions(new StartMovement()), Actions(new UpdateMovement()), Actions(new StopMovement()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsCurrentTargetInRange(), "Attack"),
                When(new IsDestinationReached(), "Idle"),
                When(new HasDestinationChanged(), "Move")));
            data.states.Add(State("Attack", null, Actions(), Actions(new StartAttack(), new StartLookAtTarget()), Actions(new StopAttack(), new StopLookAtTarget()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new HasDestinationChanged(), "Move"),
                When(new IsEnemyInRange(), "Idle", false)));
            // Search's enter action picks the closest target. IsCurrentTargetDestroyed points back
            // at Search to pick again, and once a destination is set the hero walks in AutoMove.
            data.states.Add(State("Search", null, Actions(new FindClosestTarget()), Actions(), Actions(),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsAutoplayActive(), "Idle", false),
                When(new IsCurrentTargetInRange(), "AutoAttack"),
                When(new IsCurrentTargetDestroyed(), "Search"),
                When(new IsDestinationSet(), "AutoMove")));
            data.states.Add(State("AutoMove", null, Actions(new StartMovement()), Actions(new UpdateMovement()), Actions(new StopMovement()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsAutoplayActive(), "Idle", false),
                When(new IsCurrentTargetInRange(), "AutoAttack"),
                When(new IsEnemyInRange(), "AutoAttack"),
                When(new IsCurrentTargetDestroyed(), "Search"),
                When(new IsDestinationReached(), "Search")));
            // UseSkill is only among AutoAttack's update actions; Attack does not carry it.
            data.states.Add(State("AutoAttack", null, Actions(), Actions(new StartAttack(), new StartLookAtTarget(), new UseSkill()), Actions(new StopAttack(), new StopLookAtTarget()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsAutoplayActive(), "Idle", false),
                When(new IsEnemyInRange(), "Search", false)));
        }

        // Offensive minion: walks to the closest defender on its path and attacks what comes in range.
        private static void OffensiveMinion(FSMData data)
        {
            // Waiting leaves only on IsGameRunning's true outcome. The defensive, drone and tower
            // graphs start from the same kind of Waiting state.
            data.initialState = "Waiting";
            data.states.Add(State("Waiting", null, Actions(), Actions(), Actions(),
                When(new IsGameRunning(), "Search")));
            data.states.Add(State("Search", null, Actions(new FindClosestTarget()), Actions(), Actions(),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsCurrentTargetInRange(), "Attack"),
                When(new IsCurrentTargetDestroyed(), "Search"),
                When(new IsDestinationSet(), "Move")));
            data.states.Add(State("Move", null, Actions(new StartMovement()), Actions(new UpdateMovement()), Actions(new StopMovement()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsCurrentTargetInRange(), "Attack"),
                When(new IsEnemyInRange(), "Attack"),
                When(new IsCurrentTargetDestroyed(), "Search"),
                When(new IsDestinationReached(), "Search")));
            data.states.Add(State("Attack", null, Actions(), Actions(new StartAttack(), new StartLookAtTarget()), Actions(new StopAttack(), new StopLookAtTarget()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Search", false)));
        }

        // Defensive minion or hero: chases the selected hero and attacks what comes in range.
        private static void DefensiveUnit(FSMData data)
        {
            data.initialState = "Waiting";
            data.states.Add(State("Waiting", null, Actions(), Actions(), Actions(),
                When(new IsGameRunning(), "Chase")));
            // The selected hero is made the current target before StartMovement runs.
            data.states.Add(State("Chase", null, Actions(new SetCurrentTargetToSelectedHero(), new StartMovement()), Actions(new UpdateMovement()), Actions(new StopMovement()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Attack")));
            data.states.Add(State("Attack", null, Actions(), Actions(new StartAttack(), new StartLookAtTarget()), Actions(new StopAttack(), new StopLookAtTarget()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Chase", false)));
        }

        // Drone: follows its movement target (the selected hero) and attacks what comes in range.
        private static void Drone(FSMData data)
        {
            data.initialState = "Waiting";
            data.states.Add(State("Waiting", null, Actions(), Actions(), Actions(),
                When(new IsGameRunning(), "Follow")));
            // Follow's exit stops only the follow look-at, not the movement, and Attack keeps
            // UpdateMovement among its update actions, so the drone moves while it fights.
            data.states.Add(State("Follow", null, Actions(new StartMovement(), new StartLookAtTargetOnFollow()), Actions(new UpdateMovement()), Actions(new StopLookAtTargetOnFollow()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Attack")));
            // Attack turns toward the closest enemy in range rather than the current target.
            data.states.Add(State("Attack", null, Actions(), Actions(new StartAttackWithPriority(), new StartLookAtClosestEnemyInRange(), new UpdateMovement()), Actions(new StopAttack(), new StopLookAtTarget()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Follow", false)));
        }

        // Tower: turns to and shoots at what comes in range, once the battle runs.
        private static void Tower(FSMData data)
        {
            // No Tower state has a movement action.
            data.initialState = "Waiting";
            data.states.Add(State("Waiting", null, Actions(), Actions(), Actions(),
                When(new IsGameRunning(), "Idle")));
            data.states.Add(State("Idle", null, Actions(), Actions(), Actions(),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Attack")));
            data.states.Add(State("Attack", null, Actions(), Actions(new StartAttack(), new StartLookAtClosestEnemyInRange()), Actions(new StopAttack(), new StopLookAtTarget()),
                When(new IsGameRunning(), "GameEnded", false),
                When(new IsEnemyInRange(), "Idle", false)));
        }

        // Patrol minion of the colony: walks from one of its places to another, waits or stops when told.
        private static void PatrolMinion(FSMData data)
        {
            // This graph has no IsGameRunning check, yet Get still adds Stunned and GameEnded to
            // it.
            data.initialState = "Walk";
            // Reaching the destination targets Walk itself, whose enter action sets a new random
            // patrol destination. WalkerState and MinionInputEvent values arrive as events through
            // On.
            data.states.Add(State("Walk", null, Actions(new SetRandomPatrolDestination(), new StartMovement()), Actions(new UpdateMovement()), Actions(new StopMovement()),
                When(new IsDestinationReached(), "Walk"),
                On(WalkerState.Wait, "Wait"),
                On(MinionInputEvent.Stop, "Stopped")));
            data.states.Add(State("Wait", null, Actions(), Actions(), Actions(),
                On(WalkerState.Walk, "Walk"),
                On(MinionInputEvent.Stop, "Stopped")));
            data.states.Add(State("Stopped", null, Actions(), Actions(), Actions(),
                On(MinionInputEvent.StartPatrolling, "Walk")));
        }

        /// <summary>
        /// Actions() yields an empty array for a phase with nothing to do.
        /// </summary>
        private static FSMActionData[] Actions(params FSMActionData[] actions)
        {
            return actions;
        }

        /// <summary>
        /// The custom state type is stored as its assembly-qualified name, or null for a plain
        /// state. The three action arrays and the transitions are added to the state's lists, so
        /// none of them may be null.
        /// </summary>
        private static FSMStateData State(string name, System.Type customState, FSMActionData[] onEnter, FSMActionData[] actions, FSMActionData[] onExit, params FSMTransitionData[] transitions)
        {
            FSMStateData state = new FSMStateData();
            state.name = name;
            state.customState = customState != null ? customState.AssemblyQualifiedName : null;
            state.onEnterActions.AddRange(onEnter);
            state.actions.AddRange(actions);
            state.onExitActions.AddRange(onExit);
            state.transitions.AddRange(transitions);
            return state;
        }

        /// <summary>
        /// trueState records which outcome of the decision this transition stands for. The builders
        /// pass false for cases such as IsGameRunning leading to GameEnded.
        /// </summary>
        private static FSMTransitionData When(FSMDecisionData decision, string targetState, bool trueState = true)
        {
            FSMTransitionData transition = new FSMTransitionData();
            transition.decision = decision;
            transition.trueState = trueState;
            transition.targetState = targetState;
            return transition;
        }

        /// <summary>
        /// An enum event becomes its numeric value, so members of different enums with equal
        /// numbers give the same id. A negative member makes Convert.ToUInt32 throw
        /// OverflowException.
        /// </summary>
        private static FSMTransitionData On(System.Enum eventId, string targetState)
        {
            return On(System.Convert.ToUInt32(eventId), targetState);
        }

        private static FSMTransitionData On(uint eventId, string targetState)
        {
            FSMTransitionData transition = new FSMTransitionData();
            transition.eventId = eventId;
            transition.targetState = targetState;
            return transition;
        }
    }
}
