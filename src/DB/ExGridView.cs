/*
 * Static helpers that read and change a DataGridView: exporting cell text to a string grid,
 * selecting the row whose key column matches an id, reading Int64 ids from selected rows, removing
 * selected rows, and hiding rows that lack a filter text. Each method works directly on the grid
 * passed in and keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorsaRen.DB
{
    public static class ExGridView
    {
        /// <summary>
        /// DataGridView 转换成 string[,]
        /// </summary>
        public static string[,] ToStringArray(DataGridView Grd)
        {
            return ToStringArray(Grd, false);
        }
        /// <summary>
        /// DataGridView 转换成 string[,]
        /// </summary>
        public static string[,] ToStringArray(DataGridView Grd, bool debug)
        {
            // Columns to export: visible ones only, or every column when debug is true.
            List<int> colidx = new List<int>();
            for (int i = 0; i < Grd.ColumnCount; i++)
            {
                if (debug || Grd.Columns[i].Visible)
                {
                    colidx.Add(i);
                }
            }
            // Row 0 holds header text and row r + 1 holds grid row r; 3 columns with one hidden
            // and 2 rows give a 3 by 2 array. Null cell values stay null in the array.
            string[,] values = new string[Grd.RowCount + 1, colidx.Count];
            for (int i = 0; i < colidx.Count; i++)
            {
                values[0, i] = Grd.Columns[colidx[i]].HeaderText;
            }
            for (int r = 0; r < Grd.RowCount; r++)
            {
                for (int i = 0; i < colidx.Count; i++)
                {
                    object obj = Grd[colidx[i], r].Value;
                    if (obj != null)
                    {
                        values[r + 1, i] = obj.ToString();
                    }
                }
            }
            return values;
        }

        /// <summary>
        /// DataGridView 定位到第几行。使ColumnIdx列的值等于Id
        /// </summary>
        /// <param name="Id"></param>
        /// <param name="ColumnIdx"></param>
        public static Boolean positionToId(DataGridView Grd, long Id, int ColumnIdx)
        {
            String str = Id.ToString();
            foreach (DataGridViewRow r in Grd.Rows)
            {
                // The as String test only matches cells holding a string equal to the id's text;
                // any other value type becomes null and never matches.
                if (r.Cells[ColumnIdx].Value as String == str)
                {
                    r.Selected = true;
                    // The first matching row wins; the current cell goes to that row's second
                    // cell, which needs at least two columns, and earlier selections are not
                    // cleared.
                    Grd.CurrentCell = r.Cells[1];
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 取ColumnIdx列，转换成 Int64
        /// </summary>
        /// <returns></returns>
        public static long GetSelectInt64Id(DataGridView Grd, int ColumnIdx)
        {
            if (Grd.SelectedRows.Count != 1)
            {
                // Zero means no single selected row; a null cell also converts to 0.
                return 0;
            }
            return Convert.ToInt64(Grd.SelectedRows[0].Cells[ColumnIdx].Value);
        }
        /// <summary>
        /// 依次返回选中的行
        /// </summary>
        /// <param name="Grd"></param>
        /// <param name="ColumnIdx"></param>
        public static IEnumerable<long> EachSelectInt64Id(DataGridView Grd, int ColumnIdx)
        {
            // Values are read lazily, as the caller enumerates, in SelectedRows order.
            foreach (DataGridViewRow r in Grd.SelectedRows)
            {
                yield return Convert.ToInt64(r.Cells[ColumnIdx].Value);
            }
        }

        /// <summary>
        /// 从DataGridView中删除当前选中的行
        /// </summary>
        public static void RemoveAllSelected(DataGridView Grd)
        {
            IList<int> selectedIdx = new List<int>();
            // Indices are gathered from the bottom up so each removal leaves the remaining indices
            // valid. The empty row for adding cannot be removed and is passed over.
            for (int i = Grd.Rows.Count - 1; i >= 0; i--)
            {
                if (Grd.Rows[i].Selected && !Grd.Rows[i].IsNewRow)
                {
                    selectedIdx.Add(i);
                }
            }
            foreach (int idx in selectedIdx)
            {
                Grd.Rows.RemoveAt(idx);
            }
        }
        /// <summary>
        /// 过滤Grid,表格中，凡是包含Filter的项，都保留
        /// </summary>
        public static void GridFilter(DataGridView Grid, String Filter)
        {
            // A null or empty filter shows every row again.
            if (String.IsNullOrEmpty(Filter))
            {
                foreach (DataGridViewRow r in Grid.Rows)
                {
                    r.Visible = true;
                }
                return;
            }
            foreach (DataGridViewRow r in Grid.Rows)
            {
                bool vis = false;
                foreach (DataGridViewCell c in r.Cells)
                {
                    // A case-sensitive substring test on the text of visible columns only; null
                    // cells never match.
                    if (c.OwningColumn.Visible && c.Value != null && c.Value.ToString().Contains(Filter))
                    {
                        vis = true;
                        break;
                    }
                }
                // The current row and the empty row for adding stay visible even without a match,
                // since hiding either is not allowed.
                r.Visible = r == Grid.CurrentRow || r.IsNewRow ? true : vis;
                // Hidden rows are deselected so later work on the selection, such as
                // RemoveAllSelected, skips rows the user cannot see.
                if (!r.Visible)
                {
                    r.Selected = false;
                }
            }
        }
    }
}
