using System.Windows.Forms;

namespace TorsaRen.CtlExtend
{
    /// <summary>
    /// Shows a long text, read-only, in a dialog.
    /// </summary>
    public class ShowStrFm : Form
    {
        private TextBox textTb = new TextBox();

        public ShowStrFm()
        {
            textTb.Multiline = true;
            textTb.ReadOnly = true;
            textTb.ScrollBars = ScrollBars.Both;
            textTb.Dock = DockStyle.Fill;
            Controls.Add(textTb);
            ClientSize = new System.Drawing.Size(629, 378);
            StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Blocks until the dialog closes.
        /// </summary>
        public static void Show(string title, string text)
        {
            ShowStrFm Fm = new ShowStrFm();
            Fm.Text = title;
            Fm.textTb.Text = text;
            Fm.ShowDialog();
        }
    }
}
