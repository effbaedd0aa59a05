/*
 * Keeps one shared progress window and creates it again when it is missing or disposed. Each
 * ShowProgress call updates the window's title and bar. A progress that reaches count, a negative
 * progress or a count of zero or less closes the window.
 */
using System.Windows.Forms;

namespace TorsaRen.CtlExtend
{
    public partial class ShowProgressFm : Form
    {
        private static ShowProgressFm fm;
        public ShowProgressFm()
        {
            InitializeComponent();
        }

        public static void ShowProgress(string funName, int progress, int count)
        {
            if (fm == null || fm.IsDisposed)
            {
                fm = new ShowProgressFm();
            }
            if (progress >= count || progress < 0 || count <= 0)
            {
                fm.Close();
                return;
            }
            fm.Text = funName + @" -- " + progress.ToString("N0") + "/" + count.ToString("N0");
            // Maximum is set before Value, and progress is always below count here, so Value stays
            // within range.
            fm.progressBar.Maximum = count;
            fm.progressBar.Value = progress;
            fm.Show();
            Application.DoEvents();
        }
    }
}
