/*
 * A WinForms query-condition control for tree codes. A combo box picks the compare mode, a text
 * box holds the code, and a small "..." button lets the host pick a code through EvtSelectClick.
 * Reading WhereAtom builds a new WhereAtomTreeCode from the current control state, and setting it
 * pushes a condition back into the controls; Value wraps it as the base WhereAtom type. The button
 * is shown only while EvtSelectClick has a subscriber. Enter in the text box raises EnterKeyDown
 * only when the current condition is enabled.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using TorsaRen.ObneVan.Extend; 

namespace TorsaRen.Framework.CommWhere
{
    /// <summary>
    /// 编目比较
    /// </summary>
    [DefaultEvent("EvtSelectClick")]
    public class WhereCode_Tree : WhereControlBase, IWhereControl, IEnterKeyDown
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox CodeTb;
        private System.Windows.Forms.Button SelectCodeBtn;

        /// <summary>
        /// 构造
        /// </summary>
        public WhereCode_Tree()
        {
            InitializeComponent();
            // The blank first entry maps to Invalid, so choosing it turns the condition off and
            // disables the text box.
            cbCompare.Items.Add(new SGKeyValuePair<eTreeCodeCompare, string>(eTreeCodeCompare.Invalid, ""));
            cbCompare.Items.Add(new SGKeyValuePair<eTreeCodeCompare, string>(eTreeCodeCompare.Include, "属于"));
            cbCompare.Items.Add(new SGKeyValuePair<eTreeCodeCompare, string>(eTreeCodeCompare.Equal, "直属于"));
            cbCompare.Items.Add(new SGKeyValuePair<eTreeCodeCompare, string>(eTreeCodeCompare.UnInclude, "不属于")); 
            // Nothing is selected yet, so this call disables the text box until a real compare
            // mode is chosen, unless in design mode.
            cbCompare_SelectedIndexChanged(null, null);
        }

        private void WhereCode_Tree_Resize(object sender, EventArgs e)
        {
            base._Resize();
            // Places the text box 10 px right of the combo, vertically centred, and stretches it
            // to 10 px short of the button. With the designer layout (combo at 88, width 80;
            // control 417 wide; button 28) that gives Left 178 and Width 417 - 178 - 28 - 10 =
            // 201.
            CodeTb.Top = (this.Height - CodeTb.Height) / 2;
            CodeTb.Left = cbCompare.Left + cbCompare.Width + 10;
            CodeTb.Width = this.Width - CodeTb.Left - SelectCodeBtn.Width - 10;
        }

        /// <summary>
        /// 属性值
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WhereAtom Value
        {
            get
            {
                // The WhereAtom getter always returns a new non-null object, so this cast always
                // succeeds.
                return WhereAtom as WhereAtomTreeCode;
            }
            set
            {
                // Any other condition kind, or null, clears the combo selection through the
                // WhereAtom setter.
                if (value is WhereAtomTreeCode)
                {
                    WhereAtom = value as WhereAtomTreeCode;
                }
                else
                {
                    WhereAtom = null;
                }
            }
        }

        /// <summary>
        /// 属性值
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WhereAtomTreeCode WhereAtom
        {
            get
            {
                // A fresh object is built on every read, so edits to a returned value do not reach
                // the control.
                WhereAtomTreeCode value = new WhereAtomTreeCode();
                if (cbCompare.SelectedItem == null)
                {
                    // No selection reads as Invalid, which makes the resulting condition report
                    // Enabled false.
                    value.Compare = eTreeCodeCompare.Invalid;
                }
                else
                {
                    value.Compare = ((SGKeyValuePair<eTreeCodeCompare, string>)cbCompare.SelectedItem).Key;
                }
                value.CompareValue = CodeTb.Text;
                value.Bind = this.BindProperty;
                return value;
            }
            set
            {
                if (value == null)
                {
                    // Only the selection is cleared; the code text and BindProperty keep their
                    // current values.
                    cbCompare.SelectedIndex = -1;
                }
                else
                {
                    // Entries are matched by Key. If none matches, the previous selection stays
                    // while the text and binding are still overwritten.
                    foreach (SGKeyValuePair<eTreeCodeCompare, string> li in cbCompare.Items)
                    {
                        if (li.Key == value.Compare)
                        {
                            cbCompare.SelectedItem = li;
                            break;
                        }
                    }
                    CodeTb.Text = value.CompareValue;
                    this.BindProperty = value.Bind;
                }
            }
        }

        private void cbCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }
            // The text box is editable only when a compare mode other than Invalid is selected.
            CodeTb.Enabled = cbCompare.SelectedItem != null &&
                ((SGKeyValuePair<eTreeCodeCompare, string>)cbCompare.SelectedItem).Key != eTreeCodeCompare.Invalid;
        }

        private void SelectCodeBtn_Click(object sender, EventArgs e)
        {
            if (evtSelectClick != null)
                evtSelectClick(this, e);
        }

        private event EventHandler evtSelectClick;
        /// <summary>
        /// 选择编码
        /// </summary>
        public event EventHandler EvtSelectClick
        {
            add
            {
                evtSelectClick += value;
                SetControlEnabled();
            }
            remove
            {
                evtSelectClick -= value;
                SetControlEnabled();
            }
        }

        private void SetControlEnabled()
        {
            // The button is visible only while at least one handler is attached. The add and
            // remove accessors and Load all call this, so visibility follows subscriptions.
            SelectCodeBtn.Visible = evtSelectClick != null && evtSelectClick.GetInvocationList().Length > 0;
        }

        private void WhereCode_Tree_Load(object sender, EventArgs e)
        {
            SetControlEnabled();
        }

        #region IWhereControl 成员

        /// <summary>
        /// 设置取参时的焦点
        /// </summary>
        public void SetFocus()
        {
            // Focus moves to the text box only once a compare mode is selected.
            if (cbCompare.SelectedItem != null)
            {
                CodeTb.Focus();
            }
        }

        private EventHandler evtEnterKeyDown;
        /// <summary>
        /// 回车触发的事件
        /// </summary>
        public event EventHandler EnterKeyDown
        {
            add
            {
                evtEnterKeyDown += value;
            }
            remove
            {
                evtEnterKeyDown -= value;
            }
        }

        private void CodeTb_KeyDown(object sender, KeyEventArgs e)
        {
            // Value is rebuilt from the controls here, so Enter is ignored while the mode is blank
            // or unselected.
            if (e.KeyCode == Keys.Return && Value.Enabled)
            {
                if (evtEnterKeyDown != null)
                {
                    evtEnterKeyDown(this, e);
                }
            }
        }

        /// <summary>
        /// Selects the Include entry, not Equal, then fills the code text.
        /// </summary>
        public void SetValueEquals(string value)
        {
            foreach (SGKeyValuePair<eTreeCodeCompare, string> li in cbCompare.Items)
            {
                if (li.Key == eTreeCodeCompare.Include)
                {
                    cbCompare.SelectedItem = li;
                    break;
                }
            }
            CodeTb.Text = value;
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.CodeTb = new System.Windows.Forms.TextBox();
            this.SelectCodeBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbCompare
            // 
            this.cbCompare.Location = new System.Drawing.Point(88, 2);
            this.cbCompare.Size = new System.Drawing.Size(80, 20);
            this.cbCompare.SelectedIndexChanged += new System.EventHandler(this.cbCompare_SelectedIndexChanged);
            // 
            // CodeTb
            // 
            this.CodeTb.Location = new System.Drawing.Point(174, 3);
            this.CodeTb.Name = "CodeTb";
            this.CodeTb.Size = new System.Drawing.Size(189, 21);
            this.CodeTb.TabIndex = 4;
            this.CodeTb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CodeTb_KeyDown);
            // 
            // SelectCodeBtn
            // 
            this.SelectCodeBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.SelectCodeBtn.Font = new System.Drawing.Font("SimSun", 5.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SelectCodeBtn.Location = new System.Drawing.Point(386, 3);
            this.SelectCodeBtn.Name = "SelectCodeBtn";
            this.SelectCodeBtn.Size = new System.Drawing.Size(28, 21);
            this.SelectCodeBtn.TabIndex = 5;
            this.SelectCodeBtn.Text = "...";
            this.SelectCodeBtn.UseVisualStyleBackColor = true;
            this.SelectCodeBtn.Click += new System.EventHandler(this.SelectCodeBtn_Click);
            // 
            // WhereCode_Tree
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.CodeTb);
            this.Controls.Add(this.SelectCodeBtn);
            this.Name = "WhereCode_Tree";
            this.Size = new System.Drawing.Size(417, 25);
            this.Text = "设计中";
            this.Controls.SetChildIndex(this.SelectCodeBtn, 0);
            this.Controls.SetChildIndex(this.CodeTb, 0);
            this.Controls.SetChildIndex(this.cbCompare, 0);
            this.Resize += new System.EventHandler(this.WhereCode_Tree_Resize);
            this.Load += new System.EventHandler(this.WhereCode_Tree_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
