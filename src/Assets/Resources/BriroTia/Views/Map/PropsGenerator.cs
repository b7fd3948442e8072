/*
 * GenerateProps walks each slot, draws how many props it gets from the environment's per-tile
 * bounds, and picks each prop by cumulative weight. Each pick is instantiated under the container
 * with a random offset, a uniform scale and, if allowed, a yaw. totalWeight is taken from the
 * caller and not summed here. If it exceeds the sum of the weights, Pick falls back to the last
 * prop.
 */
using System.Collections.Generic;
using UnityEngine;

namespace BriroTia
{
    /** Dresses the free floor cells of a map with props, picked by weight, each placed, turned and scaled as its EnvironmentProp allows. **/
    public class PropsGenerator
    {
        public class Prop
        {
            public GameObject Prefab { get; private set; }
            public EnvironmentProp Settings { get; private set; }

            public Prop(GameObject prefab, EnvironmentProp settings)
            {
                Prefab = prefab;
                Settings = settings;
            }
        }

        public void GenerateProps(RNGManager random, EnvironmentVO environmentVO, IList<Prop> props, IList<Vector3> propsSlots, float totalWeight, Transform container)
        {
            if (props.Count == 0 || totalWeight <= 0)
            {
                return;
            }
            foreach (Vector3 slot in propsSlots)
            {
                int count = random.Range(environmentVO.MinPropsPerTile, environmentVO.MaxPropsPerTile + 1);
                for (int i = 0; i < count; i++)
                {
                    EnvironmentProp settings = Pick(random, props, totalWeight, out GameObject prefab);
                    // The offset is drawn separately on x and z within ±Offset, so a prop stays
                    // inside a square around the slot centre, and its height is left unchanged.
                    Vector3 offset = new Vector3(random.Range(-settings.Offset, settings.Offset), 0f, random.Range(-settings.Offset, settings.Offset));
                    Transform instance = Object.Instantiate(prefab, container).transform;
                    // position is world space, so slots are used as world coordinates whatever the
                    // container's transform.
                    instance.position = slot + offset;
                    instance.localScale = Vector3.one * random.Range(settings.MinScale, settings.MaxScale);
                    if (settings.Rotation)
                    {
                        // Rotate turns the prop about its own y axis, on top of the rotation it
                        // was instantiated with.
                        instance.Rotate(new Vector3(0f, random.Range(settings.MinRotation, settings.MaxRotation), 0f));
                    }
                }
            }
        }

        private static EnvironmentProp Pick(RNGManager random, IList<Prop> props, float totalWeight, out GameObject prefab)
        {
            // Example: weights 1 and 3 with a total of 4. A draw of 2.5 minus 1 leaves 1.5, and
            // minus 3 goes below zero, so the second prop is picked.
            float pick = random.Range(0f, totalWeight);
            foreach (Prop prop in props)
            {
                pick -= prop.Settings.Weight;
                if (pick < 0)
                {
                    prefab = prop.Prefab;
                    return prop.Settings;
                }
            }
            // Reached when the draw survives every subtraction, for example a draw equal to
            // totalWeight; the last prop is then used.
            prefab = props[props.Count - 1].Prefab;
            return props[props.Count - 1].Settings;
        }
    }
}
