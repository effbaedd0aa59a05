/*
 * A TextBox that holds an object in Value and shows a key string for it, taken from the
 * EvtGetKeyStr handler or from ToString. The user picks an object through EvtSelect by pressing
 * HandyKey or double-clicking. The user can also type text that EvtBlurrySelect resolves to an
 * object when focus leaves. Each pick goes through the Value setter, which raises EvtValueChange
 * and redraws Text, so a null Value shows an empty string and a non-null one never does. Enter
 * moves to the next control and Escape discards typed text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Ctl;
using TorsaRen.Extend;


namespace TorsaRen.CtlExtend.DataEdit
{
    [DefaultEvent("EvtSelect")]
    public partial class HandyTextBox : TextBox
    {
        /// <summary>
        /// 快捷键
        /// </summary>
        public static Keys HandyKey = Keys.F4;
        public HandyTextBox()
        {
            this.BackColor = Color.SkyBlue;
            InitializeComponent();
        }

        // 事件
        /// <summary>
        /// 数值修改完毕产生的事件
        /// </summary>
        public event EventHandler<ValueEventArgs> EvtValueChange;
        /// <summary>
        /// 需要有个对象软件产生的事件
        /// 主程序有两个事件
        /// EvtValueChange：因为修改了Value而变化的事件
        /// EvtSelect:属性提供者，提供一个对象
        /// 主控件实现查询
        /// EvtBlurrySelect提供一个字段值。
        /// EvtGetKeyStr
        /// </summary>
        public event EventHandler<ValueEventArgs> EvtSelect;
        /// <summary>
        /// 需要有个对象软件产生的事件
        /// 主控件产生事件，提供一个字段值
        /// </summary>
        public event EventHandler<KeyStrEventArgs> EvtBlurrySelect;
        /// <summary>
        /// 需要有个对象软件产生的事件
        /// 根据一个对象得到Key
        /// </summary>
        public event EventHandler<KeyStrEventArgs> EvtGetKeyStr;
        // 重写系统一些函数

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private object value = null;
        /// <summary>
        /// The setter stores the value, raises EvtValueChange while Text still shows the old key,
        /// redisplays, then checks the null/empty pairing. A mismatch throws after the new value is
        /// already stored and announced, and the event fires even when the same object is assigned
        /// again.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object Value
        {
            get { return value; }
            set 
            {
                this.value = value;
                if(EvtValueChange != null)EvtValueChange(this, new ValueEventArgs(value));
                this.Text = GetText();
                if (value == null && !string.IsNullOrEmpty(this.Text))throw (new Exception("空对象必须显示空串"));
                if (value != null && string.IsNullOrEmpty(this.Text)) throw new Exception("非空对象不可显示空串");
            }
        }
        /// <summary>
        /// With no EvtGetKeyStr handler the key is value.ToString(), or "" for null. Otherwise the
        /// handler reads e.Value and fills e.KeyStr, which ExString.SafeTrim trims.
        /// </summary>
        private string GetText()
        {
            if (EvtGetKeyStr == null)
            {
                if (value != null) return value.ToString();
                return "";
            }
            KeyStrEventArgs e = new KeyStrEventArgs(value);
            EvtGetKeyStr(this, e);
            return ExString.SafeTrim(e.KeyStr);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            // Enter moves focus with ExCtls.ToNextTab among the parent's controls, which
            // dereferences Parent, so the box must sit inside a container.
            if (e.KeyCode == Keys.Return) { ExCtls.ToNextTab(this, this.Parent.Controls); return; }
            // Escape throws away typed text by redisplaying the key of the current Value.
            if (e.KeyCode == Keys.Escape) { this.Text = this.GetText(); return; }
            // HandyKey is static, so changing it affects every HandyTextBox; it is F4 by default.
            if (e.KeyCode != HandyKey) return;
            if (this.EvtSelect != null)
            {
                ValueEventArgs args = new ValueEventArgs(this.Value);
                this.EvtSelect(this, args);
                // The handler reports its pick in args.Value; a null keeps the current Value, so a
                // handler cannot clear the box this way.
                if (args.Value != null) this.Value = args.Value;
            }
        }
        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            // Same pick flow as the HandyKey path in OnKeyDown.
            if (this.EvtSelect != null)
            {
                ValueEventArgs args = new ValueEventArgs(this.Value);
                this.EvtSelect(this, args);
                if (args.Value != null) this.Value = args.Value;
            }
        }
        protected override void OnLeave(EventArgs e)
        {
            base.OnLeave(e);
            // Trimming first means text made only of spaces counts as empty.
            this.Text = this.Text.Trim();
            // Erasing the text of a filled box clears Value.
            if (this.Value != null && string.IsNullOrEmpty(this.Text))
            {
                Value = null;
                return;
            }
            // Lookup runs only when a handler exists and the typed text differs from the key of
            // the current Value, so untouched text triggers no lookup.
            if (!string.IsNullOrEmpty(this.Text) && this.Text != GetText() && EvtBlurrySelect != null)
            {
                Control freedCtl = ExCtls.GetTopBrotherCtlAtPoint(this);
                // If the sibling control from ExCtls.GetTopBrotherCtlAtPoint is a Cancel button,
                // the lookup and its message are skipped so the dialog can close.
                if (freedCtl is Button && (freedCtl as Button).DialogResult == DialogResult.Cancel) { return; }
                // Here KeyStrEventArgs runs the other way: the handler reads KeyStr and sets
                // Value.
                KeyStrEventArgs e1 = new KeyStrEventArgs(null);
                e1.KeyStr = this.Text;
                EvtBlurrySelect(this, e1);
                if (e1.Value != null)
                {
                    Value = e1.Value; return;
                }
                // No match: the message is shown and focus returns with the text selected, and
                // Value is left unchanged.
                ExUI.showInfo("不存在符合条件的数据");
                this.SelectAll();
                this.Focus();
            }
        }        
    }

    /// <summary>
    /// 数值修改完毕产生的事件
    /// </summary>
    public class ValueEventArgs : EventArgs
    {
        /// <summary>
        /// For EvtSelect, Value starts as the box's current object and the handler may replace it.
        /// </summary>
        public ValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
    /// <summary>
    /// 需要有个对象软件产生的事件
    /// 主控件产生事件，提供一个字段值
    /// </summary>
    public class KeyStrEventArgs : EventArgs
    {
        /// <summary>
        /// EvtGetKeyStr handlers read Value and write KeyStr; EvtBlurrySelect handlers read KeyStr
        /// and write Value.
        /// </summary>
        public KeyStrEventArgs(object value)
        {
            Value = value;
        }
        public object Value { get; set; }
        public string KeyStr { get; set; }
    }
}
