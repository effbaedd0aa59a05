/*
 * User control that hosts condition controls under a toolbar and raises Query with the conditions
 * collected from its direct children. During a query the control is disabled, and the call is
 * padded to at least QuerySleep milliseconds. Exceptions go to QueryException, or are rethrown
 * when no handler is attached. When a WhereRem store is assigned, named condition sets saved under
 * this panel's Key fill the combo box, and the item marked as default is selected. Selecting an
 * item loads its atoms back into the matching controls through SetValue. The Save, Delete and
 * Default buttons write through the same store.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.CtlExtend;

using System.Collections.Generic;

using System.Threading;

namespace TorsaRen.Framework.CommWhere {
    [DefaultEvent("Query")]
    [Designer("System.Windows.Forms.Design.ParentControlDesigner, System.Design", typeof(System.ComponentModel.Design.IDesigner))]
    public partial class WherePanelUc : UserControl {

        public WherePanelUc() {
            // The static default is copied once here, so changing DefaultQuerySleep later only
            // affects panels created afterwards.
            QuerySleep = DefaultQuerySleep;
            InitializeComponent();
        }

        #region 事件
        public event EventHandler<WhereEventArgs> Query;

        public static int DefaultQuerySleep = 500;
        /// <summary>
        /// 查询时如果速度太快，则可能来不及保存界面参数，下次进入时有些数据会丢失，所以有意的让他变慢
        /// </summary>
        public int QuerySleep { get; set; }

        /// <summary>
        /// When this has a handler, exceptions from Query handlers are handed to it instead of
        /// propagating out of the click.
        /// </summary>
        public event EventHandler<QueryExceptionEventArgs> QueryException;
        #endregion

        #region WhereAtom操作
        /// <summary>
        /// 查询条件的记忆和读取
        /// </summary>
        private IWhereRem rem = null;
        /// <summary>
        /// Setting a different store reloads the combo box. If a default item got selected, the
        /// focus message is posted rather than handled directly, so focus moves once queued
        /// messages have been processed.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IWhereRem WhereRem {
            get { return rem; }
            set {
                if (rem != value) {
                    rem = value;
                    InitWhereCb();
                    if (this.WhereCb.SelectedItem != null) {
                        ExWinFm.PostMessage(this.Handle, cWhereAtomSetFocus, IntPtr.Zero, IntPtr.Zero);
                    }

                    SetControlEnabled();
                }
            }
        }

        /// <summary>
        /// Returns the same list a query would send, or null when the panel and its ancestors have
        /// no child controls.
        /// </summary>
        public IList<WhereAtom> GetWhere() {
            return WhereList.GetFromControl(this);
        }
        #endregion

        #region 界面事件处理

        #region 条件控制
        /// <summary>
        /// Save needs a store; Delete and Default also need a selected item, and their handlers
        /// rely on this instead of checking for null.
        /// </summary>
        private void SetControlEnabled() {
            this.WhereCb.Enabled = this.rem != null;
            WhereLabel.Enabled = WhereCb.Enabled;

            this.SaveTs.Enabled = this.WhereCb.Enabled;
            this.DeleteTs.Enabled = this.SaveTs.Enabled && this.WhereCb.SelectedItem != null;
            this.DefaultTs.Enabled = this.SaveTs.Enabled && this.WhereCb.SelectedItem != null;

        }

        private string key;

        /// <summary>
        /// Computed on first use and cached, so every save, delete and lookup for this panel uses
        /// the same value from ControlRem.GetControlHashCode.
        /// </summary>
        private string Key {
            get {
                if (string.IsNullOrEmpty(key)) {
                    key = TorsaRen.CtlExtend.ControlRem.GetControlHashCode(this);
                }
                return key;
            }
        }

        /// <summary>
        /// Load can run more than once, so tab order and Enter-key hooks are set up only once; this
        /// keeps QueryTs_Click from being subscribed twice and the query from running twice.
        /// </summary>
        private bool IsReload = false;
        private void WherePanelUc_Load(object sender, EventArgs e) {
            if (!IsReload) {
                SetTabIndex();
                SetEnterKeyDown();
                IsReload = true;
            }
            SetControlEnabled();
        }

        /// <summary>
        /// Pressing Enter in any direct child that implements IEnterKeyDown runs the query as if
        /// the button were clicked.
        /// </summary>
        private void SetEnterKeyDown() {
            foreach (Control ctl in this.Controls) {
                if (ctl is IEnterKeyDown) {
                    (ctl as IEnterKeyDown).EnterKeyDown += this.QueryTs_Click;
                }
            }
        }

        private const int cWhereAtomSetFocus = 1624;
        /// <summary>
        /// The private focus message is consumed here and not passed to the base handler.
        /// </summary>
        protected override void WndProc(ref Message m) {
            if (m.Msg == cWhereAtomSetFocus) {
                SetDefaultFocus();

                return;
            }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Keys sort by Left first and then Top, so columns are visited left to right and top to
        /// bottom within a column: Left 10, Top 20 gives 327690, and Left 11, Top 0 gives 360437,
        /// which comes after it. Focus goes to the first WhereString whose atom is enabled.
        /// </summary>
        private void SetDefaultFocus() {
            SortedDictionary<long, WhereString> sortCtls = new SortedDictionary<long, WhereString>();
            foreach (Control ctl in this.Controls) {
                if (ctl is WhereString) {
                    sortCtls.Add(ctl.Left * 32767 + ctl.Top, ctl as WhereString);
                }
            }
            foreach (WhereString ctl in sortCtls.Values) {
                if (ctl.Value.Enabled) {
                    ctl.SetFocus();
                    break;
                }
            }
        }

        /// <summary>
        /// Applies the same Left-then-Top ordering to every tab-stop child and numbers them 0, 1, 2
        /// and so on, overriding the TabIndex values set in the designer.
        /// </summary>
        private void SetTabIndex() {
            SortedDictionary<long, Control> sortCtls = new SortedDictionary<long, Control>();
            foreach (Control ctl in this.Controls) {
                if (ctl.TabStop) {
                    sortCtls.Add(ctl.Left * 32767 + ctl.Top, ctl);
                }
            }
            int intIndex = 0;
            foreach (Control ctl in sortCtls.Values) {
                ctl.TabIndex = intIndex;
                ++intIndex;
            }
        }

        private void InitWhereCb() {
            // Items are cleared first, so removing or switching the store drops the old entries.
            this.WhereCb.Items.Clear();
            if (this.rem != null) {
                // Setting SelectedItem to the first default item fires SelectedIndexChanged, which
                // loads that item's conditions into the controls.
                IList<WhereListRemItem> values = rem.Query(Key);
                this.WhereCb.Items.AddRange(TorsaRen.Extend.Extend.ExIList.ToArray(values));
                foreach (WhereListRemItem item in values) {
                    if (item.IsDefault) {
                        this.WhereCb.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// 由主程序驱动
        /// </summary>
        public void DoQuery() {
            // Runs the same path as the Query button, with null event arguments.
            QueryTs_Click(this, null);
        }

        #endregion

        #region 查询
        private void QueryTs_Click(object sender, EventArgs e) {
            // With no Query subscriber, nothing is collected or disabled.
            if (this.Query == null) {
                return;
            }
            WhereList where = WhereList.GetFromControl(this);
            WhereEventArgs args = new WhereEventArgs();
            args.Value = where;
            // Disabling the panel blocks further clicks and Enter presses while the handlers run;
            // the outer finally enables it again even if an exception is rethrown.
            this.Enabled = false;
            try {
                try {
                    DateTime dt = DateTime.Now;
                    Query(this, args);

                    // Pads the call to QuerySleep: with 500 ms and a handler that took 120 ms, the
                    // thread sleeps 380 ms. Calls that already took longer are not padded.
                    if (QuerySleep > 0) {
                        TimeSpan ts = DateTime.Now - dt;
                        if (ts.TotalMilliseconds < QuerySleep) {
                            Thread.Sleep(QuerySleep - (int)ts.TotalMilliseconds);
                        }
                    }
                }
                catch (Exception ex) {
                    if (this.QueryException != null) {
                        QueryExceptionEventArgs m = new QueryExceptionEventArgs();
                        m.Value = ex;
                        QueryException(this, m);
                    }
                    else {
                        // Without a QueryException handler the error leaves the click handler,
                        // after the finally has enabled the panel again.
                        throw ex;
                    }
                }
            }
            finally {
                this.Enabled = true;
            }
        }
        #endregion

        private void SaveTs_Click(object sender, EventArgs e) {
            // The name prompt starts with the selected item's name, or the fixed text when nothing
            // is selected; cancelling the prompt saves nothing.
            string strName = this.WhereCb.SelectedItem == null ? "新条件" : (this.WhereCb.SelectedItem as WhereListRemItem).Name;
            if (!InputStringForm.GetInputString("条件名称", ref strName)) {
                return;
            }
            strName = strName.SafeTrim();

            WhereListRemItem ret = null;
            foreach (WhereListRemItem item in this.WhereCb.Items) {
                // A set with the same name, after trimming, is overwritten in place;
                // EvtGetRemWhere can change the collected list before the store saves it.
                if (strName == item.Name) {
                    item.Where = WhereList.GetFromControl(this);
                    if (EvtGetRemWhere != null) {
                        WhereEventArgs m = new WhereEventArgs();
                        m.Value = item.Where;
                        EvtGetRemWhere(this, m);
                    }

                    this.WhereRem.Save(Key, item);
                    ret = item;
                    break;
                }
            }
            // With no name match, a new item is saved and appended to the combo box.
            if (ret == null) {
                WhereListRemItem newItem = new WhereListRemItem();
                newItem.Name = strName;
                newItem.Where = WhereList.GetFromControl(this);

                if (EvtGetRemWhere != null) {
                    WhereEventArgs m = new WhereEventArgs();
                    m.Value = newItem.Where;
                    EvtGetRemWhere(this, m);
                }
                this.WhereRem.Save(Key, newItem);
                this.WhereCb.Items.Add(newItem);
                ret = newItem;
            }
            // The handler is detached while selecting the saved item, so SetValue does not reload
            // into the controls the values that were just read from them.
            this.WhereCb.SelectedIndexChanged -= this.WhereCb_SelectedIndexChanged;
            this.WhereCb.SelectedItem = ret;
            this.WhereCb.SelectedIndexChanged += this.WhereCb_SelectedIndexChanged;
            SetControlEnabled();
        }

        private void DeleteTs_Click(object sender, EventArgs e) {
            // Deletes from the store by name, then removes the entry from the combo box.
            WhereListRemItem item = (this.WhereCb.SelectedItem as WhereListRemItem);
            this.WhereRem.Delete(Key, item.Name);
            this.WhereCb.Items.Remove(item);
            SetControlEnabled();
        }

        private void WhereCb_SelectedIndexChanged(object sender, EventArgs e) {

            // Loads the chosen item's conditions into the controls, or clears them when the
            // selection becomes empty, then refreshes the button states.
            WhereListRemItem item = this.WhereCb.SelectedItem == null ? null : (this.WhereCb.SelectedItem as WhereListRemItem);
            SetValue(item);
            SetControlEnabled();
        }

        private void DefaultTs_Click(object sender, EventArgs e) {
            WhereListRemItem item = (this.WhereCb.SelectedItem as WhereListRemItem);
            // Marks the selected set as default in the store under this panel's Key; InitWhereCb
            // selects it the next time a store is assigned.
            this.WhereRem.SetDefault(Key, item.Name);
            ExUI.showInfo("条件<" + item.Name + ">已设置为缺省条件，此窗口下次打开将自动装载此查询条件");
        }
        #endregion

        #region 处理WhereCb_SelectedIndexChanged的回调事件
        /// <summary>
        /// Raised while saving, with the list about to be stored, so subscribers can add or change
        /// atoms first.
        /// </summary>
        public event EventHandler<WhereEventArgs> EvtGetRemWhere;

        /// <summary>
        /// Raised before the controls are updated, with the loaded list or a new empty WhereList
        /// when the selection is cleared.
        /// </summary>
        public event EventHandler<WhereEventArgs> EvtAfterLoadRemWhere;

        private void SetValue(WhereListRemItem values) {
            if (values == null) {
                if (EvtAfterLoadRemWhere != null) {
                    WhereEventArgs m = new WhereEventArgs();
                    m.Value = new WhereList();
                    EvtAfterLoadRemWhere(this, m);
                }
                // With no item, every direct IWhereControl child is reset by setting its Value to
                // null.
                foreach (Control ctl in this.Controls) {
                    if (ctl is IWhereControl) {
                        (ctl as IWhereControl).Value = null;
                    }
                }
            }
            else {
                if (EvtAfterLoadRemWhere != null) {
                    WhereEventArgs m = new WhereEventArgs();
                    m.Value = values.Where;
                    EvtAfterLoadRemWhere(this, m);
                }
                foreach (Control ctl in this.Controls) {
                    if (ctl is IWhereControl) {
                        IWhereControl whCtl = ctl as IWhereControl;

                        // The control's current atom acts as a template: a control whose Value is
                        // null or has no Bind is left untouched. The others are cleared and then
                        // get the saved atom with the same runtime type and Bind, so a control
                        // with no match stays empty.
                        WhereAtom atom = whCtl.Value;
                        if (atom != null && !String.IsNullOrEmpty(atom.Bind)) {
                            whCtl.Value = null;
                            foreach (WhereAtom item in values.Where) {
                                if (atom.GetType() == item.GetType() && atom.Bind == item.Bind) {
                                    whCtl.Value = item;
                                    break;
                                }
                            }
                        }
                    }
                }

            }
        }
        #endregion

        //双击工具栏收起,再次双击恢复
        private int HeightRem;
        /// <summary>
        /// Collapsing saves the current height and shrinks the panel to the toolbar; a double-click
        /// at toolbar height restores the saved height. The DesignMode check stops the designer
        /// from resizing it.
        /// </summary>
        private void toolStrip1_DoubleClick(object sender, EventArgs e) {
            if (this.DesignMode) { return; }
            if (this.Height == this.toolStrip1.Height) {
                this.Height = HeightRem;
            }
            else {
                HeightRem = this.Height;
                this.Height = this.toolStrip1.Height;
            }
        }
    }
}
