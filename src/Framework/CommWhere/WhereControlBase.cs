using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.Framework.CommWhere
{
    /// <summary>
    /// The shared part of the where controls: the caption (Text) drawn in a section of
    /// TextSectionLength pixels on the left, then the compare-mode list cbCompare. Each control
    /// adds its value boxes to the right and lays them out in _Resize.
    /// </summary>
    public class WhereControlBase : UserControl
    {
        protected ComboBox cbCompare;
        private WhereContentAlignment textAlign = WhereContentAlignment.MiddleLeft;
        private int textSectionLength = 83;

        public WhereControlBase()
        {
            cbCompare = new ComboBox();
            cbCompare.DropDownStyle = ComboBoxStyle.DropDownList;
            cbCompare.Name = "cbCompare";
            Controls.Add(cbCompare);
        }

        /// <summary>
        /// 条件绑定的属性名
        /// </summary>
        public string BindProperty { get; set; }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate(); }
        }

        public WhereContentAlignment TextAlign
        {
            get { return textAlign; }
            set { textAlign = value; Invalidate(); }
        }

        /// <summary>
        /// Width of the caption section; cbCompare starts 5 pixels after it.
        /// </summary>
        public int TextSectionLength
        {
            get { return textSectionLength; }
            set { textSectionLength = value; _Resize(); Invalidate(); }
        }

        protected virtual void _Resize()
        {
            cbCompare.Left = TextSectionLength + 5;
            cbCompare.Top = (Height - cbCompare.Height) / 2;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            _Resize();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.SingleLine |
                (TextAlign == WhereContentAlignment.MiddleRight ? TextFormatFlags.Right : TextFormatFlags.Left);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(0, 0, TextSectionLength, Height), ForeColor, flags);
        }

        /// <summary>
        /// Clears the condition, as setting Value to null does.
        /// </summary>
        public void Clear()
        {
            IWhereControl control = this as IWhereControl;
            if (control != null)
            {
                control.Value = null;
            }
        }
    }
}
