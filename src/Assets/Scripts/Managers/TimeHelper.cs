/*
 * Exposes Unity's Time.realtimeSinceStartup, which ignores time scale, through a static property.
 */
using UnityEngine;

namespace BriroTia
{
    public static class TimeHelper
    {
        public static float realtimeSinceStartup
        {
            get { return Time.realtimeSinceStartup; }
        }
    }
}
