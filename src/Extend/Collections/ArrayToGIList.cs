/*
 * Presents an existing array as an IList<T> without copying it. Reads, searches, enumeration and
 * the indexer go straight to the wrapped array, while every member that would change the length
 * throws. IsReadOnly reports true, although the indexer setter still writes element values through
 * to the array.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TorsaRen.Extend.Collections
{
    /// <summary>
    /// 将泛型数组转为IList&lt;T&gt;
    /// 只读
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ArrayToGIList<T> : IList<T>
    {
        private T[] Value;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="Value"></param>
        public ArrayToGIList(T[] Value)
        {
            // Only the reference is stored, so later changes to the caller's array show through
            // this list.
            this.Value = Value;
        }

        #region IList<T> 成员

        public int IndexOf(T item)
        {
            // Array.IndexOf compares items with the default equality for T and gives -1 when
            // nothing matches, which Contains relies on.
            return Array.IndexOf(Value, item);
        }

        public void Insert(int index, T item)
        {
            throw new Exception("数组包装而来,不能Insert.");
        }

        public void RemoveAt(int index)
        {
            throw new Exception("数组包装而来,不能RemoveAt.");
        }

        public T this[int index]
        {
            get
            {
                return Value[index];
            }
            set
            {
                Value[index] = value;
            }
        }

        #endregion

        #region ICollection<T> 成员

        public bool Contains(T item)
        {
            return IndexOf(item) >= 0;
        }

        public void Add(T item)
        {
            throw new Exception("数组包装而来,不能Add.");
        }

        public void Clear()
        {
            throw new Exception("数组包装而来,不能Clear.");
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies every element starting at arrayIndex; for a 3-element wrapper and an
            // arrayIndex of 2 the target needs a length of at least 5, or else the write past its
            // end throws.
            for (int i = 0; i < Value.Length; i++)
            {
                array[arrayIndex + i] = Value[i];
            }
        }

        public int Count
        {
            get { return Value.Length; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        public bool Remove(T item)
        {
            throw new Exception("数组包装而来,不能Remove.");
        }

        #endregion

        #region IEnumerable<T> 成员

        public IEnumerator<T> GetEnumerator()
        {
            foreach (T v in Value)
            {
                yield return v;
            }
        }

        #endregion

        #region IEnumerable 成员

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            foreach (T v in Value)
            {
                yield return v;
            }
        }

        #endregion
    }
}
