/*
 * Wraps a list that is filled once from the constructor's arguments, and exposes only indexed
 * reads, Count and enumeration.
 */
using System.Collections;
using System.Collections.Generic;

namespace TorsaRen.Extend.Extend
{
    public class ReadOnlyList<T> : IEnumerable<T>
    {
        public IList<T> values = new List<T>();
        public ReadOnlyList(params T[] values)
        {
            // Elements are copied, so later changes to the passed array do not show here.
            foreach (T t in values) {
                this.values.Add(t);
            }
        }

        public T this[int idx] {
            get { return values[idx]; }
        }

        public int Count {
            get { return values.Count; }
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return values.GetEnumerator();
        }
    }
}
