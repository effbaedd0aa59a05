/*
 * Paints a flat button with chamfered corners whose frame and face colors follow its state.
 * OnPaint chooses one look in a fixed order (disabled, pressed, hovered, focused, normal). Each
 * look draws the frame through drawborder with a state code, fills the face through paintback, and
 * then writetext centers the caption. The mouse handlers set two flags; release, enter and leave
 * repaint at once through a fresh Graphics, while press only records its flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using TorsaRen.CtlExtend;

namespace TorsaRen.Develop.CtlExtend
{
    /// <summary>
    /// Winxp风格Button
    /// </summary>
    public class WinxpButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Set on MouseDown for any mouse button and cleared on MouseUp; OnPaint tests it before
        /// the hover flag, so a press shows even while hovering.
        /// </summary>
        bool my_mousedown;//鼠标左键是否按下
        bool my_mousehover;//鼠标是否悬停

        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// 构造函数
        /// </summary>
        public WinxpButton()
        {
            //初始化
            this.InitializeComponent();
            //把不影响背景颜色的控件设置为true
            this.SetStyle(
                System.Windows.Forms.ControlStyles.UserPaint,
                true
            );
            //事件初始化
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(my_onmousedown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(my_onmouseup);
            this.MouseEnter += new System.EventHandler(my_onmouseenter);
            this.MouseLeave += new System.EventHandler(my_onmouseleave);
            // Default size is 75 by 23; the worked figures below use it.
            this.Height = 23;
            this.Width = 75;
        }

        /// <summary>
        /// Caption color used by writetext for enabled buttons; ForeColor is not used for the
        /// caption.
        /// </summary>
        Color m_textcolor = Color.Black;

        /// <summary>
        /// 字体的颜色
        /// </summary>
        [Description("字体颜色。")]
        public Color textcolor
        {
            get
            {
                return m_textcolor;
            }
            set
            {
                m_textcolor = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            // Clears the repaint area to the parent's background, so the cut corners outside the
            // outline show the container color.
            using (Brush brush = new SolidBrush(this.Parent.BackColor)) e.Graphics.FillRectangle(brush, e.ClipRectangle);
            // Branch order is the priority: a disabled button never shows pressed or hovered, and
            // a pressed one shows pressed even while hovered or focused.
            if (!Enabled)
            {
                drawdisablebutton(e.Graphics);//按钮无效
            }
            else if (my_mousedown)//鼠标按下
            {
                drawmousedownbutton(e.Graphics);
            }
            else if (my_mousehover)//鼠标悬停
            {
                drawmousehoverbutton(e.Graphics);
            }
            else if (Focused)//按钮包含焦点
            {
                drawcontainfocusbutton(e.Graphics);
            }
            else
            {
                drawnormalbutton(e.Graphics);
            }
            writetext(e.Graphics);
        }

        private void my_onmousedown(object sender, MouseEventArgs e)
        {
            // Only records the press; unlike the other three handlers, it paints nothing itself.
            my_mousedown = true;
        }

        private void my_onmouseup(object sender, MouseEventArgs e)
        {
            // Clearing the flag before painting makes the immediate repaint show the hover or
            // focus look instead of the pressed one.
            my_mousedown = false;
            // Paints at once through a new Graphics rather than Invalidate, then releases it.
            PaintEventArgs pev2 = new PaintEventArgs(
                this.CreateGraphics(),
                this.ClientRectangle
            );
            OnPaint(pev2);
            pev2.Graphics.Dispose();
        }

        private void my_onmouseenter(object sender, EventArgs e)
        {
            // Set before painting, because OnPaint reads the flags to choose the look.
            my_mousehover = true;
            PaintEventArgs pev2 = new PaintEventArgs(
                this.CreateGraphics(),
                this.ClientRectangle
            );
            OnPaint(pev2);
            pev2.Graphics.Dispose();
        }

        private void my_onmouseleave(object sender, EventArgs e)
        {
            my_mousehover = false;
            PaintEventArgs pev2 = new PaintEventArgs(
                this.CreateGraphics(),
                this.ClientRectangle
            );
            OnPaint(pev2);
            pev2.Graphics.Dispose();
        }
        //画边框
        private void drawborder(Graphics g, int state)
        {
            // As called from the draw methods, 1 is normal (ControlLightLight), 2 hovered
            // (yellow), 3 pressed (ControlDark), 4 disabled (ControlLight) and 5 focused (sky
            // blue). Any other value draws only the outer outline.
            if (state == 1)//鼠标悬停
            {
                Pen my_texttpen = new Pen(System.Drawing.SystemColors.ControlLightLight, 2);
                // The 2-pixel inner ring: left and top lines run along coordinate 1, right and
                // bottom along the last column and row.
                g.DrawLine(my_texttpen, 1, 1, 1, Height - 2);
                g.DrawLine(my_texttpen, 1, 1, Width - 2, 1);
                g.DrawLine(my_texttpen, Width - 1, 2, Width - 1, Height - 2);
                g.DrawLine(my_texttpen, 2, Height - 1, Width - 2, Height - 1);
                my_texttpen.Dispose();
            }
            else if (state == 2)//包含焦点
            {
                Pen my_texttpen = new Pen(Color.Yellow, 2);
                g.DrawLine(my_texttpen, 1, 1, 1, Height - 2);
                g.DrawLine(my_texttpen, 1, 1, Width - 2, 1);
                g.DrawLine(my_texttpen, Width - 1, 2, Width - 1, Height - 2);
                g.DrawLine(my_texttpen, 2, Height - 1, Width - 2, Height - 1);
                my_texttpen.Dispose();
            }
            else if (state == 3)//有左键按下
            {
                Pen my_texttpen = new Pen(System.Drawing.SystemColors.ControlDark, 2);
                g.DrawLine(my_texttpen, 1, 1, 1, Height - 2);
                g.DrawLine(my_texttpen, 1, 1, Width - 2, 1);
                g.DrawLine(my_texttpen, Width - 1, 2, Width - 1, Height - 2);
                g.DrawLine(my_texttpen, 2, Height - 1, Width - 2, Height - 1);
                my_texttpen.Dispose();
            }
            else if (state == 4)//禁用
            {
                Pen my_texttpen = new Pen(System.Drawing.SystemColors.ControlLight, 2);
                g.DrawLine(my_texttpen, 1, 1, 1, Height - 2);
                g.DrawLine(my_texttpen, 1, 1, Width - 2, 1);
                g.DrawLine(my_texttpen, Width - 1, 2, Width - 1, Height - 2);
                g.DrawLine(my_texttpen, 2, Height - 1, Width - 2, Height - 1);
                my_texttpen.Dispose();
            }
            else if (state == 5)//焦点
            {
                Pen my_texttpen = new Pen(Color.SkyBlue, 2);
                g.DrawLine(my_texttpen, 1, 1, 1, Height - 2);
                g.DrawLine(my_texttpen, 1, 1, Width - 2, 1);
                g.DrawLine(my_texttpen, Width - 1, 2, Width - 1, Height - 2);
                g.DrawLine(my_texttpen, 2, Height - 1, Width - 2, Height - 1);
                my_texttpen.Dispose();
            }
            // The outer outline is drawn after the ring, so it stays on top. It has four edges
            // that stop 2 pixels short of each corner, plus four short diagonals that cut the
            // corners. On a 75 by 23 button the top edge spans x 2 to 72 on row 0, and the
            // top-left diagonal joins (0,2) to (2,0).
            if (state == 4)
            {
                // Disabled buttons draw this outline in a fixed RGB color instead of black.
                Pen my_texttpen3 = new Pen(Color.FromArgb(161, 161, 146), 1);
                g.DrawLine(my_texttpen3, 0, 2, 0, Height - 3);
                g.DrawLine(my_texttpen3, 2, 0, Width - 3, 0);
                g.DrawLine(my_texttpen3, Width - 1, 2, Width - 1, Height - 3);
                g.DrawLine(my_texttpen3, 2, Height - 1, Width - 3, Height - 1);
                g.DrawLine(my_texttpen3, 0, 2, 2, 0);
                g.DrawLine(my_texttpen3, 0, Height - 3, 2, Height - 1);
                g.DrawLine(my_texttpen3, Width - 3, 0, Width - 1, 2);
                g.DrawLine(my_texttpen3, Width - 3, Height - 1, Width - 1, Height - 3);
                my_texttpen3.Dispose();
            }
            else
            {
                g.DrawLine(Pens.Black, 0, 2, 0, Height - 3);
                g.DrawLine(Pens.Black, 2, 0, Width - 3, 0);
                g.DrawLine(Pens.Black, Width - 1, 2, Width - 1, Height - 3);
                g.DrawLine(Pens.Black, 2, Height - 1, Width - 3, Height - 1);
                g.DrawLine(Pens.Black, 0, 2, 2, 0);
                g.DrawLine(Pens.Black, 0, Height - 3, 2, Height - 1);
                g.DrawLine(Pens.Black, Width - 3, 0, Width - 1, 2);
                g.DrawLine(Pens.Black, Width - 3, Height - 1, Width - 1, Height - 3);
            }
        }

        private void drawnormalbutton(Graphics g)
        {
            drawborder(g, 1);
            paintback(g, System.Drawing.SystemColors.ControlLightLight);
        }

        private void drawmousehoverbutton(Graphics g)
        {
            // The hovered look differs from normal only in frame color; both use the
            // ControlLightLight face.
            drawborder(g, 2);
            paintback(g, System.Drawing.SystemColors.ControlLightLight);
        }

        private void drawmousedownbutton(Graphics g)
        {
            drawborder(g, 3);
            // Pressed and disabled share the darker ControlLight face and differ only in frame.
            paintback(g, System.Drawing.SystemColors.ControlLight);
        }

        private void drawdisablebutton(Graphics g)
        {
            drawborder(g, 4);
            paintback(g, System.Drawing.SystemColors.ControlLight);
        }

        private void drawcontainfocusbutton(Graphics g)
        {
            drawborder(g, 5);
            paintback(g, System.Drawing.SystemColors.ControlLightLight);
        }

        private void paintback(Graphics g, Color c)
        {
            // The face is inset 3 pixels on every side, so filling after drawborder leaves the
            // frame visible; a 75 by 23 button gets a 69 by 17 fill at (3,3).
            using (Brush brush = new SolidBrush(c)) g.FillRectangle(brush, 3, 3, Width - 6, Height - 6);
        }

        private void writetext(Graphics g)
        {
            Size GetSizeTmp = g.MeasureString(Text, Font).ToSize();
            // Centered in the whole client area using integer division: a 40 by 13 caption on a 75
            // by 23 button lands at (17,5).
            int x = (Width - GetSizeTmp.Width) / 2;
            int y = (Height - GetSizeTmp.Height) / 2;
            if (this.Enabled)
            {
                // Both passes use the same point, so the textcolor pass is drawn over the black
                // one.
                g.DrawString(Text, Font, Brushes.Black, x, y); //文字阴影
                SolidBrush drawb = new SolidBrush(m_textcolor);
                g.DrawString(Text, Font, drawb, x, y); //文字
                drawb.Dispose();
            }
            else
            {
                // A disabled caption ignores textcolor and is drawn once in gray.
                g.DrawString(Text, Font, Brushes.Gray, x, y); //文字阴影
            }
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
            this.components = new System.ComponentModel.Container();
        }
        #endregion
    }
}
