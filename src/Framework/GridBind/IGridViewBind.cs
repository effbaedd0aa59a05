/*
 * Binding contract between a typed list and a WinForms DataGridView. It tracks a current item and
 * its position, the top and end flags, the selection and the row count, and it adds, removes or
 * rebinds items. GetColumn returns a grid column for a property name. eAlignment lists alignments,
 * with undefinition as zero.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Extend;

namespace TorsaRen.Framework.GridBind
{
    public interface IGridViewBind<T>
    {
        Int32 Count { get; }
        /// <summary>
        /// The event carries the int payload in EventArgs&lt;int&gt; from TorsaRen.Extend.
        /// </summary>
        event EventHandler<EventArgs<int>> CountChanged;

        Int32 Position { get; set; }
        Int32 PositionTo(T t);

        Boolean IsTop { get; }
        Boolean IsEnd { get; }

        Boolean IsOnlyOneSelect { get; }
        Boolean HasSelected { get; }

        T Current { get; set; }

        void SelectedAll();
        void ClearSelection();
        IList<T> SelectedObjects { get; set; }
        void SelectedObjectsAdd(IList<T> Values);

        void Binding(IList<T> dataSource);
        void Refresh();
        
        void Add(IEnumerable<T> Values);
        void Add(T Value);
        void Remove(IList<T> Values);
        void Remove(T Value);
        void Remove();
        void Clear();

        IList<T> DataSource { get; set; }

        System.Windows.Forms.DataGridViewColumn GetColumn(String propertyName);
    }
    
    public enum eAlignment
    {
        undefinition = 0,
        Left,
        Middle,
        Right,
    }
}
