/*
 * Keeps objects keyed by the value of one public property, read by reflection, so no two stored
 * objects share an id. Lookups by id return null when the id is absent, and enumeration yields the
 * stored objects in dictionary order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using TorsaRen.Extend;

namespace TorsaRen.Extend.Collections
{
    public class IdObjectSet<T> : IEnumerable<T> where T : class
    {
        protected PropertyInfo IdProperty;

        protected IDictionary<object, T> List = new Dictionary<object, T>();

        public IdObjectSet(string idName)
        {
            // The property is looked up by exact name once, so an unknown name fails at
            // construction rather than at the first Add.
            IdProperty = typeof (T).GetProperty(idName);
            if (IdProperty == null)
            {
                throw new Exception(typeof (T).Name + "." + idName + " 不存在！");
            }
        }

        public bool Add(T t)
        {
            object id = IdProperty.GetValue(t, null);
            // A duplicate id returns false, and the object already stored is kept.
            if (List.ContainsKey(id))
            {
                return false;
            }
            List.Add(id, t);
            return true;
        }

        /// <summary>
        /// Returns only how many objects were newly stored: adding [a(id 1), b(id 1), c(id 2)] to
        /// an empty set gives 2. A null or empty list gives 0.
        /// </summary>
        public int Add(IList<T> values)
        {
            int count = 0;
            if (values != null && values.Count > 0)
            {
                foreach (T t in values)
                {
                    if (Add(t))
                    {
                        count++;
                    }
                }
            }
            return count;
        }

        public T this[object id]
        {
            get
            {
                T rslt;
                if (List.TryGetValue(id, out rslt))
                {
                    return rslt;
                }
                return null;
            }
            set
            {
                object realId = IdProperty.GetValue(value, null);
                // Ids are compared with Equals on the boxed values, so an int id 1 does not match
                // a long 1L and the setter throws.
                if (!id.Equals(realId))
                {
                    throw new Exception("传递的Id与值的Id不等！");
                }
                if (List.ContainsKey(id))
                {
                    List[id] = value;
                }
                else
                {
                    Add(value);
                }
            }
        }

        public bool ContainsId(object id)
        {
            return List.ContainsKey(id);
        }

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            return List.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return List.Values.GetEnumerator();
        }

        #endregion
    }
}
