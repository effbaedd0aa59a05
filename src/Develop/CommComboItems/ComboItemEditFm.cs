using System;
using System.Windows.Forms;
using TorsaRen.CtlExtend;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.Develop.CommComboItems
{
    /// <summary>
    /// 参数编辑: kind, name and validity of one combo item. Value null means a new item. OK stores
    /// it through BizRule.Add or Update, raises AfterSave with what was stored and closes; OK is
    /// enabled only with a kind and a non-blank name.
    /// </summary>
    public class ComboItemEditFm : Form
    {
        private ComboBox KindCb = new ComboBox();
        private TextBox DictNameTb = new TextBox();
        private CheckBox ValidCb = new CheckBox();
        private Button OkBtn = new Button();
        private Button CancelBtn = new Button();

        public IComboItemBizRule BizRule;
        public IConfig Config;
        public ComboItem Value;
        public event EventHandler<EventArgs<ComboItem>> AfterSave;

        public ComboItemEditFm()
        {
            Label kindLb = new Label();
            kindLb.Text = "类别：";
            kindLb.SetBounds(12, 15, 60, 20);
            KindCb.SetBounds(78, 12, 200, 20);
            KindCb.DropDownStyle = ComboBoxStyle.DropDownList;
            KindCb.SelectedIndexChanged += ValueChange;
            Label nameLb = new Label();
            nameLb.Text = "名称：";
            nameLb.SetBounds(12, 45, 60, 20);
            DictNameTb.SetBounds(78, 42, 200, 21);
            DictNameTb.TextChanged += ValueChange;
            ValidCb.Text = "有效";
            ValidCb.Checked = true;
            ValidCb.SetBounds(78, 70, 100, 20);
            OkBtn.Text = "确定";
            OkBtn.SetBounds(122, 100, 75, 23);
            OkBtn.Click += OkBtn_Click;
            CancelBtn.Text = "取消";
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.SetBounds(203, 100, 75, 23);
            Controls.AddRange(new Control[] { kindLb, KindCb, nameLb, DictNameTb, ValidCb, OkBtn, CancelBtn });
            AcceptButton = OkBtn;
            CancelButton = CancelBtn;
            ClientSize = new System.Drawing.Size(290, 135);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Load += ComboItemEditFm_Load;
        }

        private void ComboItemEditFm_Load(object sender, EventArgs e)
        {
            // BizRule has to be set before the form loads; it is used here without a null check.
            Text = BizRule.ModuleText + (Value == null ? "--新增" : "--编辑");
            foreach (string kind in BizRule.eachKind())
            {
                KindCb.Items.Add(kind);
            }
            if (Value != null)
            {
                // A kind that eachKind did not list leaves the list with no selection, so OK stays
                // disabled until a kind is picked.
                KindCb.SelectedItem = Value.Kind;
                DictNameTb.Text = Value.DictName;
                ValidCb.Checked = Value.Valid;
            }
            if (Config != null)
            {
                new FormRem(this, Config);
            }
            // Called once by hand because a new item fires no change events, and OK would
            // otherwise stay enabled with no kind chosen.
            ValueChange(null, null);
        }

        private void ValueChange(object sender, EventArgs e)
        {
            // A name of spaces only counts as blank. The same trimmed text is what gets stored.
            OkBtn.Enabled = KindCb.SelectedItem != null && DictNameTb.Text.Trim() != "";
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            ComboItem item = new ComboItem();
            // Id and Module come only from the old item, so Update addresses the same record.
            // Every other field is taken from the controls.
            if (Value != null)
            {
                item.Id = Value.Id;
                item.Module = Value.Module;
            }
            item.Kind = KindCb.SelectedItem as string;
            item.DictName = DictNameTb.Text.Trim();
            item.Valid = ValidCb.Checked;
            if (Value == null)
            {
                // Add's result replaces the built item, so Value and AfterSave get what Add
                // returned.
                item = BizRule.Add(item);
            }
            else
            {
                BizRule.Update(item);
            }
            // Set before AfterSave so that handlers reading the form's Value see the stored item.
            Value = item;
            if (AfterSave != null)
            {
                AfterSave(this, new EventArgs<ComboItem>(item));
            }
            // Closes the modal dialog. If Add or Update throws, this is not reached and the form
            // stays open.
            DialogResult = DialogResult.OK;
        }
    }
}
