/*
 * Presents a non-generic IList as IList<T> by forwarding every member to the wrapped list without
 * copying it. Reads convert each element with "as T", so an element of another type comes back as
 * null instead of throwing. Writes pass items straight to the wrapped list.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;


namespace TorsaRen.Extend.Extend
{
    /// <summary>
    /// 将IList 类型的数据对象作为 IList<T> 访问
    /// 要求：原始的IList的数据类型必须为要求的T
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class IListToGIList<T> : IList<T> where T : class
    {
        /// <summary>
        /// The wrapped list is shared with the caller, so changes made through either one are
        /// visible in both.
        /// </summary>
        System.Collections.IList List;

        [Conditional("DEBUG")]
        private static void AssertType(object obj)
        {
        }


        public IListToGIList(System.Collections.IList List)
        {
            this.List = List;
        }

        #region IList<T> Members

        public int IndexOf(T item)
        {
            return List.IndexOf(item);
        }

        public void Insert(int index, T item)
        {
            List.Insert(index, item);
        }

        public void RemoveAt(int index)
        {
            List.RemoveAt(index);
        }

        public T this[int index]
        {
            get
            {
                var v = List[index];
                return v as T;
            }
            set
            {
                List[index] = value;
            }
        }

        #endregion

        #region ICollection<T> Members

        public void Add(T item)
        {
            List.Add(item);
        }

        public void Clear()
        {
            List.Clear();
        }

        public bool Contains(T item)
        {
            return List.Contains(item);
        }

        /// <summary>
        /// Copies element by element through the indexer, so wrong-typed elements land as null. An
        /// array too short for arrayIndex + Count throws IndexOutOfRangeException.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
                array[i + arrayIndex] = this[i];
        }

        public int Count
        {
            get { return List.Count; }
        }

        public bool IsReadOnly
        {
            get { return List.IsReadOnly; }
        }

        /// <summary>
        /// IList.Remove returns nothing, so success is inferred from the count: 3 becoming 2
        /// returns true, while a missing item leaves 3 and returns false.
        /// </summary>
        public bool Remove(T item)
        {
            var cnt = Count;
            List.Remove(item);
            return cnt != Count;
        }

        #endregion

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator()
        {
            foreach (var v in List)
            {
                yield return v as T;
            }
        }

        #endregion

        #region IEnumerable Members

        /// <summary>
        /// The non-generic enumerator hands out the raw elements with no "as T" conversion.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return List.GetEnumerator();
        }

        #endregion
    }
}
