/*
 * Keeps resource amounts as a list of ints indexed by the int value of ResourceType. It offers
 * getters and mutators keyed by that enum, plus arithmetic operators that build new instances. The
 * parameterless constructor sizes the list to ResourceType.Count zeros, while the list constructor
 * adopts the caller's list as it is. Get, Set, Increase and Decrease ignore any type that falls
 * past the list's end. The mutators return this so calls can be chained: for example, new
 * ResourcesVO().Set(a, 5).Increase(a, 2) leaves 7 at a.
 */
using System.Collections.Generic;

namespace BriroTia
{
    public class ResourcesVO : IResourcesVO
    {
        #region Fields

        private List<int> resources;

        #endregion

        #region Constructors

        public ResourcesVO(List<int> resources)
        {
            this.resources = resources;
        }

        public ResourcesVO() 
        {
            // Casting Count gives the number of slots. Each slot starts at 0, so Get on any type
            // returns 0 until it is set.
            int length = (int)ResourceType.Count;
            Resources = new List<int>(length);
            for (int i = 0; i < length; ++i)
            {
                Resources.Add(0);
            }
        }

        #endregion

        #region Properties

        public List<int> Resources
        {
            get
            {
                return resources;
            }
            set
            {
                resources = value;
            }
        }

        #endregion

        #region Getter Setter Methods

        public int Get(ResourceType resourceType)
        {
            var _index = (int)resourceType;
            // An out-of-range index reads as 0 instead of throwing, so a shorter list behaves as
            // if the missing entries were zero.
            return Resources.Count > _index ? Resources[_index] : 0;
        }

        public ResourcesVO Set(ResourceType resourceType, int value)
        {
            var _index = (int)resourceType;
            // A write past the end is silently dropped and the list never grows, but the call
            // still returns this.
            if (Resources.Count > _index)
            {
                Resources[_index] = value;
            }

            return this;
        }

        public ResourcesVO Increase(ResourceType resourceType, int value)
        {
            var _index = (int)resourceType;
            if (Resources.Count > _index)
            {
                Resources[_index] += value;
            }

            return this;
        }

        public ResourcesVO Decrease(ResourceType resourceType, int value)
        {
            var _index = (int)resourceType;
            if (Resources.Count > _index)
            {
                // No floor is applied, so decreasing 3 by 5 stores -2.
                Resources[_index] -= value;
            }

            return this;
        }

        #endregion

        #region Operator Redefinition

        public static ResourcesVO operator +(ResourcesVO r1, ResourcesVO r2)
        {
            // The result gets ResourceType.Count slots from the default constructor, whatever the
            // length of r1.
            var _result = new ResourcesVO();
            var _count = r1.Resources.Count;
            // The loop follows r1's count and reads r2 and the result at the same indexes, so both
            // need at least that many entries. For example, [10,5] + [3,1] gives [13,6].
            for (var _index = 0; _index < _count; ++_index)
            {
                _result.Resources[_index] = r1.Resources[_index] + r2.Resources[_index];
            }
            return _result;
        }

        public static ResourcesVO operator -(ResourcesVO r1, ResourcesVO r2)
        {
            var _result = new ResourcesVO();
            var _count = r1.Resources.Count;
            for (var _index = 0; _index < _count; ++_index)
            {
                // For example, [10,5] - [3,1] gives [7,4]. No floor is applied, so entries can
                // become negative.
                _result.Resources[_index] = r1.Resources[_index] - r2.Resources[_index];
            }
            return _result;
        }

        public static ResourcesVO operator *(ResourcesVO r1, float r2)
        {
            var _result = new ResourcesVO();
            var _count = r1.Resources.Count;
            for (var _index = 0; _index < _count; ++_index)
            {
                // The float product is cast to int, which truncates toward zero: 7 * 1.5 = 10.5
                // becomes 10, and -7 * 1.5 = -10.5 becomes -10.
                _result.Resources[_index] = (int) (r1.Resources[_index] * r2);
            }
            return _result;
        }

        public static ResourcesVO operator /(ResourcesVO r1, float r2)
        {
            var _result = new ResourcesVO();
            var _count = r1.Resources.Count;
            for (var _index = 0; _index < _count; ++_index)
            {
                // Uses the same truncation as multiplication: 10 / 4 = 2.5 becomes 2.
                _result.Resources[_index] = (int) (r1.Resources[_index] / r2);
            }
            return _result;
        }

        #endregion

    }
}
