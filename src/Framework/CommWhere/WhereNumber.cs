/*
 * Provides a WinForms filter row for whole-number conditions. It offers a comparison choice in the
 * inherited cbCompare combo, a low bound box and a top bound box, each with an inclusion checkbox.
 * The constructor fills the combo with comparison keys paired with Chinese labels. The selection
 * handler enables only the inputs the chosen mode uses. Value packs the controls into a
 * WhereAtomInt and unpacks one back, so the selection handler also runs when a stored condition is
 * loaded.
 */
using System;
using System.ComponentModel;

using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.ObneVan.Extend;

namespace TorsaRen.Framework.CommWhere
{
    public class WhereNumber : WhereControlBase, IWhereControl
    {
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// textBox1 and cbLow carry the low bound and its inclusion flag; textBox2 and cbTop carry
        /// the top bound and its flag.
        /// </summary>
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox cbTop;
        private System.Windows.Forms.CheckBox cbLow;
        private System.Windows.Forms.TextBox textBox2;

        /// <summary>
        /// 构造函数
        /// </summary>
        public WhereNumber()
        {
            this.InitializeComponent();
            // The Invalid entry with empty text lets the user clear the condition; selecting it
            // disables every input.
            this.cbCompare.Items.Add(new SGKeyValuePair<eValueCompare, string>(eValueCompare.Invalid, ""));
            this.cbCompare.Items.Add(new SGKeyValuePair<eValueCompare, string>(eValueCompare.Equal, "等于"));
            this.cbCompare.Items.Add(new SGKeyValuePair<eValueCompare, string>(eValueCompare.Contains, "介于"));
            this.cbCompare.Items.Add(new SGKeyValuePair<eValueCompare, string>(eValueCompare.UnEqual, "不等于"));
            this.cbCompare.Items.Add(new SGKeyValuePair<eValueCompare, string>(eValueCompare.StartsWith, "大于/大于等于"));
            this.cbCompare.Items.Add(new SGKeyValuePair<eValueCompare, string>(eValueCompare.EndsWith, "小于/小于等于"));
            // Adding items leaves nothing selected, so the handler is called directly; with
            // SelectedItem null it resolves to Invalid and disables both boxes and checkboxes.
            this.cbCompare_SelectedIndexChanged(null, null);
        }
        /// <summary>
        /// 值
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WhereAtom Value
        {
            get
            {
                // A box that holds no whole number reads as 0.
                WhereAtomInt atom = new WhereAtomInt();
                atom.Compare = cbCompare.SelectedItem == null ? eValueCompare.Invalid : ((SGKeyValuePair<eValueCompare, string>)cbCompare.SelectedItem).Key;
                // Both bounds are read even when their boxes are disabled, e.g. "12" gives 12 and
                // "abc" or an empty box gives 0.
                atom.CompareValueLow = textBox1.Text.TryToInt64(0);
                atom.CompareValueTop = textBox2.Text.TryToInt64(0);
                atom.IncludeLow = cbLow.Checked;
                atom.IncludeTop = cbTop.Checked;
                atom.Bind = BindProperty;
                return atom;
            }
            set
            {
                // A null atom or one of another type only clears the selection, which disables the
                // inputs through the handler but leaves their old text and check states in place.
                WhereAtomInt atom = value as WhereAtomInt;
                if (atom == null)
                {
                    cbCompare.SelectedIndex = -1;
                    return;
                }
                // Items are matched by key; if none matches, the previous selection stays.
                foreach (SGKeyValuePair<eValueCompare, string> item in cbCompare.Items)
                {
                    if (item.Key == atom.Compare)
                    {
                        // Setting SelectedItem raises SelectedIndexChanged through the handler
                        // wired in InitializeComponent, so the enabled state follows the loaded
                        // mode.
                        cbCompare.SelectedItem = item;
                        break;
                    }
                }
                textBox1.Text = atom.CompareValueLow.ToString();
                textBox2.Text = atom.CompareValueTop.ToString();
                cbLow.Checked = atom.IncludeLow;
                cbTop.Checked = atom.IncludeTop;
                BindProperty = atom.Bind;
            }
        }

        private void cbCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The low box serves every mode but Invalid; the top box only the range (介于).
            eValueCompare compare = cbCompare.SelectedItem == null ? eValueCompare.Invalid : ((SGKeyValuePair<eValueCompare, string>)cbCompare.SelectedItem).Key;
            textBox1.Enabled = cbLow.Enabled = compare != eValueCompare.Invalid;
            textBox2.Enabled = cbTop.Enabled = compare == eValueCompare.Contains;
        }

        /// <summary>
        /// 清理所有正在使用的资源
        /// </summary>
        /// <param name="disposing">是否释放托管资源</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cbCompare comes from the base control, so it is only positioned and hooked here, not
        /// created or added.
        /// </summary>
        private void InitializeComponent()
        {
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cbTop = new System.Windows.Forms.CheckBox();
            this.cbLow = new System.Windows.Forms.CheckBox();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.SuspendLayout();

            this.cbCompare.Location = new System.Drawing.Point(88, 2);
            this.cbCompare.Size = new System.Drawing.Size(80, 20);
            this.cbCompare.SelectedIndexChanged += new System.EventHandler(this.cbCompare_SelectedIndexChanged);

            this.textBox1.Location = new System.Drawing.Point(174, 2);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(100, 21);
            this.textBox1.TabIndex = 4;

            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(300, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(17, 12);
            this.label2.TabIndex = 13;
            this.label2.Text = "--";

            this.cbTop.AutoSize = true;
            this.cbTop.Location = new System.Drawing.Point(429, 5);
            this.cbTop.Name = "cbTop";
            this.cbTop.Size = new System.Drawing.Size(15, 14);
            this.cbTop.TabIndex = 12;
            this.cbTop.UseVisualStyleBackColor = true;

            this.cbLow.AutoSize = true;
            this.cbLow.Location = new System.Drawing.Point(279, 5);
            this.cbLow.Name = "cbLow";
            this.cbLow.Size = new System.Drawing.Size(15, 14);
            this.cbLow.TabIndex = 11;
            this.cbLow.UseVisualStyleBackColor = true;

            this.textBox2.Location = new System.Drawing.Point(323, 2);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(100, 21);
            this.textBox2.TabIndex = 14;

            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBox2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cbTop);
            this.Controls.Add(this.cbLow);
            this.Controls.Add(this.textBox1);
            this.Name = "WhereInt";
            this.Size = new System.Drawing.Size(457, 25);
            this.Text = "设计中";
            this.Controls.SetChildIndex(this.textBox1, 0);
            this.Controls.SetChildIndex(this.cbCompare, 0);
            this.Controls.SetChildIndex(this.cbLow, 0);
            this.Controls.SetChildIndex(this.cbTop, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.textBox2, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
