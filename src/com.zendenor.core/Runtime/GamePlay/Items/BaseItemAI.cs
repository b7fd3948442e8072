/*
 * Base for item AIs: cached access to the item's components, creation of missing ones, and on
 * Start a default state graph for an empty state machine. Subclasses supply InitAI and StartAI.
 */
using BriroTia;
using UnityEngine;
using Zendenor.GamePlay.Items;
using Zendenor.Heimdall;

namespace Zendenor
{
    public abstract class BaseItemAI : MonoBehaviour
    {
        private readonly ItemComponentCache cache = new ItemComponentCache();

        private void Start()
        {
            LoadDefaultFSMIfEmpty();
        }

        public T GetCachedItemComponent<T>()
        {
            return cache.Get<T>(gameObject);
        }

        public TInterface GetOrCreateComponent<TInterface, TComponent>() where TComponent : Component, TInterface
        {
            TInterface component = GetCachedItemComponent<TInterface>();
            // The cast to UnityEngine.Object applies Unity's null check, so a destroyed component
            // also counts as missing and a new TComponent is added in its place.
            if (component as Object == null)
            {
                component = gameObject.AddComponent<TComponent>();
            }
            return component;
        }

        /** The state graph of the item's prefab, or, if it has none, the plain graph of its kind **/
        protected void LoadDefaultFSMIfEmpty()
        {
            FSMMonoController fsm = GetComponent<FSMMonoController>();
            // Only a controller with no data or no states is filled; when BattleFSMGraphs gives
            // null the controller is left unchanged.
            if (fsm != null && (fsm.FsmData == null || fsm.FsmData.states.Count == 0))
            {
                FSMData data = BattleFSMGraphs.For(this);
                if (data != null)
                {
                    fsm.ResetWithNewInitialData(data);
                }
            }
        }

        public abstract void InitAI();

        public abstract void StartAI();
    }
}
