/*
 * A string query-condition control: a compare-mode combo (cbCompare, from the base class), a text
 * box, and a "..." button. Reading WhereAtom builds a fresh WhereAtomString from the combo
 * selection, the text and BindProperty; setting it writes those back. Value does the same through
 * the WhereAtom base type. The text box is enabled only when a real compare mode is selected, the
 * button is visible only while EvtSelectClick has subscribers, and Enter in the text box raises
 * EnterKeyDown.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace TorsaRen.Framework.CommWhere
{
    /// <summary>
    /// The designer wires EvtSelectClick when the control is double-clicked.
    /// </summary>
    [DefaultEvent("EvtSelectClick")]
    public class WhereString : WhereControlBase, IWhereControl, IEnterKeyDown
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TextBox tbValue;
        private System.Windows.Forms.Button btnSelect;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cbCompare comes from WhereControlBase; only its position, tab index and change handler
        /// are set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.tbValue = new System.Windows.Forms.TextBox();
            this.btnSelect = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // cbCompare
            // 
            this.cbCompare.Location = new System.Drawing.Point(88, 2);
            this.cbCompare.Size = new System.Drawing.Size(80, 20);
            this.cbCompare.TabIndex = 0;
            this.cbCompare.SelectedIndexChanged += new System.EventHandler(this.cbCompare_SelectedIndexChanged);
            // 
            // tbValue
            // 
            this.tbValue.Location = new System.Drawing.Point(174, 3);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new System.Drawing.Size(122, 21);
            this.tbValue.TabIndex = 1;
            this.tbValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbValue_KeyDown);
            // 
            // btnSelect
            // 
            this.btnSelect.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnSelect.Font = new System.Drawing.Font("SimSun", 5.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.btnSelect.Location = new System.Drawing.Point(302, 3);
            this.btnSelect.Name = "btnSelect";
            this.btnSelect.Size = new System.Drawing.Size(28, 21);
            this.btnSelect.TabIndex = 2;
            this.btnSelect.Text = "...";
            this.btnSelect.UseVisualStyleBackColor = true;
            this.btnSelect.Click += new System.EventHandler(this.btnSelect_Click);
            // 
            // WhereString
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.btnSelect);
            this.Name = "WhereString";
            this.Size = new System.Drawing.Size(334, 25);
            this.Text = "设计中";
            this.Load += new System.EventHandler(this.WhereString_Load);
            this.Controls.SetChildIndex(this.btnSelect, 0);
            this.Controls.SetChildIndex(this.tbValue, 0);
            this.Controls.SetChildIndex(this.cbCompare, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public WhereString()
        {
            InitializeComponent();
            // The first item, Invalid with blank text, lets the user turn the condition off.
            cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eStringCompare, string>(eStringCompare.Invalid, ""));
            cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eStringCompare, string>(eStringCompare.Equal, "等于"));
            cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eStringCompare, string>(eStringCompare.Contains, "包含"));
            cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eStringCompare, string>(eStringCompare.UnEqual, "不等于"));
            cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eStringCompare, string>(eStringCompare.StartsWith, "开始为"));
            cbCompare.Items.Add(new ObneVan.Extend.SGKeyValuePair<eStringCompare, string>(eStringCompare.EndsWith, "结束为"));
            // Applies the text box's enabled state for the initial, empty selection.
            cbCompare_SelectedIndexChanged(null, null);
        }

        protected override void _Resize()
        {
            base._Resize();
            // With cbCompare at Left 88 and Width 80, a 334-wide control and a 28-wide button,
            // tbValue gets Left 178 and Width 334 − 178 − 28 − 10 = 118.
            tbValue.Top = (this.Height - tbValue.Height) / 2;
            tbValue.Left = cbCompare.Left + cbCompare.Width + 10;
            tbValue.Width = this.Width - tbValue.Left - btnSelect.Width - 10;
        }
        #region **********输入输出

        /// <summary>
        /// 输入或输出控件的控件属性值及绑定对象
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public WhereAtom Value
        {
            get
            {
                return WhereAtom;
            }
            set
            {
                // Anything that is not a WhereAtomString, including null, is passed on as null,
                // which clears the compare selection.
                if (value is WhereAtomString)
                {
                    WhereAtom = value as WhereAtomString;
                }
                else
                {
                    WhereAtom = null;
                }
            }
        }

        /// <summary>
        /// 输入或输出控件的控件属性值及绑定对象
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
        public WhereAtomString WhereAtom
        {
            get
            {
                // Each read creates a new object, so edits to it do not reach the control until it
                // is assigned back.
                WhereAtomString rtn = new WhereAtomString();
                if (cbCompare.SelectedItem == null)
                {
                    rtn.Compare = eStringCompare.Invalid;
                }
                else
                {
                    rtn.Compare = ((ObneVan.Extend.SGKeyValuePair<eStringCompare, string>)cbCompare.SelectedItem).Key;
                }
                rtn.CompareValue = tbValue.Text;
                rtn.Bind = BindProperty;
                return rtn;
            }
            set
            {
                // null clears only the compare selection; the text and BindProperty keep their
                // values.
                if (value == null)
                {
                    cbCompare.SelectedIndex = -1;
                }
                else
                {
                    // If no item has the given Compare key, the previous selection stays, but the
                    // text and BindProperty are still overwritten.
                    foreach (ObneVan.Extend.SGKeyValuePair<eStringCompare, string> item in cbCompare.Items)
                    {
                        if (item.Key == value.Compare)
                        {
                            cbCompare.SelectedItem = item;
                            break;
                        }
                    }
                    tbValue.Text = value.CompareValue;
                    BindProperty = value.Bind;
                }
            }
        }



        /// <summary>
        ///直接设置条件的值为给出的值。这里默认的比较方式为等于
        /// </summary>
        public void SetValueEquals(string value)
        {
            // Selects the "等于" item; BindProperty is left unchanged.
            foreach (ObneVan.Extend.SGKeyValuePair<eStringCompare, string> item in cbCompare.Items)
            {
                if (item.Key == eStringCompare.Equal)
                {
                    cbCompare.SelectedItem = item;
                    break;
                }
            }
            tbValue.Text = value;
        }

        #endregion


        private void cbCompare_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (DesignMode) return;
            // The blank Invalid item or no selection disables input.
            tbValue.Enabled = cbCompare.SelectedItem != null && ((ObneVan.Extend.SGKeyValuePair<eStringCompare, string>)cbCompare.SelectedItem).Key != eStringCompare.Invalid;
        }
        private void btnSelect_Click(object sender, EventArgs e)
        {
            if (evtSelectClick != null)
            {
                evtSelectClick(this, e);
            }
        }

        /// <summary>
        /// The private backing event sits behind custom accessors, so the button's visibility is
        /// updated on every subscribe and unsubscribe.
        /// </summary>
        event System.EventHandler evtSelectClick;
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
            // A non-null delegate always has at least one entry, so the button is visible exactly
            // while someone is subscribed.
            btnSelect.Visible = evtSelectClick != null && evtSelectClick.GetInvocationList().Length > 0;
        }

        private void WhereString_Load(object sender, EventArgs e)
        {
            // Applies the button visibility again once the control has loaded.
            SetControlEnabled();
        }

        event System.EventHandler evtEnterKeyDown;
        private void tbValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Reading Value builds a new WhereAtomString on each Enter press; the event fires only
            // when its Enabled is true and there is a subscriber.
            if (e.KeyCode == Keys.Return && Value.Enabled && evtEnterKeyDown != null)
            {
                evtEnterKeyDown(this, e);
            }
        }
        public void SetFocus()
        {
            // Focus moves to the text box only when a compare mode is selected.
            if (cbCompare.SelectedItem != null) tbValue.Focus();
        }
        /// <summary>
        /// Unlike EvtSelectClick, subscribing here does not change any control state.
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
    }
}
