using System.Windows.Forms;

namespace TorsaRen.CtlExtend.SelectForm {
    /// <summary>
    /// The frame of the select dialogs: a grid filling the form and, below it, OK and Cancel,
    /// which close the dialog with their DialogResult.
    /// </summary>
    public class SelectBaseFm : Form {
        protected DataGridView Grid;
        protected Button btOK;
        protected Button btCancel;

        public SelectBaseFm() {
            // The dialogs' size is set before the bottom panel docks, so the buttons' locations
            // (and those the designer sets) are kept within it.
            ClientSize = new System.Drawing.Size(573, 397);
            Grid = new DataGridView();
            Grid.Dock = DockStyle.Fill;
            Grid.AllowUserToAddRows = false;
            Grid.AllowUserToDeleteRows = false;
            Grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            btOK = new Button();
            btOK.Text = "确定";
            btOK.DialogResult = DialogResult.OK;
            btOK.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btOK.Location = new System.Drawing.Point(367, 25);
            btCancel = new Button();
            btCancel.Text = "取消";
            btCancel.DialogResult = DialogResult.Cancel;
            btCancel.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            btCancel.Location = new System.Drawing.Point(457, 25);
            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 60;
            bottom.Width = 573;
            bottom.Controls.Add(btOK);
            bottom.Controls.Add(btCancel);
            Controls.Add(Grid);
            Controls.Add(bottom);
            AcceptButton = btOK;
            CancelButton = btCancel;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
