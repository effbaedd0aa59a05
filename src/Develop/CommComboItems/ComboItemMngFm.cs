/*
 * Lets a user browse, add, edit and delete ComboItem records in a grid filtered by a where panel,
 * with all data work going through BizRule. The caller must set BizRule, Config and WhereRem
 * before the form loads, because Load reads them. A query rebinds the grid. Add and edit open
 * ComboItemEditFm modally, and its AfterSave event calls DictAfterSave to update the grid in
 * place. Delete asks for confirmation, then removes the current row.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommComboItems
{
    public partial class ComboItemMngFm : Form
    {
        public IComboItemBizRule BizRule;
        public TorsaRen.Framework.Config.IConfig Config;
        public IWhereRem WhereRem;

        /// <summary>
        /// Created in Load, so it is null until then, and every handler below depends on it.
        /// </summary>
        protected IGridViewBind<ComboItem> DictBind;

        public ComboItemMngFm()
        {
            InitializeComponent();
        }

        private void ComboItemMngFm_Load(object sender, EventArgs e)
        {
            this.Text = BizRule.ModuleText + "配置";
            DictBind = new ExGridViewBind<ComboItem>(CrmDictGrid, Config);
            DictBind.Binding(new List<ComboItem>());
            CrmDictWherePanel.WhereRem = WhereRem;
            // Fills the kind filter with each kind that BizRule lists, so the where panel can
            // offer them.
            foreach (string kind in BizRule.eachKind())
            {
                CrmDictKindWcb.Items.Add(kind);
            }
            new TorsaRen.CtlExtend.FormRem(this,Config);
            
            SetControlEnabled();
        }
        /// <summary>
        /// 根据DictBind是否只选中一行确定控件是否可用
        /// </summary>
        private void SetControlEnabled()
        {
            // Edit and delete act on DictBind.Current, so they stay enabled only while exactly one
            // row is selected.
            CrmDictEditTs.Enabled = DictBind.IsOnlyOneSelect;
            CrmDictDeleteTs.Enabled = DictBind.IsOnlyOneSelect;
        }

        private void DictAfterSave(object sender, TorsaRen.Extend.EventArgs<ComboItem> e)
        {
            // If the saved item has the same Id as the current row, it was an edit and replaces
            // that row; otherwise, such as a new item from Add, it is appended.
            if ((DictBind.Current != null) && (DictBind.Current.Id == e.Value.Id))
            {
                DictBind.Current = e.Value;
            }
            else
            {
                //刷新列表
                DictBind.Add(e.Value);
            }
        }

        private void CrmDictAddTs_Click(object sender, EventArgs e)
        {
            ComboItemEditFm fm = new ComboItemEditFm();
            fm.BizRule = this.BizRule;
            fm.Config = this.Config;
            fm.AfterSave += new EventHandler<TorsaRen.Extend.EventArgs<ComboItem>>(DictAfterSave);
            fm.ShowDialog();
            fm.Dispose();
        }

        private void CrmDictEditTs_Click(object sender, EventArgs e)
        {
            ComboItemEditFm fm = new ComboItemEditFm();
            fm.BizRule = this.BizRule;
            fm.Config = this.Config;
            fm.AfterSave += new EventHandler<TorsaRen.Extend.EventArgs<ComboItem>>(DictAfterSave);

            fm.Value = DictBind.Current;
            fm.ShowDialog();
            fm.Dispose();
        }

        private void CrmDictDeleteTs_Click(object sender, EventArgs e)
        {
            // Reads Current without a null check and relies on this button being enabled only when
            // one row is selected.
            if (ExUI.confirm("试图删除参数：" + DictBind.Current.DictName + "(" + DictBind.Current.Kind + ")，系统要求确认"))
            {
                BizRule.Delete(DictBind.Current);
                //刷新列表
                DictBind.Remove();
            }
        }

        private void CrmDictWherePanel_Query(object sender, WhereEventArgs e)
        {
            DictBind.Binding(BizRule.Query(e.Value));
        }

        private void CrmDictGrid_DoubleClick(object sender, EventArgs e)
        {
            if (CrmDictEditTs.Enabled)
            {
                TorsaRen.Extend.ExWinFm.ControlClick(CrmDictEditTs);
            }
        }

        private void CrmDictGrid_SelectionChanged(object sender, EventArgs e)
        {
            SetControlEnabled();
        }
    }
}
