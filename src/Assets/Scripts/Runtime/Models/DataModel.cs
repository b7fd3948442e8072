/*
 * Stores value objects in a dictionary keyed by their Id. Add inserts or replaces, Set only
 * replaces, and Get(id) throws when the Id is absent. Get() returns a new list, so callers can
 * sort or filter it without changing the store.
 */
using System;
using System.Collections.Generic;

namespace BriroTia {
    public class DataModel<T> where T : IIdentifiableItemVO {
        protected IDictionary<int, T> valueObjects;

        public DataModel() {
            this.valueObjects = new Dictionary<int, T>();
        }

        public int Count => valueObjects.Count;

        public IList<T> Get() {
            IList<T> list = new List<T>(valueObjects.Values);
            return list;
        }

        public T Get(int id) {
            T value;

            if (valueObjects.TryGetValue(id, out value)) {
                return value;
            }
            else
                throw new Exception("Unable to retrieve the object in model");
        }

        /// <summary>
        /// Only replaces an existing entry; an unknown Id throws instead of adding.
        /// </summary>
        public void Set(T vo) {
            if (valueObjects.ContainsKey(vo.Id)) {
                valueObjects[vo.Id] = vo;
            }
            else
                throw new Exception("Unable to set the object in model");
        }


        public void Add(T vo) {
            if (valueObjects.ContainsKey(vo.Id))
                valueObjects[vo.Id] = vo;
            else
                valueObjects.Add(vo.Id, vo);
        }

        public bool Exists(int id) {
            return valueObjects.ContainsKey(id);
        }

        /// <summary>
        /// Removing an absent Id does nothing.
        /// </summary>
        public void Remove(int id) {
            valueObjects.Remove(id);
        }

        public void Remove(T vo) {
            valueObjects.Remove(vo.Id);
        }

        public void Clear() {
            valueObjects.Clear();
        }
    }
}
