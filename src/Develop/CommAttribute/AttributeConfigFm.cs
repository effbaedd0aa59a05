/*
 * Manages a list of AttributeDepict records in a grid with add, edit and delete buttons. The
 * caller fills BizFacade and Config before showing the form. Load binds the grid to everything
 * BizFacade returns and starts form-position memory. Each change goes through BizFacade first; the
 * grid binding is then updated with the object it returns, or the row is removed. Button states
 * follow the grid selection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Ctl;
using TorsaRen.Framework;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.Config;
using TorsaRen.CtlExtend;
using TorsaRen.Framework.Log;
using TorsaRen.Framework.GridBind;


namespace TorsaRen.Develop.CommAttribute
{
    public partial class AttributeConfigFm : Form
    {
        /// <summary>
        /// Must be set before the form loads, because AttributeConfigFm_Load uses this and Config.
        /// </summary>
        public ICommAttributeBizFacade BizFacade;
        public IConfig Config;
        protected IGridViewBind<AttributeDepict> Bind;

        public AttributeConfigFm()
        {
            InitializeComponent();
        }

        private void AttributeConfigFm_Load(object sender, EventArgs e)
        {
            this.Bind = new ExGridViewBind<AttributeDepict>(this.MainGrid, this.Config, new ColumnPropertyMng<AttributeDepict>().GetColumnProperties());
            this.Bind.Binding(this.BizFacade.GetAllBabyAttribute());
            this.SetControlEnabled();
            // Created after binding, so the stored position and size are applied during Load; the
            // FormClosing handler it registers keeps it referenced until the form closes.
            new FormRem(this, this.Config);
        }

        private void SetControlEnabled()
        {
            this.EditTs.Enabled = this.Bind.IsOnlyOneSelect;
            // Deleting needs exactly one selected row whose record is not marked IsUsed; the up
            // and down states are computed too, although those buttons start hidden.
            this.DeleteTs.Enabled = this.Bind.IsOnlyOneSelect && !this.Bind.Current.IsUsed;
            this.UpTs.Enabled = this.Bind.IsOnlyOneSelect && !this.Bind.IsTop;
            this.DownTs.Enabled = this.Bind.IsOnlyOneSelect && !this.Bind.IsEnd;
        }

        private void MainGrid_DoubleClick(object sender, EventArgs e)
        {
            // Double-click opens the editor only when the Edit button is enabled, that is, when
            // exactly one row is selected.
            if (this.EditTs.Enabled)
            {
                this.EditTs.ControlClick();
            }
        }

        private void MainGrid_SelectionChanged(object sender, EventArgs e)
        {
            this.SetControlEnabled();
        }

        // 删除
        private void DeleteTs_Click(object sender, EventArgs e)
        {
            // Confirmation is asked only when the record has two or more Items; with null Items or
            // fewer than two, it is deleted at once.
            if (
                    this.Bind.Current.Items == null ||
                    this.Bind.Current.Items.Count < 2 ||
                    ExUI.confirm("试图删除数据: " + this.Bind.Current.Name + "，程序要求确认")
                )
            {
                this.BizFacade.DeleteAttribute(this.Bind.Current);
                this.Bind.Remove();
            }
        }

        // 新建
        private void AddTs_Click(object sender, EventArgs e)
        {
            AttributeItemConfigFm Fm = new AttributeItemConfigFm();
            Fm.Config = this.Config;
            if (Fm.ShowDialog() == DialogResult.OK)
            {
                // The grid gets the object returned by AddAttributeDepict, not the dialog's own
                // value.
                this.Bind.Add(this.BizFacade.AddAttributeDepict(Fm.Value));
            }
        }

        // 修改
        private void EditTs_Click(object sender, EventArgs e)
        {
            AttributeItemConfigFm Fm = new AttributeItemConfigFm();
            Fm.Config = this.Config;
            Fm.Value = this.Bind.Current;
            if (Fm.ShowDialog() == DialogResult.OK)
            {
                // The current row is replaced with what UpdateAttributeDepict returns.
                this.Bind.Current = this.BizFacade.UpdateAttributeDepict(Fm.Value);
            }
        }
    }
}
