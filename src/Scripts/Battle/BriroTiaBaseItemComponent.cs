/*
 * Derives from BaseItemComponent and overrides Reset so that it does nothing.
 */
using Zendenor;
using UnityEngine;

namespace BriroTia
{
    public class BriroTiaBaseItemComponent : BaseItemComponent
    {
        public override void Reset()
        {
        }
    }
}
