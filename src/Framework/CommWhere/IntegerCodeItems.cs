/*
 * A CollectionBase of long/string key-value pairs that stores and returns fresh pairs built from
 * the key and value. It reports each clear, insert, remove and set to the parent given at
 * construction. These reports come from CollectionBase's pre-change On* hooks, so the parent is
 * told before the list changes, and an exception thrown there cancels the change.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace TorsaRen.Framework.CommWhere
{
    public class IntegerCodeItems : System.Collections.CollectionBase
    {
        /// <summary>
        /// Every hook calls parent, so a null parent makes any change through List throw
        /// NullReferenceException.
        /// </summary>
        protected IIntegerCodeItemsParent parent;
        public IntegerCodeItems(IIntegerCodeItemsParent parent)
        {
            this.parent = parent;
        }

        #region IList Members

        public ObneVan.Extend.SGKeyValuePair<Int64, string> this[int index]
        {
            get
            {
                ObneVan.Extend.SGKeyValuePair<Int64, string> item = (ObneVan.Extend.SGKeyValuePair<Int64, string>)List[index];
                // Returns a new pair built from the stored key and value, not the stored object
                // itself.
                return new ObneVan.Extend.SGKeyValuePair<long, string>(item.Key, item.Value);
            }
            set
            {
                List[index] = new ObneVan.Extend.SGKeyValuePair<long, string>(value.Key, value.Value);
            }
        }

        /// <summary>
        /// Matches by key and by string value rather than by object reference, so a pair obtained
        /// from the indexer is still found; returns -1 when nothing matches.
        /// </summary>
        public int IndexOf(ObneVan.Extend.SGKeyValuePair<Int64, string> value)
        {
            for (int i = 0; i < List.Count; i++)
            {
                ObneVan.Extend.SGKeyValuePair<Int64, string> item = (ObneVan.Extend.SGKeyValuePair<Int64, string>)List[i];
                if (item.Key == value.Key && item.Value == value.Value)
                    return i;
            }
            return -1;
        }

        public int Add(ObneVan.Extend.SGKeyValuePair<Int64, string> item)
        {
            return List.Add(new ObneVan.Extend.SGKeyValuePair<long, string>(item.Key, item.Value));
        }
        /// <summary>
        /// A null or empty list does nothing; otherwise each item is copied and triggers its own
        /// parent.ItemInsert call.
        /// </summary>
        public void Add(IList<ObneVan.Extend.SGKeyValuePair<long, string>> items)
        {
            if (items == null || items.Count == 0) return;
            foreach (ObneVan.Extend.SGKeyValuePair<long, string> item in items)
            {
                List.Add(new ObneVan.Extend.SGKeyValuePair<long, string>(item.Key, item.Value));
            }
        }
        #endregion

        #region CollectionBase Members

        protected override void OnClear()
        {
            parent.ItemClear();
        }

        protected override void OnInsert(int index, object value)
        {
            parent.ItemInsert(index, value);
        }

        protected override void OnRemove(int index, object value)
        {
            parent.ItemRemove(index, value);
        }

        protected override void OnSet(int index, object oldValue, object newValue)
        {
            parent.ItemSet(index, oldValue, newValue);
        }
        #endregion
    }
}
