/*
 * A PictureBox that works as a clickable button and draws a caption over its image. The caption is
 * centred horizontally and sits 3 pixels above the bottom edge. Setting Text repaints the control,
 * and the caption is drawn in TextColor while enabled and in gray while disabled.
 */
using System.Windows.Forms;
using System.Drawing;

namespace TorsaRen.CtlExtend.ExButton
{
	[System.ComponentModel.DefaultEvent("Click")]
	public class PictureButton : PictureBox
	{
		public PictureButton()
		{
			BackColor = Color.Transparent;
			Cursor = Cursors.Hand;
			BackgroundImageLayout = ImageLayout.Center;
			TextColor = Color.Black;

			InitializeComponent();
		}

		[System.ComponentModel.Description("显示文本的颜色")]
		[System.ComponentModel.Browsable(true)]
		public Color TextColor
		{
			get;
			set;
		}

		private string text;
		[System.ComponentModel.Description("显示的文本")]
		[System.ComponentModel.Browsable(true)]
		public override string Text
		{
			get
			{
				return text;
			}
			set
			{
				text = value;
				this.Invalidate();
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			// The caption size is measured on each paint. For example, a 100-pixel-wide,
			// 60-pixel-high control with an 40×12 caption gives x = 30 and y = 45.
			Size size = e.Graphics.MeasureString(Text, Font).ToSize();
			int x = (Width - size.Width) / 2;
			int y = Height - size.Height - 3;
			// If the caption is wider or taller than the control, the offset is clamped to 0, so
			// the text starts at the left or top edge instead of off the control.
			if (x < 0)
			{
				x = 0;
			}
			if (y < 0)
			{
				y = 0;
			}
			if (Enabled)
			{
				using (Brush brush = new SolidBrush(TextColor)) e.Graphics.DrawString(Text, Font, brush, x, y);
			}
			else
			{
				e.Graphics.DrawString(Text, Font, System.Drawing.Brushes.Gray, x, y);
			}
		}

		#region 设计生成数据

		private System.ComponentModel.IContainer components = null;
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

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
