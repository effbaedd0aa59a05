/*
 * Dialog for creating or editing one attribute and its list of items. The caller sets Config
 * before showing it, because Load builds the grid binding from Config, and sets Value to an
 * existing attribute, or leaves it null for a new one. Load copies Value into the controls and
 * fills Items with clones for the grid. FormClosing then replaces Value: with a new object built
 * from the controls when closed by OK, or with null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;
using TorsaRen.CtlExtend;

namespace TorsaRen.Develop.CommAttribute
{
    /// <summary>
    /// 调查项目编辑窗体
    /// </summary>
    public partial class AttributeItemConfigFm : Form
    {
        #region  保护成员
        /// <summary>
        /// Working copy shown in the grid; it only becomes the result when GetValue hands it over.
        /// </summary>
        protected List<AttributeItem> Items = new List<AttributeItem>();
        #endregion  保护成员

        #region 构造函数
        public AttributeItemConfigFm()
        {
            InitializeComponent();
        }
        private void AttributeItemConfigFm_Load(object sender, EventArgs e)
        {
            // The binding is built here rather than in the constructor because Config and Value
            // are public fields the caller sets after construction.
            Bind = new ExGridViewBind<AttributeItem>(MainGrid, Config, new ColumnPropertyMng<AttributeItem>().GetColumnProperties());
            if (Value == null)
            {
                this.Text = "新增调查项目";
            }
            else
            {
                this.Text = "编辑 -- " + Value.Name;
                NameTb.Text = Value.Name;
                IsActiveCb.Checked = Value.IsActive;
                IsCheckBoxCb.Checked = Value.IsCheckBox;
                AllowAppendCb.Checked = Value.AllowAppend;
                if (Value.Items != null)
                {
                    foreach (AttributeItem item in Value.Items)
                    {
                        // Cloning keeps grid edits off the caller's items, so a cancelled dialog
                        // leaves them unchanged.
                        Items.Add(item.GetClone() as AttributeItem);
                    }
                }
            }
            Bind.Binding(Items);
            SetControlEnabled();
            new FormRem(this, Config);
        }
        #endregion 构造函数

        #region 控件设置
        private void SetControlEnabled()
        {
            // An item flagged IsUsed can't be deleted; MainGrid_UserDeletingRow applies the same
            // rule to the Delete key.
            DeleteTs.Enabled = Bind.IsOnlyOneSelect && !Bind.Current.IsUsed;
            UpTs.Enabled = Bind.IsOnlyOneSelect && !Bind.IsTop;
            DownTs.Enabled = Bind.IsOnlyOneSelect && !Bind.IsEnd;
            // The name is trimmed, so a name of only spaces keeps OK disabled.
            OkBtn.Enabled = !String.IsNullOrEmpty(NameTb.Text.Trim());
        }

        private void MainGrid_SelectionChanged(object sender, EventArgs e)
        {
            SetControlEnabled();
        }

        private void NameTb_TextChanged(object sender, EventArgs e)
        {
            SetControlEnabled();
        }

        private void AddTs_Click(object sender, EventArgs e)
        {
            Bind.Add(new AttributeItem());
        }

        private void DeleteTs_Click(object sender, EventArgs e)
        {
            Bind.Remove();
        }
        #endregion  控件设置

        #region 按钮事件
        private void AttributeItemConfigFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Cancel, the close box or any other non-OK close leaves Value null, so the caller
            // must check DialogResult before reading it.
            if (DialogResult != DialogResult.OK)
            {
                Value = null;
                return;
            }
            // GetValue still reads the old Value for its Id, so it must run before this
            // assignment.
            Value = GetValue();
        }
        #endregion 按钮事件

        #region 获取数据Depict
        private void MainGrid_UserDeletingRow(object sender, DataGridViewRowCancelEventArgs e)
        {
            if ((e.Row.DataBoundItem as AttributeItem).IsUsed) e.Cancel = true;
        }

        private AttributeDepict GetValue()
        {
            AttributeDepict value = new AttributeDepict();
            value.Name = NameTb.Text.Trim();
            value.IsActive = IsActiveCb.Checked;
            value.IsCheckBox = IsCheckBoxCb.Checked;
            value.AllowAppend = AllowAppendCb.Checked;
            // Keeping the Id makes an edit update the existing record; a new item keeps the
            // default Id. IsUsed is carried over, so a used attribute stays undeletable.
            if (Value != null)
            {
                value.Id = Value.Id;
                value.IsUsed = Value.IsUsed;
            }
            value.Items = Items;
            return value;
        }
        #endregion 获取数据Depict
    }
}
