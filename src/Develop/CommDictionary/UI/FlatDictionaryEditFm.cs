using System;
using System.Windows.Forms;
using TorsaRen.CtlExtend;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.Develop.CommDictionary.UI
{
    /// <summary>
    /// 字典条目编辑: Key, description and tag of one node. Value null means a new node. OK asks
    /// NodeMng.CanAdd or CanUpdate and, on a refusal, shows the reason and stays open; after OK,
    /// Value is the edited copy.
    /// </summary>
    public class FlatDictionaryEditFm : Form
    {
        private TextBox KeyTb = new TextBox();
        private TextBox DescriptionTb = new TextBox();
        private TextBox TagTb = new TextBox();
        private Button OkBtn = new Button();
        private Button CancelBtn = new Button();

        public IConfig Config { get; set; }
        public IDictionaryNodeMng NodeMng { get; set; }
        public DictionaryNode Value { get; set; }

        public FlatDictionaryEditFm()
        {
            string[] captions = { "字典Key：", "描述：", "标签：" };
            TextBox[] boxes = { KeyTb, DescriptionTb, TagTb };
            for (int i = 0; i < boxes.Length; i++)
            {
                Label label = new Label();
                label.Text = captions[i];
                // Rows are 30 pixels apart, and each label sits 3 pixels below its box. For
                // example, the third row (i = 2) has its label at y 75 and its box at y 72.
                label.SetBounds(12, 15 + i * 30, 70, 20);
                boxes[i].SetBounds(88, 12 + i * 30, 200, 21);
                Controls.Add(label);
                Controls.Add(boxes[i]);
            }
            OkBtn.Text = "确定";
            OkBtn.SetBounds(132, 105, 75, 23);
            OkBtn.Click += OkBtn_Click;
            CancelBtn.Text = "取消";
            CancelBtn.DialogResult = DialogResult.Cancel;
            CancelBtn.SetBounds(213, 105, 75, 23);
            Controls.Add(OkBtn);
            Controls.Add(CancelBtn);
            AcceptButton = OkBtn;
            CancelButton = CancelBtn;
            ClientSize = new System.Drawing.Size(300, 140);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            Load += FlatDictionaryEditFm_Load;
        }

        private void FlatDictionaryEditFm_Load(object sender, EventArgs e)
        {
            // NodeMng has to be set before the form loads; it is used without a null check.
            Text = (Value == null ? "新增" : "编辑") + NodeMng.Depict.KindDescription;
            if (Value != null)
            {
                KeyTb.Text = Value.Key;
                DescriptionTb.Text = Value.Description;
                TagTb.Text = Value.Tag;
            }
            if (Config != null)
            {
                new FormRem(this, Config);
            }
        }

        private void OkBtn_Click(object sender, EventArgs e)
        {
            // An existing node is edited through a copy, so a refused check or Cancel leaves Value
            // as it was.
            DictionaryNode node = Value == null ? new DictionaryNode() : Value.Clone();
            // The texts are stored untrimmed.
            node.Key = KeyTb.Text;
            node.Description = DescriptionTb.Text;
            node.Tag = TagTb.Text;
            string errorInfo;
            // Value is still the old node here, so null selects the add check and anything else
            // the update check.
            if (!(Value == null ? NodeMng.CanAdd(node, out errorInfo) : NodeMng.CanUpdate(node, out errorInfo)))
            {
                ExUI.showErrInfo(errorInfo);
                // Leaving DialogResult unset keeps the dialog open so the user can correct the
                // entry.
                return;
            }
            Value = node;
            DialogResult = DialogResult.OK;
        }
    }
}
