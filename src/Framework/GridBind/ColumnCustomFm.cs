/*
 * Shows a column list in a grid through an ExGridViewBind, with a spin box for the frozen count
 * and up and down buttons for the order. All of them work on one shared list, columns. The Value
 * setter refills that list and the getter packs it into a new ColumnCfgMng. Move reorders the list
 * in place. The binder only gets the list in Load, but it is the same list object, so columns set
 * through Value before the dialog is shown are what the grid lists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 定制显示的列: the user shows or hides each column, moves it up or down, and sets how many
    /// leading columns stay frozen. Value gives the columns in the order shown.
    /// </summary>
    public class ColumnCustomFm : Form
    {
        private DataGridView grid = new DataGridView();
        private NumericUpDown frozenNud = new NumericUpDown();
        private Button upBtn = new Button();
        private Button downBtn = new Button();
        private Button okBtn = new Button();
        private Button cancelBtn = new Button();
        /// <summary>
        /// Value's setter clears and refills this instance rather than replacing it, so the binder
        /// keeps pointing at the list the user edits.
        /// </summary>
        private List<ColumnCfg> columns = new List<ColumnCfg>();
        private ExGridViewBind<ColumnCfg> bind;

        public ColumnCustomFm()
        {
            Text = "定制显示的列";
            ClientSize = new System.Drawing.Size(420, 360);
            Panel bottom = new Panel();
            bottom.Dock = DockStyle.Bottom;
            bottom.Height = 40;
            Label frozenLb = new Label();
            frozenLb.Text = "冻结列数：";
            frozenLb.SetBounds(4, 12, 64, 20);
            frozenNud.SetBounds(68, 9, 44, 21);
            upBtn.Text = "上移";
            upBtn.SetBounds(120, 8, 50, 23);
            upBtn.Click += UpBtn_Click;
            downBtn.Text = "下移";
            downBtn.SetBounds(176, 8, 50, 23);
            downBtn.Click += DownBtn_Click;
            okBtn.Text = "确定";
            // A button with a DialogResult closes a modal form with that result, so OK and Cancel
            // need no click handlers.
            okBtn.DialogResult = DialogResult.OK;
            okBtn.SetBounds(256, 8, 75, 23);
            cancelBtn.Text = "取消";
            cancelBtn.DialogResult = DialogResult.Cancel;
            cancelBtn.SetBounds(337, 8, 75, 23);
            bottom.Controls.AddRange(new Control[] { frozenLb, frozenNud, upBtn, downBtn, okBtn, cancelBtn });
            grid.Dock = DockStyle.Fill;
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.MultiSelect = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            Controls.Add(grid);
            // The grid is added first so that it is docked after the bottom panel, and its Fill
            // takes only the space the panel leaves.
            Controls.Add(bottom);
            AcceptButton = okBtn;
            CancelButton = cancelBtn;
            StartPosition = FormStartPosition.CenterParent;
            bind = new ExGridViewBind<ColumnCfg>(grid);
            Load += ColumnCustomFm_Load;
        }

        /// <summary>
        /// Binds once the window exists, since the grid's columns are made again then.
        /// </summary>
        private void ColumnCustomFm_Load(object sender, EventArgs e)
        {
            bind.Binding(columns);
        }

        public ColumnCfgMng Value
        {
            get
            {
                // Commits a cell still being edited, so the list holds the user's last change
                // before it is copied.
                grid.EndEdit();
                ColumnCfgMng value = new ColumnCfgMng();
                value.Frozen = (short)frozenNud.Value;
                value.AddRange(columns);
                return value;
            }
            set
            {
                columns.Clear();
                columns.AddRange(value);
                // Maximum is set before Value because a NumericUpDown refuses a Value above its
                // Maximum. Taking the larger of the two keeps a stored Frozen that exceeds the
                // column count: 3 columns with Frozen 4 give a maximum of 4.
                frozenNud.Maximum = Math.Max(value.Count, (int)value.Frozen);
                frozenNud.Value = value.Frozen;
                bind.Refresh();
            }
        }

        private void UpBtn_Click(object sender, EventArgs e)
        {
            Move(-1);
        }

        private void DownBtn_Click(object sender, EventArgs e)
        {
            Move(1);
        }

        /// <summary>
        /// Swaps the current column with its neighbour; the moved column stays current.
        /// </summary>
        private void Move(int step)
        {
            ColumnCfg current = bind.Current;
            int i = columns.IndexOf(current);
            // The move must stay inside the list: with 4 columns, the first one moving up gives -1
            // and the last one moving down gives 4, and both return without a change.
            if (current == null || i + step < 0 || i + step >= columns.Count)
            {
                return;
            }
            columns[i] = columns[i + step];
            columns[i + step] = current;
            bind.Refresh();
            // Keeping the moved column current lets repeated clicks carry it further.
            bind.PositionTo(current);
        }
    }
}
