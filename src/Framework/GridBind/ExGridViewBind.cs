/*
 * Binds a list of T to a WinForms DataGridView that sits on a form. The list is wrapped in an
 * ExBindingList, and position and current item go through the form's CurrencyManager. Adds and
 * removes go through the wrapper, so the grid follows and CountChanged fires. The constructor
 * fixes grid, Config and column properties. Init, run by the first Binding call, applies column
 * properties; when a config store is given it restores a saved column layout and adds menu items
 * to customize, save or reset it, and it also adds an export-to-Excel menu item.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using TorsaRen.Ctl;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Extend.Collections;
using TorsaRen.Extend.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// T must be a class because bound items are mapped back from rows with 'as T', and the Current
    /// setter finds items by reference.
    /// </summary>
    public class ExGridViewBind<T> : IGridViewBind<T>
        where T : class
    {
        private const string cSaveText = "保存表格当前状态";
        private const string cCustomClmText = "定制显示的列";
        private const string cClearText = "恢复默认状态";
        private const string cExportToExcelText = "导出数据到Excel";

        /// <summary>
        /// Config section used when cfgSection is empty after SafeTrim in Init.
        /// </summary>
        public const string cDefGridCustomSection = "GridCustomCfg";


        #region 操作dataGridView

        #region 数据

        #region 数目

        public int Count
        {
            get
            {
                // Zero when no list is bound.
                if (BindingList != null)
                {
                    return this.BindingList.Count;
                }
                return 0;
            }
        }

        #endregion

        #region 当前行

        /// <summary>
        /// 当前值
        /// </summary>
        public T Current
        {
            get
            {
                // With no bound source there is no current item, so callers get null.
                if (grid.DataSource == null || form == null)
                {
                    return default(T);
                }
                CurrencyManager cm = (CurrencyManager)form.BindingContext[grid.DataSource];
                // A position below zero means no row is current.
                if (cm.Position < 0)
                {
                    return default(T);
                }
                // A current item that is not a T reads as null.
                return cm.Current as T;
            }
            set
            {
                if (grid.DataSource == null || form == null)
                {
                    return;
                }
                CurrencyManager cm = (CurrencyManager)form.BindingContext[grid.DataSource];
                // Items are compared as object, so the match is by reference, not by Equals.
                for (int i = 0; i < cm.List.Count; i++)
                {
                    if (cm.List[i] == value)
                    {
                        cm.Position = i;
                        return;
                    }
                }
                // This runs when value is not in the list. It replaces the current item with value
                // instead of moving to it. With no current item there is nothing to replace.
                int index = this.DataSource.IndexOf(Current);
                if (index >= 0)
                {
                    this.DataSource[index] = value;
                    // Refresh re-reads the list so the grid shows the replacement item.
                    this.Refresh();
                }
            }

        }

        public int Position
        {
            get
            {
                CurrencyManager cm = (CurrencyManager)form.BindingContext[grid.DataSource];
                return cm.Position;
            }
            // Clamps to the range -1 to Count-1: with 5 rows, 7 becomes 4 and -3 becomes -1, and
            // on an empty list any value becomes -1. Every exception is swallowed, so setting
            // never throws.
            set
            {
                try
                {
                    CurrencyManager cm = (CurrencyManager)form.BindingContext[grid.DataSource];
                    if (value < -1)
                    {
                        value = -1;
                    }
                    else if (value >= cm.Count)
                    {
                        value = cm.Count - 1;
                    }
                    cm.Position = value;
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// IndexOf gives -1 for an item not in the list, so no row is current; the return value is
        /// read back after the setter's clamping.
        /// </summary>
        public int PositionTo(T t)
        {
            this.Position = this.DataSource.IndexOf(t);
            return this.Position;
        }

        #region 辅助属性

        public bool IsTop
        {
            get { return Position == 0; }
        }

        public bool IsEnd
        {
            // On an empty list Position and Count-1 are both -1, so IsEnd is true there while
            // IsTop is false.
            get { return Position == DataSource.Count - 1; }
        }

        #endregion
        #endregion

        #region 选择

        #region 单选

        public bool IsOnlyOneSelect
        {
            get
            {
                if (grid.DataSource == null || form == null)
                {
                    return false;
                }
                // In full-row mode this means exactly one selected row. Otherwise, with no
                // selected cells the current row counts as the one selection; else every selected
                // cell must share one owning row.
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    return grid.SelectedRows.Count == 1;
                }
                else if (grid.SelectedCells.Count == 0)
                {
                    return grid.CurrentRow != null;
                }
                DataGridViewRow row = null;
                foreach (DataGridViewCell cell in grid.SelectedCells)
                {
                    if (row == null)
                    {
                        row = cell.OwningRow;
                        continue;
                    }
                    else if (row != cell.OwningRow)
                    {
                        // A second row was found among the selected cells.
                        return false;
                    }
                }
                return row != null;
            }
        }

        /// <summary>
        /// Unlike IsOnlyOneSelect, a current row with nothing selected does not count.
        /// </summary>
        public bool HasSelected
        {
            get
            {
                if (grid.DataSource == null || form == null)
                {
                    return false;
                }
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    return grid.SelectedRows.Count >= 1;
                }
                return grid.SelectedCells.Count >= 1;
            }
        }

        #endregion

        #region 多选

        public void SelectedAll()
        {
            // Without MultiSelect nothing is selected.
            if (grid.MultiSelect)
            {
                grid.SelectAll();
            }
        }

        #endregion

        public void ClearSelection()
        {
            grid.ClearSelection();
        }

        #region 获取/设置选中的项目

        /// <summary>
        /// 选中的数据源
        /// </summary>
        public IList<T> SelectedObjects
        {
            get
            {
                // Rows are gathered without duplicates; in cell modes a row appears once however
                // many of its cells are selected. With nothing selected the current row is used,
                // so the list is empty only when there is no current row.
                IList<DataGridViewRow> rowList = new List<DataGridViewRow>();
                if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect)
                {
                    ExIList.Append<DataGridViewRow>(grid.SelectedRows, rowList);
                }
                else
                {
                    foreach (DataGridViewCell cell in grid.SelectedCells)
                    {
                        if (!rowList.Contains(cell.OwningRow))
                        {
                            rowList.Add(cell.OwningRow);
                        }
                    }
                }

                if (rowList.Count == 0 && grid.CurrentRow != null)
                {
                    rowList.Add(grid.CurrentRow);
                }

                IList<T> selectList = new List<T>();
                foreach (DataGridViewRow row in rowList)
                {
                    // A row with no bound item of type T, such as the grid's new-row placeholder,
                    // adds a null entry.
                    selectList.Add(row.DataBoundItem as T);
                }
                return selectList;
            }
            set
            {
                foreach (DataGridViewRow row in grid.Rows)
                {
                    // Selects exactly the rows whose item is in value and deselects all others;
                    // null deselects every row. Contains uses the list's own equality.
                    row.Selected = value != null && value.Contains(row.DataBoundItem as T);
                }
            }
        }

        /// <summary>
        /// Unlike the SelectedObjects setter, selected rows stay selected and matching rows are
        /// added; null or empty input changes nothing.
        /// </summary>
        public void SelectedObjectsAdd(IList<T> Values)
        {
            if (Values == null || Values.Count == 0)
            {
                return;
            }
            foreach (DataGridViewRow row in grid.Rows)
            {
                row.Selected = row.Selected || (Values != null && Values.Contains(row.DataBoundItem as T));
            }
        }

        #endregion

        #endregion

        #region 清空/绑定

        public void Clear()
        {
            // The bound list object stays bound and only loses its items.
            if (this.BindingList != null)
            {
                this.BindingList.Clear();
            }
        }

        public void Binding(IList<T> dataSource)
        {
            // The first Binding call runs Init, which binds an empty list first.
            if (!this.Inited)
            {
                this.Init();
            }

            // The comparison is with the wrapper: passing DataSource back only refreshes, while
            // passing the original list again wraps it anew.
            if (dataSource == this.BindingList)
            {
                this.Refresh();
                return;
            }

            ColumnCfgMng columnCfgMng = null;
            // The layout is captured before rebinding and restored after it; columns are unfrozen
            // here, and SetDisplayCfg freezes them again from the captured count.
            if (this.allowCustom)
            {
                columnCfgMng = this.GetColumnCfgMng();

                foreach (DataGridViewColumn column in grid.Columns)
                {
                    column.Frozen = false;
                }
            }

            if (dataSource == null)
            {
                // Null unbinds; Count then reads 0.
                this.BindingList = null;
            }
            else
            {
                this.BindingList = new ExBindingList<T>(dataSource);
            }

            grid.DataSource = this.BindingList;
            // A new data source can make the grid generate its columns again, as in
            // gmClear_Click, so the column properties are applied again.
            InitColumns();

            if (columnCfgMng != null)
            {
                this.SetDisplayCfg(columnCfgMng);
            }

            if (countChanged != null)
            {
                // Raised with the new count after every Binding that does not return early,
                // including 0 after unbinding.
                countChanged(this, new TorsaRen.Extend.EventArgs<int>(this.Count));
            }
        }

        #endregion

        public void Refresh()
        {
            if (grid.DataSource == null)
            {
                return;
            }

            // A single selected cell in cell or row-header mode is remembered by index. If both
            // indexes are still in range after the refresh, it is selected again and made current;
            // other selections are left to the currency manager.
            int colIdx = -1;
            int rowIdx = -1;
            if (grid.SelectionMode == DataGridViewSelectionMode.CellSelect || grid.SelectionMode == DataGridViewSelectionMode.RowHeaderSelect)
            {
                if (grid.SelectedCells.Count == 1 && grid.SelectedCells[0] != null)
                {
                    colIdx = grid.SelectedCells[0].ColumnIndex;
                    rowIdx = grid.SelectedCells[0].RowIndex;
                }
            }

            CurrencyManager cm = (CurrencyManager)form.BindingContext[grid.DataSource];
            cm.Refresh();

            if (rowIdx >= 0 && rowIdx < grid.Rows.Count && colIdx >= 0 && colIdx < grid.Columns.Count)
            {
                foreach (DataGridViewCell cell in grid.SelectedCells)
                {
                    cell.Selected = false;
                }
                // Other selected cells are cleared first so only the remembered cell stays
                // selected.
                grid.Rows[rowIdx].Cells[colIdx].Selected = true;
                grid.CurrentCell = grid.Rows[rowIdx].Cells[colIdx];
            }
        }

        #region 增加

        public void Add(IEnumerable<T> Values)
        {
            if (Values == null)
            {
                return;
            }
            // Cleared first so that afterwards only the added rows are selected.
            if (grid.MultiSelect)
            {
                grid.ClearSelection();
            }

            int count = 0;
            foreach (T nowObj in Values)
            {
                BindingList.Add(nowObj);
                count++;
            }

            // The last row becomes current: with 3 items and 2 added, Position is 4 and rows 3 and
            // 4 are selected.
            this.Position = this.BindingList.Count - 1;

            if (grid.MultiSelect)
            {
                // Rows are counted from the list, so the grid's empty row for adding is not one.
                for (int i = BindingList.Count - count; i < BindingList.Count; i++)
                {
                    grid.Rows[i].Selected = true;
                }
            }

            if (countChanged != null)
            {
                countChanged(this, new TorsaRen.Extend.EventArgs<int>(this.BindingList.Count));
            }
        }

        public void Add(T Value)
        {
            // Unlike the list overload, the existing selection is not cleared first.
            BindingList.Add(Value);
            this.Position = this.BindingList.Count - 1;

            if (grid.MultiSelect)
            {
                // The new item's row is the last of the list's, before the grid's empty row for
                // adding.
                grid.Rows[BindingList.Count - 1].Selected = true;
            }

            if (countChanged != null)
            {
                countChanged(this, new TorsaRen.Extend.EventArgs<int>(this.BindingList.Count));
            }
        }

        #endregion

        #region 移除

        public void Remove(IList<T> Values)
        {
            if (Values == null || Values.Count == 0)
            {
                return;
            }
            // The old position is restored and clamped by the setter: at position 4 of 5 rows,
            // removing two gives position 2.
            int position = this.Position;
            foreach (T nowObj in Values)
            {
                BindingList.Remove(nowObj);
            }
            this.Position = position;

            if (countChanged != null)
            {
                countChanged(this, new TorsaRen.Extend.EventArgs<int>(this.BindingList.Count));
            }
        }

        public void Remove()
        {
            // In cell modes removal happens only when all selected cells lie in one row, so a cell
            // selection across rows removes nothing.
            if (grid.SelectionMode == DataGridViewSelectionMode.FullRowSelect || IsOnlyOneSelect)
            {
                this.Remove(this.SelectedObjects);
            }
        }

        public void Remove(T Value)
        {
            // Same position handling as the list overload.
            int position = this.Position;
            this.BindingList.Remove(Value);
            this.Position = position;

            if (countChanged != null)
            {
                countChanged(this, new TorsaRen.Extend.EventArgs<int>(this.BindingList.Count));
            }
        }

        #endregion

        #endregion

        #endregion

        #region 右键-导出到Excel

        ToolStripSeparator gmTs2;
        ToolStripMenuItem gmExportToExcel;
        private void InitExportToExcelPupMenu()
        {
            // Returns early if its items are already on the menu, so repeated calls add nothing; a
            // separator goes first only when the menu already has items.
            ContextMenuStrip pupMenu = GetPupMenu();
            foreach (var item in pupMenu.Items)
            {
                if (item != null && (item == gmTs2 || item == gmExportToExcel))
                {
                    return;
                }
            }
            if (pupMenu.Items.Count > 0)
            {
                gmTs2 = new ToolStripSeparator();
                pupMenu.Items.Add(gmTs2);
            }
            gmExportToExcel = new ToolStripMenuItem();
            pupMenu.Items.Add(gmExportToExcel);
            gmExportToExcel.Text = cExportToExcelText;
            gmExportToExcel.Click += new EventHandler(gmExportToExcel_Click);
        }

        private ContextMenuStrip GetPupMenu()
        {
            ContextMenuStrip pupMenu;
            if (grid.ContextMenuStrip != null)
            {
                pupMenu = grid.ContextMenuStrip;
            }
            else
            {
                pupMenu = new ContextMenuStrip();
                grid.ContextMenuStrip = pupMenu;
            }
            // Removing before adding keeps one Opening handler however often the menu is fetched.
            pupMenu.Opening -= PupMenuOpening;
            pupMenu.Opening += PupMenuOpening;
            return pupMenu;
        }

        private void PupMenuOpening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Items are enabled only while a list is bound. gmSave and gmClear are created
            // together with gmCustomClm, so checking one covers all three.
            if (gmCustomClm != null)
            {
                gmCustomClm.Enabled = this.DataSource != null;
                gmSave.Enabled = gmCustomClm.Enabled;
                gmClear.Enabled = gmCustomClm.Enabled;
            }
            if (gmExportToExcel != null)
            {
                gmExportToExcel.Enabled = this.DataSource != null;
            }
        }
        #endregion

        #region 右键-自定义列

        ToolStripSeparator gmTs0;
        ToolStripMenuItem gmCustomClm;
        ToolStripMenuItem gmSave;
        ToolStripSeparator gmTs1;
        ToolStripMenuItem gmClear;
        private void InitCustomPupMenu()
        {
            ContextMenuStrip pupMenu = GetPupMenu();
            foreach (var item in pupMenu.Items)
            {
                if (item != null && (item == gmTs0 || item == gmCustomClm || item == gmSave || item == gmTs1 || item == gmClear))
                {
                    return;
                }
            }

            if (pupMenu.Items.Count > 0)
            {
                gmTs0 = new ToolStripSeparator();
                pupMenu.Items.Add(gmTs0);
            }
            gmCustomClm = new ToolStripMenuItem();
            gmSave = new ToolStripMenuItem();
            gmTs1 = new ToolStripSeparator();
            gmClear = new ToolStripMenuItem();

            gmSave.Text = cSaveText;
            gmSave.Click += new EventHandler(gmSave_Click);
            gmCustomClm.Text = cCustomClmText;
            gmCustomClm.Click += new EventHandler(gmCustomClm_Click);
            gmClear.Text = cClearText;
            gmClear.Click += new EventHandler(gmClear_Click);

            // Items are added in the order customize, separator, save, reset.
            pupMenu.Items.Add(gmCustomClm);
            pupMenu.Items.Add(gmTs1);
            pupMenu.Items.Add(gmSave);
            pupMenu.Items.Add(gmClear);
        }

        private void gmCustomClm_Click(object sender, EventArgs e)
        {
            // The dialog edits a snapshot of the current layout, and only OK applies it. Modal
            // forms are not disposed on close, hence the explicit Dispose.
            ColumnCustomFm fm = new ColumnCustomFm();
            fm.Value = GetColumnCfgMng();
            if (fm.ShowDialog() == DialogResult.OK)
            {
                SetDisplayCfg(fm.Value);
            }
            fm.Dispose();
        }

        void gmSave_Click(object sender, EventArgs e)
        {
            ColumnCfgMng columnCfgMng = GetColumnCfgMng();
            // This menu exists only when a config store was given, so config is set here. The
            // message reports the result of WriteString.
            ExUI.showInfo("表格状态保存" + (config.WriteString(cfgSection, GetGridKey(), columnCfgMng.ValueStr) ? "成功" : "失败"));
        }

        void gmClear_Click(object sender, EventArgs e)
        {
            // Clears the saved layout. Setting DataSource to null and back makes the grid
            // regenerate its columns before InitColumns applies the properties again.
            config.WriteString(cfgSection, GetGridKey(), "");
            object dataSource = grid.DataSource;
            grid.DataSource = null;
            grid.DataSource = dataSource;
            InitColumns();
            ExUI.showInfo("已恢复表格状态为默认状态");
        }

        void gmExportToExcel_Click(object sender, EventArgs e)
        {
            string fileName = ExIO.GetSaveFileName("xls files(*.xls)|*.xls|All files(*.*)|*.*", "", "");
            // An empty name exports nothing.
            if (!string.IsNullOrEmpty(fileName))
            {
                ToExcel.ArrayToExcel(ExGridView.ToStringArray(grid), fileName);
                ExUI.showInfo("成功另存数据到：" + fileName);
            }
        }

        #endregion

        protected Form form;
        protected DataGridView grid;

        #region 存储管理器
        protected IConfig config;
        public IConfig Config
        {
            get
            {
                return config;
            }
            set
            {
                // Config can be set only once. The constructor's assignment counts, so any later
                // set throws unless the grid was built without a config. Init reads it, so it must
                // be set before Init.
                if (config == null)
                {
                    config = value;
                }
                else
                {
                    throw new Exception("不允许重设Config");
                }
            }
        }
        #endregion

        #region 列设置管理器

        protected IList<ColumnProperty> columnProperties;
        public IList<ColumnProperty> ColumnProperties
        {
            get
            {
                return columnProperties.GetCopy();
            }
            private set
            {
                columnProperties = value.GetCopy();
            }
        }
        #endregion

        #region 初始化

        protected string cfgSection;
        protected bool allowCustom;
        protected bool Inited;
        public void Init()
        {
            if (Inited)
            {
                throw new Exception("初始化方法Init不可以重复调用");
            }
            Inited = true;

            // Customizing and saving layouts needs a config store; without one only the export
            // menu is added.
            allowCustom = config != null;
            if (allowCustom)
            {
                // Blank section names fall back to cDefGridCustomSection.
                cfgSection = cfgSection.SafeTrim();
                if (string.IsNullOrEmpty(cfgSection))
                {
                    cfgSection = cDefGridCustomSection;
                }
            }

            //系统初始化
            grid.DataError += GridDataError;


            // An empty list is bound before InitColumns, which looks up columns on the grid.
            BindingList = new ExBindingList<T>();
            grid.DataSource = BindingList;

            InitColumns();

            if (allowCustom)
            {
                // The saved layout string is read under cfgSection and this grid's key.
                ColumnCfgMng columnCfgMng = new ColumnCfgMng(this.config.ReadString(cfgSection, GetGridKey()));

                // Saved widths need user resizing on and auto-size mode None, as other auto-size
                // modes recompute widths.
                grid.AllowUserToResizeColumns = true;
                grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;

                InitCustomPupMenu();

                // With no saved entries, the current layout becomes the starting config.
                if (columnCfgMng.Count == 0)
                {
                    columnCfgMng = GetColumnCfgMng();
                }
                SetDisplayCfg(columnCfgMng);

            }
            InitExportToExcelPupMenu();
        }


        /// <summary>
        /// Built once on first use and cached, so later renames do not change it.
        /// </summary>
        private string gridKey;
        //键名太长会发生重名，用名字HashCode加长度截短键名
        protected string GetGridKey()
        {
            if (string.IsNullOrEmpty(this.gridKey))
            {
                // The key is T's name, the grid name, then the names of the grid and each parent
                // up to the top, e.g. Order_dgv_dgv_panel1_MainForm.
                this.gridKey = typeof(T).Name + "_" + grid.Name;
                Control con = grid;
                do
                {
                    this.gridKey += "_" + con.Name;
                    con = con.Parent;
                }
                while (con != null);
                if (this.gridKey.Length > 50)
                {
                    // The first 16 hex digits of the key's MD5 are put in front of the full key
                    // before cutting to 50 characters, so long keys with the same start still
                    // differ, and the key is the same in every run.
                    this.gridKey = (TorsaRen.Extend.CodeAndSafe.ExSafe.GetMD5(this.gridKey).Substring(0, 16) + gridKey).Substring(0, 50);
                }
            }
            return this.gridKey;
        }



        #region 列布局

        /// <summary>
        /// Without column properties the grid's own columns are left as they are. Otherwise only
        /// the listed properties show, in list order.
        /// </summary>
        private void InitColumns()
        {
            if (columnProperties == null || columnProperties.Count == 0)
            {
                return;
            }

            // Goes backwards so RemoveAt does not shift indexes not yet visited; columns with no
            // DataPropertyName are dropped.
            for (int i = grid.Columns.Count - 1; i >= 0; i--)
            {
                if (string.IsNullOrEmpty(grid.Columns[i].DataPropertyName))
                {
                    grid.Columns.RemoveAt(i);
                }
            }

            foreach (DataGridViewColumn cl in grid.Columns)
            {
                cl.Visible = false;
            }
            for (int i = 0; i < columnProperties.Count; i++)
            {
                ColumnProperty cp = columnProperties[i];
                DataGridViewColumn column = grid.Columns[cp.PropertyName];
                if (column == null)
                {
                    throw new Exception("列：" + cp.PropertyName + "(" + cp.Title + ") 未发现，所有列：" + GetColumnsText());
                }

                column.HeaderText = cp.Title;
                // ReadOnly is only ever turned on here; a column already read-only stays so.
                column.ReadOnly = column.ReadOnly || cp.ReadOnly;
                // A width of 0 or less keeps the grid's sizing for this column.
                if (cp.Width > 0)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                    column.Width = cp.Width;
                }
                if (!string.IsNullOrEmpty(cp.FormatString))
                {
                    column.DefaultCellStyle.Format = cp.FormatString;
                }
                // Other alignment values leave the column's style unchanged.
                switch (cp.Alignment)
                {
                    case eAlignment.Left:
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
                        break;
                    case eAlignment.Middle:
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
                        break;
                    case eAlignment.Right:
                        column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                        break;
                }

                column.Visible = true;
                column.DisplayIndex = i;
                column.SortMode = DataGridViewColumnSortMode.Automatic;
            }
        }

        /// <summary>
        /// Matches by DataPropertyName, not Name, and returns the first match, or null.
        /// </summary>
        public DataGridViewColumn GetColumn(string propertyName)
        {
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.DataPropertyName == propertyName)
                {
                    return column;
                }
            }
            return null;
        }

        private void SetDisplayCfg(ColumnCfgMng columnCfgMng)
        {
            // With no saved entries only the display order from column properties is restored.
            if (columnCfgMng == null || columnCfgMng.Count == 0)
            {
                if (columnProperties != null && columnProperties.Count > 0)
                {
                    for (int i = 0; i < columnProperties.Count; i++)
                    {
                        grid.Columns[columnProperties[i].PropertyName].DisplayIndex = i;
                    }
                }
                return;
            }

            Dictionary<string, DataGridViewColumn> propertyToColumn = new Dictionary<string, DataGridViewColumn>();
            foreach (DataGridViewColumn clm in grid.Columns)
            {
                // DataPropertyName must differ between columns, as Dictionary.Add throws on a
                // repeated key.
                propertyToColumn.Add(clm.DataPropertyName, clm);
            }

            int dispIdx = 0;
            short frozen = columnCfgMng.Frozen;
            int frozeWidth = 0;
            foreach (ColumnCfg cfg in columnCfgMng)
            {
                DataGridViewColumn clmn;
                // Saved entries without a matching column are skipped and take no display index.
                if (propertyToColumn.TryGetValue(cfg.DataPropertyName, out clmn))
                {
                    clmn.Visible = cfg.Visible;
                    clmn.Width = cfg.Width;
                    clmn.DisplayIndex = dispIdx;
                    dispIdx++;

                    // frozen counts down per matched column, so with Frozen 2 the first two
                    // matched columns freeze and the rest unfreeze.
                    clmn.Frozen = frozen > 0;
                    frozen--;
                    if (clmn.Frozen)
                    {
                        frozeWidth += clmn.Width;
                    }
                }
            }
            // Frozen columns wider in total than 70% of the grid are scaled down with a 10 pixel
            // floor. For example, a grid of 500 with frozen columns of 400 gives a factor of
            // 350/400 = 0.875, so a 120 wide column becomes 105.
            if (frozeWidth > grid.Width * 0.7)
            {
                double multiple = grid.Width * 0.7 / (double)frozeWidth;
                int tempWidth;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (column.Frozen)
                    {
                        tempWidth = (int)(column.Width * multiple);
                        column.Width = tempWidth > 10 ? tempWidth : 10;
                    }
                }
            }
        }

        #region 生成列配置字符串

        /// <summary>
        /// Takes a snapshot of the columns in display order, limited to those named in column
        /// properties when any exist; Frozen is the number of frozen columns among them.
        /// </summary>
        protected ColumnCfgMng GetColumnCfgMng()
        {
            ColumnCfgMng columnCfgMng = new ColumnCfgMng();

            IList<DataGridViewColumn> columnList = new List<DataGridViewColumn>();
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (columnProperties == null || columnProperties.Count == 0)
                {
                    columnList.Add(column);
                }
                else
                {
                    foreach (ColumnProperty columnProperty in columnProperties)
                    {
                        if (columnProperty.PropertyName == column.DataPropertyName)
                        {
                            columnList.Add(column);
                            break;
                        }
                    }
                }
            }
            // Sorted by DisplayIndex so the saved order matches what the user sees.
            columnList.Sort(CompDispIdx);

            int frozen = 0;
            foreach (DataGridViewColumn column in columnList)
            {
                ColumnCfg cfg = new ColumnCfg();
                cfg.Visible = column.Visible;
                if (column.Frozen)
                {
                    frozen++;
                }
                cfg.Width = (short)column.Width;
                cfg.DataPropertyName = column.DataPropertyName;
                cfg.HeaderText = column.HeaderText;
                columnCfgMng.Add(cfg);
            }
            columnCfgMng.Frozen = (short)frozen;
            return columnCfgMng;
        }
        /// <summary>
        /// Orders by ascending DisplayIndex.
        /// </summary>
        private int CompDispIdx(DataGridViewColumn x, DataGridViewColumn y)
        {
            return x.DisplayIndex - y.DisplayIndex;
        }
        #endregion
        #endregion

        /// <summary>
        /// Handling DataError keeps the grid from showing its default error dialog. Only an
        /// IndexOutOfRangeException thrown through the CurrencyManager indexer gets a hint about
        /// changing the bound list directly.
        /// </summary>
        private void GridDataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception is IndexOutOfRangeException)
            {
                // The exception's stack trace is searched frame by frame, and a hint is shown for
                // each matching frame.
                StackTrace trace = new StackTrace(e.Exception);
                for (int i = 0; i < trace.FrameCount; i++)
                {
                    MethodBase mb = trace.GetFrame(i).GetMethod();
                    Type dt = mb.DeclaringType;
                    if (dt == typeof(CurrencyManager) && mb.Name == "get_Item")
                    {
                        ExUI.showInfo("Binding(dataSource)后直接操作了dataSource; 建议使用" + this.GetType().Name + ".Add()/Remove(); " +
                            "如果直接操作dataSource，操作后一定要立即执行" + this.GetType().Name + ".Refresh()");
                    }
                }
            }
        }

        private string GetColumnsText()
        {
            // Joins column names with '/', e.g. Id/Name/Price, and gives null when the grid has no
            // columns.
            string returnStr = null;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                returnStr = string.IsNullOrEmpty(returnStr) ? "" : returnStr + "/";
                returnStr += column.Name;
            }
            return returnStr;
        }

        #endregion

        /// <summary>
        /// The getter returns the ExBindingList wrapper, not the list given to Binding; the setter
        /// is Binding.
        /// </summary>
        public IList<T> DataSource
        {
            get
            {
                return BindingList;
            }
            set
            {
                Binding(value);
            }
        }

        /// <summary>
        /// Null until Init or Binding; all adds and removes go through it.
        /// </summary>
        internal ExBindingList<T> BindingList;
        /// <summary>
        /// A new handler is called at once with the current count and a null sender, then
        /// subscribed; later raises pass this as sender. Null handlers are ignored.
        /// </summary>
        public event EventHandler<TorsaRen.Extend.EventArgs<int>> CountChanged
        {
            add
            {
                if (value != null)
                {
                    value(null, new TorsaRen.Extend.EventArgs<int>(this.Count));
                    countChanged += value;
                }
            }
            remove
            {
                countChanged -= value;
            }
        }
        protected EventHandler<TorsaRen.Extend.EventArgs<int>> countChanged;

        #region 构造函数
        /// <summary>
        /// Column properties come from ColumnPropertyMng&lt;T&gt; when none are passed; with no
        /// config there are no saved layouts.
        /// </summary>
        public ExGridViewBind(DataGridView grid)
            : this(grid, null, new ColumnPropertyMng<T>().GetColumnProperties())
        {

        }

        public ExGridViewBind(DataGridView grid, params ColumnProperty[] ColumnProperties)
            : this(grid, null, new ArrayToGIList<ColumnProperty>(ColumnProperties))
        {

        }

        public ExGridViewBind(DataGridView grid, IList<ColumnProperty> ColumnProperties)
            : this(grid, null, ColumnProperties)
        {

        }

        public ExGridViewBind(DataGridView grid, IConfig config)
            : this(grid, config, new ColumnPropertyMng<T>().GetColumnProperties())
        {

        }

        public ExGridViewBind(DataGridView grid, IConfig config, params string[] properties)
            : this(grid, config, new ColumnPropertyMng<T>().GetColumnProperties(properties))
        {

        }

        public ExGridViewBind(DataGridView grid, IConfig config, params ColumnProperty[] ColumnProperties)
            : this(grid, config, new ArrayToGIList<ColumnProperty>(ColumnProperties))
        {

        }

        /// <summary>
        /// Config goes through its one-time setter. The grid must be on a form, since position,
        /// current item and refresh use form.BindingContext.
        /// </summary>
        public ExGridViewBind(DataGridView grid, IConfig config, IList<ColumnProperty> ColumnProperties)
        {
            this.grid = grid;
            this.Config = config;
            this.ColumnProperties = ColumnProperties;
            form = ExCtls.GetControlParentForm(grid);
            if (form == null)
            {
                throw new Exception("只有Form上的grid才能被管理");
            }
        }
        #endregion
    }
}
