/*
 * Binding list for DataGridView column-header sorting. Sorting works only when the inner list is a
 * List<T>. The list is sorted in place with a comparison built from the stored property and
 * direction, and then a reset is raised so bound grids redraw.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// DataGridView用的排序功能的绑定类型
    /// 排序功能plus版
    /// 使用BindingList的两种排序方案（List<t>可以sort()）,(IList<T>无法排序),如果想要直接支持IList<T>,可以参照自定义绑定列表集合
    /// </summary>
    internal class ExBindingList<T> : BindingList<T>
    {
        public ExBindingList() : base() { }
        /// <summary>
        /// BindingList wraps the given list, so sorting reorders the caller's list itself; if it is
        /// not a List&lt;T&gt;, sorting is reported as unsupported.
        /// </summary>
        public ExBindingList(IList<T> t) : base(t) { }
        private PropertyDescriptor _SortPropertyCore;
        private ListSortDirection _SortDirectionCore;
        private bool _IsSortedCore = false;
        protected override bool SupportsSortingCore
        {
            get { return Items is List<T>; }
        }
        protected override PropertyDescriptor SortPropertyCore
        {
            get
            {
                return _SortPropertyCore;
            }
        }
        protected override ListSortDirection SortDirectionCore
        {
            get
            {
                return _SortDirectionCore;
            }
        }
        protected override bool IsSortedCore
        {
            get
            {
                return _IsSortedCore;
            }
        }
        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // On a non-List<T> inner list the call returns with no change and no exception.
            if (!(Items is List<T>)) return;
            _IsSortedCore = true;
            _SortPropertyCore = prop;
            _SortDirectionCore = direction;
            (Items as List<T>).Sort(Compare);
            // Sorting moves items without raising per-item change events, so a full reset is
            // needed for the grid to redraw.
            ResetBindings();
        }

        /// <summary>
        /// 2005反射拼拉参数
        /// </summary>
        /// <param name="sortPropertyName"></param>
        /// <param name="isAscending"></param>
        public void Sort(string sortPropertyName, bool isAscending)
        {
            _SortDirectionCore = isAscending ? ListSortDirection.Ascending : ListSortDirection.Descending;
            _SortPropertyCore = null;
            // Names are matched exactly and case-sensitively against T's public properties; if
            // none matches, an exception is thrown.
            foreach (PropertyDescriptor propertyDescriptor in TypeDescriptor.GetProperties(typeof(T)))
            {
                if (propertyDescriptor.Name == sortPropertyName)
                {
                    _SortPropertyCore = propertyDescriptor;
                    break;
                }
            }
            if (_SortPropertyCore == null) throw new Exception("排序字段名不存在!");
            ApplySortCore(_SortPropertyCore, _SortDirectionCore);
        }

        private int Compare(T x1, T x2)
        {
            // Descending order swaps the arguments instead of negating the result: for values 1
            // and 2 it calls CompareValue(2, 1).
            if (_SortDirectionCore == ListSortDirection.Ascending)
            {
                return Extend.Ex.CompareValue(this._SortPropertyCore.GetValue(x1), this._SortPropertyCore.GetValue(x2));
            }
            else
            {
                return Extend.Ex.CompareValue(this._SortPropertyCore.GetValue(x2), this._SortPropertyCore.GetValue(x1));
            }
        }
       
    }


  
}
