using System;
using System.Collections.Generic;

namespace TorsaRen.Extend.Collections
{  
    /// <summary>  
    /// 只读列表  
    /// 支持<see cref="System.Xml.Serialization.XmlSerializer"/>的序列化  
    /// </summary>  
    /// <typeparam name="T">泛型</typeparam>  
    public class ReadOnlyIList<T> : IList<T>  
    {  
        /// <summary>  
        /// 负责维护的值  
        /// </summary>  
        protected IList<T> Value;  
            
        /// <summary>  
        /// 构造函数  

        /// </summary>  
        /// <param name="Value">负责维护的值</param>  
        public ReadOnlyIList(IList<T> Value)  
        {  
            // The given list is kept by reference, not copied; changes made through it show
            // through this wrapper. A null list makes every read throw.
            this.Value = Value;  
        }  

        #region IList<T> 成员  

        /// <summary>  

        /// 获取<paramref name="item"/>所在的索引  
        /// </summary>  

        /// <param name="item">指定的值</param>  
        /// <returns>值所在的索引值，当不存在时，返回-1</returns>  
        public int IndexOf(T item)  
        {  
            return Value.IndexOf(item);  
        }  
  

        /// <summary>  
        /// 不实现  
        /// </summary>  
        /// <param name="index">索引</param>  
        /// <param name="item">值</param>  
        /// <exception cref="System.Exception">This is readOnly!</exception>  
        public void Insert(int index, T item)  
        {  
            // Every write member throws a plain Exception rather than NotSupportedException, and
            // IsReadOnly reports true.
            throw new Exception("This is readOnly!");  
        }  

        /// <summary>  

        /// 不实现  
        /// </summary>  
        /// <param name="index">索引</param>  
        /// <exception cref="System.Exception">This is readOnly!</exception>  
        public void RemoveAt(int index)  
        {  
            throw new Exception("This is readOnly!");  
        }  

        /// <summary>  
        /// 获取值  
        /// </summary>  
        /// <param name="index">索引</param>  
        /// <returns>指定索引处的值</returns>  
        public T this[int index]  
        {  
            get  
            {  
                return Value[index];  
            }  
            set  
            {  
                // The setter has to be present so the indexer matches IList of T, yet it always
                // throws.
                throw new Exception("This is readOnly!");  
            }  
        }  
  
        #endregion  
  
        #region ICollection<T> 成员  
  
        /// <summary>  
        /// 不实现  
        /// </summary>  
        /// <param name="item">值</param>  
        /// <exception cref="System.Exception">This is readOnly!</exception>  
        public void Add(T item)  
        {  
            throw new Exception("This is readOnly!");  
        }  
  
        /// <summary>  

        /// 不实现  
        /// </summary>  
        /// <exception cref="System.Exception">This is readOnly!</exception>  
        public void Clear()  
        {  
            throw new Exception("This is readOnly!");  
        }  
  
        /// <summary>  
        /// 是否包含  
        /// </summary>  
        /// <param name="item">指定的值</param>  
        /// <returns>是否包含</returns>  
        public bool Contains(T item)  
        {  
            return Value.Contains(item);  
        }  
  
        /// <summary>  
        /// 复制到<paramref name="array"/>中  
        /// </summary>  
        /// <param name="array">目标数组</param>  
        /// <param name="arrayIndex">目标数组起始索引</param>  
        public void CopyTo(T[] array, int arrayIndex)  
        {  
            Value.CopyTo(array, arrayIndex);  
        }  
  
        /// <summary>  

        /// 数量  
        /// </summary>  
        public int Count  
        {  
            get { return Value.Count; }  
        }  
 
        /// <summary>  
        /// 只读的  
        /// </summary>  

        public bool IsReadOnly  
        {  
            get { return true; }  
        }  

        /// <summary>  
        /// 不实现  
        /// </summary>  
        /// <param name="item">值</param>  
        /// <exception cref="System.Exception">This is readOnly!</exception>  
        public bool Remove(T item)  
        {  
            throw new Exception("This is readOnly!");  
        }  
  
        #endregion  
  
        #region IEnumerable<T> 成员  
  
        /// <summary>  
        /// 获取枚举  
        /// </summary>  
        /// <returns>枚举</returns>  
        public IEnumerator<T> GetEnumerator()  
        {  
            // Enumeration goes straight to the wrapped list, so changing that list while
            // enumerating fails in the way that list decides.
            return Value.GetEnumerator();  
        }  
  
        #endregion  
  
        #region IEnumerable 成员  
  
        /// <summary>  
        /// 获取枚举  
        /// </summary>  
        /// <returns>枚举</returns>  
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()  
        {  
            return Value.GetEnumerator();  
        }  
  
        #endregion  
    }  
}  
