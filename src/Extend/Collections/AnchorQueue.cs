/*
 * List with a size cap that drops its oldest entries once new ones push it past the cap; Desc
 * chooses whether the newest entries sit at the front or at the end.
 */
using System.Collections;
using System.Collections.Generic;

namespace TorsaRen.Extend.Collections
{
    /// <summary>
    /// 锚点队列，有最大长度限制的队列
    /// </summary>
    public class AnchorQueue<T> : List<T>
    {
        private int maxCount;

        public AnchorQueue()
            :this(10, false)
        {
        }

        public AnchorQueue(int capacity, bool desc)
        {
            Desc = desc;
            Capacity = capacity;
        }

        /// <summary>
        /// With Desc the newest entry goes first and trimming cuts from the end; otherwise it goes
        /// last and trimming cuts from the front. Example: with cap 3, adding 1,2,3,4 leaves 2,3,4,
        /// or 4,3,2 with Desc.
        /// </summary>
        public new void Add(T t)
        {
            if (Desc)
            {
                base.Insert(0, t); 
            }
            else
            {
                base.Add(t);
            }
            Capacity = Capacity;
        }

        public new void AddRange(IEnumerable<T> collection)
        {
            foreach (T it in collection)
            {
                this.Add(it);
            }
            this.Capacity = this.Capacity;
        }

        public bool Desc
        {
            get;
            set;
        }

        /// <summary>
        /// 先进先出
        /// </summary>
        public new int Capacity
        {
            get
            {
                return maxCount;
            }
            // Values outside 0 to 999 are ignored. Assigning the current value reapplies the trim,
            // which Add and AddRange rely on.
            set
            {
                if (value >= 0 &&
                    value < 1000)
                {
                    maxCount = value;
                    while (Count > maxCount)
                    {
                        if (Desc)
                        {
                            RemoveAt(Count - 1);
                        }
                        else
                        {
                            RemoveAt(0);
                        }
                    }
                }
            }
        }
    }
}
