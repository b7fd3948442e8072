/*
 * Data holder that pairs an effect id with its owner transform and three flags. The constructor
 * sets every field, and all of them stay public and mutable.
 */
using UnityEngine;
using Zendenor;

namespace BriroTia
{
    public class EffectInfo
    {
        public int id;
        public Transform owner;
        public bool isStaticOwner;
        public bool isChildOfOwner;
        public bool doKeepOwner;//When this effect ended we keep the owner

        public EffectInfo(int id, Transform owner, bool isStaticOwner, bool isChildOfOwner, bool doKeepOwner)
        {
            this.id = id;
            this.owner = owner;
            this.isStaticOwner = isStaticOwner;
            this.isChildOfOwner = isChildOfOwner;
            this.doKeepOwner = doKeepOwner;
        }
    }
}
