/*
 * Draws a raised-looking button: a face with a vertical color fade sits above and left of a solid
 * shadow strip along its bottom and right edges. While the mouse button is held, the face shifts
 * down and right by half the shadow depth, so the shadow narrows and the face looks pressed. Mouse
 * handlers set MouseActionType, and its setter invalidates, so each state change leads to OnPaint.
 * ReadOnly stops the handlers from changing the state and hides the focus outline. After drawing,
 * OnPaint raises AfterPaint with the same PaintEventArgs.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using TorsaRen.CtlExtend;

namespace TorsaRen.CtlExtend.ExButton
{
    /// <summary>
    /// 带阴影的按钮Button
    /// </summary>
    public class ShadowButton : System.Windows.Forms.Button
    {
        //阴影高度
        private const int cFloatHeight = 4;
        //填充颜色
        private Color fillColor = System.Drawing.SystemColors.Control;
        //阴影颜色
        private Color shadowColor = System.Drawing.Color.DeepSkyBlue;

        //鼠标动作类型
        private MouseActionType mouseActionType;
        //只读
        private bool readOnly;
        //绘画之后的事件
        private PaintEventHandler ao;


        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShadowButton()
        {
            //初始化
            this.InitializeComponent();
            //把不影响背景颜色的控件设置为true
            this.SetStyle(
                System.Windows.Forms.ControlStyles.UserPaint,
                true
            );
            //事件初始化
            this.MouseDown	+= new System.Windows.Forms.MouseEventHandler(this.btn_MouseDown);
            // MouseUp and MouseLeave both reset the state to None, so releasing while still over
            // the button does not return to Hover.
            this.MouseUp    += new System.Windows.Forms.MouseEventHandler(this.btn_MouseUp);
            this.MouseEnter	+= new System.EventHandler(this.btn_MouseEnter);
            this.MouseLeave += new System.EventHandler(this.btn_MouseLeave);
            
        }

        /// <summary>
        /// 鼠标的动作
        /// </summary>
        private MouseActionType MouseActionType
        {
            get
            {
                return mouseActionType;
            }
            set
            {
                mouseActionType = value;
                this.Invalidate();
            }
        }

        private void btn_MouseDown(object sender, EventArgs e)
        {
            // While ReadOnly is true, mouse input leaves the state as it already is, so the face
            // keeps whatever offset it had.
            if (!readOnly)
            {
                this.MouseActionType = MouseActionType.Click;
            }
        }

        private void btn_MouseUp(object sender, EventArgs e)
        {
            if (!readOnly)
            {
                this.MouseActionType = MouseActionType.None;
            }
        }

        private void btn_MouseEnter(object sender, EventArgs e)
        {
            if (!readOnly)
            {
                this.MouseActionType = MouseActionType.Hover;
            }
        }
        private void btn_MouseLeave(object sender, EventArgs e)
        {
            if (!readOnly)
            {
                MouseActionType = MouseActionType.None;
            }
        }

        /// <summary>
        /// 填充的颜色
        /// </summary>
        [Description("填充的颜色")]
        public Color FillColor
        {
            get
            {
                return fillColor;
            }
            set
            {
                fillColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 阴影的颜色
        /// </summary>
        [Description("阴影的颜色")]
        public Color ShadowColor
        {
            get
            {
                return shadowColor;
            }
            set
            {
                shadowColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 只读
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return readOnly;
            }
            set
            {
                // Only stores the flag; no repaint is requested here, so the focus outline changes
                // at the next paint.
                readOnly = value;
            }
        }

        /// <summary>
        /// 画图的方法
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears the repaint area to the parent's background, so the strips left uncovered by
            // the offset face and the shadow show the container color.
            using (Brush brush = new SolidBrush(this.Parent.BackColor)) e.Graphics.FillRectangle(brush, e.ClipRectangle);
            //画下面的图
            Rectangle newRect;
            // Only Click moves the face; Hover and None draw the same. With cFloatHeight 4, a 100
            // by 30 button has its face at (0,0,96,26) at rest and at (2,2,96,26) when pressed.
            if (MouseActionType == MouseActionType.Click)
            {
                newRect = new Rectangle(cFloatHeight / 2, cFloatHeight / 2, this.Width - cFloatHeight, this.Height - cFloatHeight);
            }
            else
            {
                newRect = new Rectangle(0, 0, this.Width - cFloatHeight, this.Height - cFloatHeight);
            }
            // White goes down first because the gradient fades to fully transparent at the bottom,
            // so the lower face blends from FillColor into white.
            e.Graphics.FillRectangle(Brushes.White, newRect);

            LinearGradientFill(e.Graphics, newRect, FillColor, LinearGradientMode.Vertical);
            //画下方的阴影
            Rectangle newRect2 = new Rectangle(cFloatHeight, newRect.Top + newRect.Height, this.Width - cFloatHeight,
                cFloatHeight - newRect.Top);
            // The bottom shadow starts at x = cFloatHeight and has a height of cFloatHeight minus
            // the face top. In the 100 by 30 example it is at y 26 with height 4 at rest, and at y
            // 28 with height 2 when pressed.
            using (Brush brush = new SolidBrush(ShadowColor)) e.Graphics.FillRectangle(brush, newRect2);

            // The right shadow runs from the face's right edge to the control's right edge: x 96
            // with width 4 at rest, x 98 with width 2 when pressed.
            Rectangle newRect3 = new Rectangle(newRect.Left + newRect.Width, cFloatHeight,
                this.Width - newRect.Left - newRect.Width, this.Height - cFloatHeight);
            using (Brush brush = new SolidBrush(ShadowColor)) e.Graphics.FillRectangle(brush, newRect3);
            //画边框
            if (!this.readOnly && this.Focused)
            {
                Pen tmpPen = new Pen(Color.Black, 1.0f);
                tmpPen.DashStyle = DashStyle.Dot;
                e.Graphics.DrawRectangle(tmpPen, new Rectangle(newRect.X + 2, newRect.Y + 2, newRect.Width - 4, newRect.Height - 4));
                tmpPen.Dispose();
            }
            //计算
            System.Drawing.Size szText = e.Graphics.MeasureString(this.Text, this.Font).ToSize();
            // The caption is centered across the full width but vertically only over the height
            // minus the shadow depth; a 40-wide caption on a 100-wide button gets x 30. It does
            // not follow the pressed offset.
            int x = ((this.Width - szText.Width) / 2);
            int y = ((this.Height - cFloatHeight - szText.Height) / 2);
            //写文字
            if (this.Enabled)
            {
                using (Brush brush = new SolidBrush(ForeColor)) e.Graphics.DrawString(this.Text, this.Font, brush, x, y);
            }
            else
            {
                e.Graphics.DrawString(this.Text, this.Font, Brushes.Gray, x, y);
            }
            //调用绘画之后的事件
            if (ao != null)
            {
                // Subscribers get the button as sender and the same Graphics after all built-in
                // drawing, so anything they draw lands on top.
                ao(this, e);
            }  
        }
        #region "绘画之后的事件"
        /// <summary>
        /// 画了之后的事件
        /// </summary>
        public event PaintEventHandler AfterPaint
        {
            // Synchronized locks the instance around add and remove, so concurrent subscribe and
            // unsubscribe calls on the shared delegate do not interleave.
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            add
            {
                ao += value;
            }
            [MethodImplAttribute(MethodImplOptions.Synchronized)]
            remove
            {
                ao -= value;
            }
        }
        #endregion

        /// <summary>
        /// 渐变
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rect"></param>
        /// <param name="clr"></param>
        /// <param name="mode"></param>
        private void LinearGradientFill(Graphics g, Rectangle rect, Color clr, LinearGradientMode mode)
        {
            GraphicsPath graphPath = new GraphicsPath();
            graphPath.AddRectangle(rect);
            // The same color runs from alpha 255 at the rectangle's start to alpha 0 at its end;
            // in Vertical mode the top is opaque and the bottom transparent.
            LinearGradientBrush br = new LinearGradientBrush(rect, System.Drawing.Color.FromArgb(255, clr), System.Drawing.Color.FromArgb(0, clr), mode);
            g.FillPath(br, graphPath);
            br.Dispose();
            graphPath.Dispose();
        }

        /// <summary>
        /// 释放所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
