/*
 * Groups the numeric ids one projectile refers to: its own id, a prefab asset id, a value object
 * id, three effect ids for attack, trail and damage, and an optional shield effect id. All seven
 * values can be set after construction. Only the shield effect id is nullable, so it alone can
 * hold null; the other six always hold an int.
 */
using UnityEngine;

namespace BriroTia
{
    /// <summary>
    /// Implements IIdentifiableItemVO. Id here is a plain read-write int.
    /// </summary>
    public class ProjectileVO: IIdentifiableItemVO
    {
        #region Fields

        private int id;

        private int prefabassetid;

        private int valueobjectid;

        private int onattackeffectid;

        private int traileffectid;

        private int ondamageeffectid;

        /// <summary>
        /// Nullable, so null means no shield effect id was given. Reading .Value while it is null
        /// throws InvalidOperationException, so check HasValue first.
        /// </summary>
        private int? onattackshieldeffectid;

        #endregion

        #region Constructors

        /// <summary>
        /// Takes the ids in field order. The six plain int parameters sit side by side, so a
        /// swapped argument still compiles.
        /// </summary>
        public ProjectileVO(int id, int prefabassetid, int valueobjectid, int onattackeffectid, int traileffectid, int ondamageeffectid, int? onattackshieldeffectid)
        {
            this.id = id;
            this.prefabassetid = prefabassetid;
            this.valueobjectid = valueobjectid;
            this.onattackeffectid = onattackeffectid;
            this.traileffectid = traileffectid;
            this.ondamageeffectid = ondamageeffectid;
            this.onattackshieldeffectid = onattackshieldeffectid;
        }

        #endregion

        #region Properties

        public int Id 
        { 
            get 
            {
                return id; 
            }
            set 
            {
                id = value;
            }
        }

        public int PrefabAssetId 
        { 
            get 
            {
                return prefabassetid; 
            }
            set
            {
                prefabassetid = value;
            }
        }

        public int ValueObjectId 
        { 
            get 
            {
                return valueobjectid; 
            }
            set 
            {
                valueobjectid = value;
            }
        }

        public int OnAttackEffectId 
        { 
            get 
            {
                return onattackeffectid; 
            }
            set
            {
                onattackeffectid = value;
            }
        }

        public int TrailEffectId
        {
            get
            {
                return traileffectid;
            }
            set
            {
                traileffectid = value;
            }
        }

        public int OnDamageEffectId
        {
            get
            {
                return ondamageeffectid;
            }
            set
            {
                ondamageeffectid = value;
            }
        }

        public int? OnAttackShieldEffectId 
        { 
            get 
            {
                return onattackshieldeffectid; 
            }
            set 
            {
                onattackshieldeffectid = value;
            }
        }

        #endregion

    }
}
