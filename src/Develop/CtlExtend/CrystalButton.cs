/*
 * A Button that paints itself as a rounded, gradient-filled body with an offset shadow, a
 * translucent highlight band at the top and outlined text. The four mouse overrides set
 * mouseAction and invalidate; OnPaint reads it to choose colors and offsets. Hover greys the body.
 * A press also greys it, moves it down and right by 2 pixels and pulls the shadow closer. Each
 * paint sets the control's Region to the union of body and shadow, so the control exists only
 * inside that shape. GetGraphicsPath supplies every rounded outline.
 */
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using TorsaRen.CtlExtend;
using ExButton = TorsaRen.CtlExtend.ExButton;

namespace TorsaRen.Develop.CtlExtend
{
    public class CrystalButton : System.Windows.Forms.Button
    {
        /// <summary>
        /// Set by the mouse overrides and read only by OnPaint.
        /// </summary>
        private ExButton.MouseActionType mouseAction;
        private System.ComponentModel.IContainer components;

        public CrystalButton()
        {
            InitializeComponent();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            //清楚背景，让背景无法显示
            g.Clear(SystemColors.ButtonFace);
            Color _backColor = this.BackColor;

            // _lightOffset moves the shadow relative to the body (8 normally, 4 pressed);
            // _darkOffset moves the body itself (0 normally, 2 pressed).
            int _lightOffset = 8;
            int _darkOffset = 0;

            if (mouseAction == ExButton.MouseActionType.Click)
            {
                _lightOffset = 4;
                _backColor = Color.LightGray;
                _darkOffset = 2;
            }
            else if (mouseAction == ExButton.MouseActionType.Hover)
            {
                _backColor = Color.LightGray;
            }
            //设置输出模式和获取图形路径
            g.SmoothingMode = SmoothingMode.AntiAlias;
            // The 8-pixel reserve makes room for the shadow. For a 100×40 client the body is
            // (0,0,92,32) normally and (2,2,90,30) when pressed.
            Rectangle fill_rc = new Rectangle(_darkOffset, _darkOffset, ClientSize.Width - 8 - _darkOffset, ClientSize.Height - 8 - _darkOffset);
            // r is the size of each corner arc's bounding square, so the corners have radius 10.
            GraphicsPath fill_path = GetGraphicsPath(fill_rc, 20);
            //提供fill_path的画刷
            LinearGradientBrush fill_brush = new LinearGradientBrush(new Point(0, 0), new Point(0, fill_rc.Height + 6), _backColor, Color.White);
            //设置输出阴影区域的提供器
            Rectangle shadow_rc = fill_rc;
            // Normally the shadow is (8,8,92,32) and ends exactly at the 100×40 client edge; when
            // pressed it is (6,6,90,30).
            shadow_rc.Offset(_lightOffset, _lightOffset);
            GraphicsPath shadow_path = GetGraphicsPath(shadow_rc, 20);
            // The shadow fades from black at its centre to ButtonFace at its edge, so it blends
            // into the cleared background.
            PathGradientBrush shadow_brush = new PathGradientBrush(shadow_path);
            shadow_brush.CenterColor = Color.Black;
            shadow_brush.SurroundColors = new Color[] { SystemColors.ButtonFace };
            //设置输出上部区域的提供器
            Rectangle top_rc = fill_rc;
            // For a body of (0,0,92,32) this gives a highlight band of (5,5,82,15).
            top_rc.Inflate(-5, -5);//让上部区域比fill_rc稍小
            top_rc.Height = 15;//上部区域的高度是15
            GraphicsPath top_path = GetGraphicsPath(top_rc, 20);
            // The band goes from opaque white at its top to fully transparent at its bottom.
            LinearGradientBrush top_brush = new LinearGradientBrush(top_rc, Color.FromArgb(255, Color.White), Color.FromArgb(0, Color.White), LinearGradientMode.Vertical);

            //输出阴影区域
            g.FillPath(shadow_brush, shadow_path);
            //输出按钮图形
            g.FillPath(fill_brush, fill_path);
            //输出上部区域
            g.FillPath(top_brush, top_path);
            Rectangle bmpRect = new Rectangle(fill_rc.Location, fill_rc.Size);
            Bitmap bmp = new Bitmap(bmpRect.Width, bmpRect.Height);
            Graphics gc = Graphics.FromImage(bmp);
            gc.SmoothingMode = SmoothingMode.AntiAlias;
            gc.FillPath(fill_brush, fill_path);
            gc.FillPath(top_brush, top_path);

            // The union keeps the shadow visible even though it extends beyond the body.
            Region reg = new Region(fill_path);
            reg.Union(shadow_path);
            this.Region = reg;

            GraphicsPath textPath = new GraphicsPath();
            RectangleF rc_path = fill_path.GetBounds();
            // The bounds already include _darkOffset, so the text stays centred on the body.
            Rectangle rc = new Rectangle((int)rc_path.X, (int)rc_path.Y, (int)rc_path.Width, (int)rc_path.Height);
            StringFormat sf = new StringFormat();
            sf.Alignment = StringAlignment.Center;
            sf.LineAlignment = StringAlignment.Center;

            //参考asp.net按钮的样式 输出文字
            textPath.AddString(this.Text, this.Font.FontFamily, (int)this.Font.Style, this.Font.Size, rc, sf);
            // AddString turns the text into glyph outlines, and a 1-pixel ForeColor pen strokes
            // them, so letters are drawn as outlines rather than filled.
            Pen p_text = new Pen(this.ForeColor, 1.0f);
            g.DrawPath(p_text, textPath);
            gc.DrawPath(p_text, textPath);
            // Every brush, path and pen created for this paint is released here; reg is not,
            // because it now belongs to the control as its Region.
            p_text.Dispose();
            sf.Dispose();
            textPath.Dispose();
            gc.Dispose();
            bmp.Dispose();
            top_brush.Dispose();
            top_path.Dispose();
            shadow_brush.Dispose();
            shadow_path.Dispose();
            fill_brush.Dispose();
            fill_path.Dispose();
        }


        // The mouse decides the look OnPaint draws: hover while over the button, pressed while down.
        protected override void OnMouseEnter(System.EventArgs e)
        {
            mouseAction = ExButton.MouseActionType.Hover;
            base.OnMouseEnter(e);
            // Invalidate runs after the base handler so the next OnPaint shows the new look.
            Invalidate();
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            mouseAction = ExButton.MouseActionType.None;
            base.OnMouseLeave(e);
            Invalidate();
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            mouseAction = ExButton.MouseActionType.Click;
            base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // On release the pointer is still over the button, so the look returns to hover rather
            // than none.
            mouseAction = ExButton.MouseActionType.Hover;
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        /// Adds four quarter arcs clockwise from the top-left, and the figure's closing joins them
        /// with straight edges. For (0,0,92,32) and r 20 the arc squares sit at (0,0), (72,0),
        /// (72,12) and (0,12).
        /// </summary>
        private GraphicsPath GetGraphicsPath(Rectangle rc, int r)
        {
            int x = rc.X;
            int y = rc.Y;
            int width = rc.Width;
            int height = rc.Height;

            //注意：这里实现的是一个圆角矩形
            GraphicsPath path = new GraphicsPath();
            path.AddArc(x, y, r, r, 180.0f, 90.0f);
            path.AddArc(x + width - r, y, r, r, 270.0f, 90.0f);
            path.AddArc(x + width - r, y + height - r, r, r, 0.0f, 90.0f);
            path.AddArc(x, y + height - r, r, r, 90.0f, 90.0f);
            path.CloseFigure();

            return path;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Only the components container is created; the look comes entirely from OnPaint.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
