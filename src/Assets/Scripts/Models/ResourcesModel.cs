/*
 * Holds the player's current and maximum amount of each resource type and checks costs and rewards
 * against them. Set clamps incoming amounts into the range from zero to the current maximum,
 * publishes them through the Resources reactive property and fires the updated signal with the
 * change. The comparison methods walk the resource list by index, treating each index as a
 * ResourceType value.
 */
using Zenject;
using UniRx;

namespace BriroTia
{
    public class ResourcesModel<IResourcesVO>
    {
        [Inject]
        ModelSignal.ResourcesModelResourcesUpdatedSignal resourcesUpdatedSignal;
        [Inject]
        PlayerModel playerModel;

        public ResourcesModel()
        {
            ResourcesVO resources = new ResourcesVO();
            Resources = new ReactiveProperty<ResourcesVO>(resources);
            MaxResources = new ResourcesVO();
        }

        public ReactiveProperty<ResourcesVO> Resources { get; private set; }
        public ResourcesVO MaxResources { get; private set; }

        public void Set(ResourcesVO resources, ResourcesReason reason, int id, bool firstHCSpent)
        {
            foreach (var type in System.Enum.GetValues(typeof(ResourceType)))
            {
                // Clamping writes back into the caller's object. Example: max 100 and incoming 120
                // gives 100; incoming -5 gives 0.
                resources.Set((ResourceType)type, UnityEngine.Mathf.Clamp(resources.Get((ResourceType)type), 0, MaxResources.Get((ResourceType)type)));
            }

            // The change is taken before assignment, against the previous amounts; example:
            // previous 70 and clamped 100 give a difference of 30.
            ResourcesVO diff = resources - Resources.Value;
            Resources.Value = resources;

            resourcesUpdatedSignal.Fire(diff, reason, id, firstHCSpent);
        }

        public void SetMax(ResourcesVO resources)
        {
            MaxResources = resources;
            // Listeners get an empty change, reason None and id -1, so a new maximum is announced
            // with no amount change reported.
            resourcesUpdatedSignal.Fire(new ResourcesVO(), ResourcesReason.None, -1, false);
        }

        public bool IsResourcesMaxed(ResourceType type)
        {
            return Resources.Value.Get(type) >= MaxResources.Get(type);
        }

        /// <summary>
        /// True if any type the argument gives a positive amount for is already at or above its
        /// maximum; types with zero or less are ignored.
        /// </summary>
        public bool IsResourcesMaxed(ResourcesVO resources)
        {
            int L = resources.Resources.Count;
            for (int i = 0; i < L; ++i)
            {
                if (resources.Resources[i] > 0 && IsResourcesMaxed((ResourceType)i))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares only as many entries as the argument holds; returns false as soon as one
        /// current amount falls short.
        /// </summary>
        public bool HasEnoughResources(ResourcesVO resources)
        {
            int L = resources.Resources.Count;
            for (int i = 0; i < L; ++i)
            {
                if (Resources.Value.Resources[i] < resources.Resources[i])
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// True if any requested amount exceeds the maximum for its index; equal amounts pass.
        /// </summary>
        public bool IsOverMaxResources(ResourcesVO resources)
        {
            int L = resources.Resources.Count;
            for (int i = 0; i < L; ++i)
            {
                if (MaxResources.Resources[i] < resources.Resources[i])
                {
                    return true;
                }
            }

            return false;
        }
    }
}
