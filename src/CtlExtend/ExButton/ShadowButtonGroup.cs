/*
 * A grouping control that draws one read-only group button on the left and a column of item
 * buttons on the right, joined by connector lines. Each string in Items has one ShadowButton at
 * the same index in Buttons. StrItems calls ItemClear, ItemInsert, ItemRemove and ItemSet to keep
 * that match. Each size or spacing setter, resize and item change calls Locate to lay the buttons
 * out again. OnPaint then draws the connectors and the icon. A click on an item raises ItemClick
 * with that button's text.
 */
using System;
using System.Collections.Generic;

using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;


namespace TorsaRen.CtlExtend.ExButton
{
	#region 引发事件所需参数
	/// <summary>
	/// Carries the clicked item's text in Value.
	/// </summary>
	public class ButtonGroupEventArgs : TorsaRen.Extend.EventArgs<string>
	{
		public ButtonGroupEventArgs() : base() { }
	}
	#endregion

	[DefaultEvent("ItemClick")]
	public class ShadowButtonGroup : UserControl, IStrItemsParent
	{
		private System.ComponentModel.IContainer components = null;
		private ShadowButton groupButton;

		#region 可绑定属性

		private Image image;
		/// <summary>
		/// The image is copied on each paint, and its white pixels are made transparent before
		/// drawing.
		/// </summary>
		[Bindable(true),Description("图标，请用Color.White做透明色(我实在太累，不想写了，所以写死)"),Localizable(true)]
		public Image Image
		{
			get { return image; }
			set
			{
				image = value;
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
 			base.OnPaint(e);
			// With no items, neither connectors nor the icon are drawn on the control surface.
			if (Buttons.Count==0)
			{
				return;
			}
			Pen pen = new Pen( Color.Black, 1);
			// The vertical connector runs halfway across the gap between the group button and the
			// items.
			int lineSplitX = groupButton.Left + groupButton.Width + distance_GroupItem/2;
			int groupRight = groupButton.Left + groupButton.Width;
			int groupCenter = groupButton.Top + (groupButton.Height / 2);
			e.Graphics.DrawLine(pen, groupRight, groupCenter, lineSplitX, groupCenter);

			// minY and maxY start at the group button's centre, so the vertical bar always reaches
			// the group's horizontal line even when all items sit above or below it.
			int minY = groupCenter;
			int maxY = groupCenter;
			foreach (ShadowButton item in Buttons)
			{
				int itemCenter = item.Top + (item.Height / 2);
				if (minY > itemCenter)
				{
					minY = itemCenter;
				}
				if (maxY < itemCenter)
				{
					maxY = itemCenter;
				}
				e.Graphics.DrawLine(pen, lineSplitX, itemCenter, item.Left, itemCenter);

			}
			e.Graphics.DrawLine(pen, lineSplitX, minY, lineSplitX, maxY);
			pen.Dispose();

			if (Image != null)
			{
				// A copy is made so that MakeTransparent never alters the Image the caller
				// assigned.
				Bitmap img = new Bitmap(Image);
				img.MakeTransparent(Color.White);
				e.Graphics.DrawImage(img, groupButton.Left + ImageLeft, groupButton.Top + ImageTop);
				img.Dispose();
			}
		}


		/// <summary>
		/// Each layout setter stores its value and then calls Locate. The constructor writes these
		/// backing fields directly, because Locate reads groupButton, which does not exist yet at
		/// that point.
		/// </summary>
		public int buttonHeight;
		[Localizable(true)]
		public int ButtonHeight
		{
			get
			{
				return buttonHeight;
			}
			set
			{
				buttonHeight = value;
				Locate();
			}
		}


		public int buttonWidth_Group;
		[Localizable(true)]
		public int ButtonWidth_Group
		{
			get
			{
				return buttonWidth_Group;
			}
			set
			{
				buttonWidth_Group = value;
				Locate();
			}
		}


		public int buttonWidth_Item;
		[Localizable(true)]
		public int ButtonWidth_Item
		{
			get
			{
				return buttonWidth_Item;
			}
			set
			{
				buttonWidth_Item = value;
				Locate();
			}
		}


		public int distance_GroupItem;
		[Localizable(true)]
		public int Distance_GroupItem
		{
			get
			{
				return distance_GroupItem;
			}
			set
			{
				distance_GroupItem = value;
				Locate();
			}
		}

		public int distance_ItemItem;
		[Localizable(true)]
		public int Distance_ItemItem
		{
			get
			{
				return distance_ItemItem;
			}
			set
			{
				distance_ItemItem = value;
				Locate();
			}
		}

		protected StrItems items;
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[Localizable(true)]
		[MergableProperty(false)]
		public StrItems Items
		{
			get
			{
				return items;
			}
		}

		public void ItemClear()
		{
			foreach (ShadowButton item in Buttons)
			{
				item.Dispose();
			}
			Buttons.Clear();
			Locate();
		}
		/// <summary>
		/// Buttons.Insert uses the same index that StrItems is inserting at, so Buttons[i] keeps
		/// matching Items[i]. SetItemEnabled and GetItemEnabled depend on this.
		/// </summary>
		public void ItemInsert(int index, object value)
		{
			ShadowButton btn = new ShadowButton();
			// Setting Parent puts the button inside this control. Its Click is routed to
			// Button_Click.
			btn.Parent = this;
			btn.Text = value.ToString();
			btn.Click += new EventHandler(Button_Click);
			btn.ForeColor = this.ForeColor;
			btn.ShadowColor = Color.DeepSkyBlue;
			Buttons.Insert(index, btn);
			Locate();
		}
		public void ItemRemove(int index, object value)
		{
			Buttons[index].Dispose();
			Buttons.RemoveAt(index);
			Locate();
		}
		public void ItemSet(int index, object oldValue, object newValue)
		{
			// Only the caption changes, so no new layout is needed.
			Buttons[index].Text = newValue.ToString();
		}

		[Description("组名称")]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				return groupButton.Text;
			}
			set
			{
				this.groupButton.Text = value;
			}
		}

		private int imageTop = -15;
		[Description("图标偏移")]
		public int ImageTop
		{
			get { return imageTop; }
			set { imageTop = value; }
		}
		private int imageLeft = -5;
		[Description("图标偏移")]
		public int ImageLeft
		{
			get { return imageLeft; }
			set { imageLeft = value; }
		}

		[Description("填充的颜色")]
		public Color FillColor
		{
			get { return groupButton.FillColor; }
			// The fill colour is stored on the group button and copied to each item button.
			// Buttons added later keep their own default fill.
			set { groupButton.FillColor = value;
				foreach (ShadowButton button in Buttons)
				{
					button.FillColor = FillColor;
				}
			}
		}


		#endregion

		protected List<ShadowButton> Buttons = new List<ShadowButton>();

		public ShadowButtonGroup()
		{
			items = new StrItems(this);
			buttonHeight = 29;
			buttonWidth_Group = 125;
			buttonWidth_Item = 125;
			distance_GroupItem = 45;
			distance_ItemItem = 6;

			InitializeComponent();
			// groupButton is created after InitializeComponent; a Resize raised earlier (the
			// form's auto-scaling can raise one) is skipped until it exists.
			groupButton = new ShadowButton();
			groupButton.ForeColor = SystemColors.ControlText;
			groupButton.Left = 10;
			groupButton.ShadowColor = Color.Crimson;
			groupButton.Parent = this;
			groupButton.ReadOnly = true;
			groupButton.AfterPaint += new PaintEventHandler(groupButtonPaint);
			Locate();
		}

		void groupButtonPaint(object sender, PaintEventArgs e)
		{
			if (Image == null)
			{
				return;
			}
			Bitmap img = new Bitmap(Image);
			img.MakeTransparent(Color.White);
			e.Graphics.DrawImage(img, ImageLeft, ImageTop);
			img.Dispose();
		}

		public void SetItemEnabled(string text, bool value)
		{
			// The text is looked up in Items and the same index is used in Buttons. When texts are
			// duplicated, only the first match is affected.
			int index = Items.IndexOf(text);
			if (index >= 0)
			{
				Buttons[index].Enabled = value;
			}
		}

		public void SetItemEnabled(bool value)
		{
			foreach (ShadowButton item in Buttons)
			{
				item.Enabled = value;
			}
		}

		public bool GetItemEnabled(string text)
		{
			int index = Items.IndexOf(text);
			if (index >= 0)
			{
				return Buttons[index].Enabled;
			}
			// Text that is not among the items reads as disabled.
			return false;
		}

		#region 内部操作
		void ShadowButtonGroup_Resize(object sender, EventArgs e)
		{
			if (groupButton != null)
			{
				Locate();
			}
		}

		void ShadowButtonGroup_ForeColorChanged(object sender, EventArgs e)
		{
			groupButton.ForeColor = this.ForeColor;
			foreach (ShadowButton button in Buttons)
			{
				button.ForeColor = this.ForeColor;
			}
		}
		#endregion

		#region 事件处理
		public event EventHandler<ButtonGroupEventArgs> ItemClick;
		private void Button_Click(object sender, EventArgs e)
		{
			if (ItemClick != null)
			{
				ButtonGroupEventArgs e1 = new ButtonGroupEventArgs();
				// Only the text is passed on, so items with the same text cannot be told apart by
				// a handler.
				e1.Value = (sender as Control).Text;
				ItemClick(this, e1);
			}
		}
		#endregion

		protected void Locate()
		{
			groupButton.Width = buttonWidth_Group;
			groupButton.Height = this.buttonHeight;
			// The group button is centred vertically. With the default Height of 248 and
			// ButtonHeight of 29, Top is (248−29)/2 = 109.
			groupButton.Top = (Height - this.buttonHeight) / 2;

			int n = 0;
			foreach (ShadowButton item in Buttons)
			{
				item.Width = buttonWidth_Item;
				item.Height = this.buttonHeight;
				item.Left = groupButton.Left + groupButton.Width + distance_GroupItem;
				// Items are spread evenly around that same centre. With 3 items and
				// Distance_ItemItem of 6, the step is (29+6)/2 = 17. For n = 0, 1 and 2 the factor
				// is −2, 0 and 2, which gives Tops of 75, 109 and 143.
				item.Top = (Height - this.buttonHeight) / 2
					+(n * 2 + 1 - Buttons.Count)  * ((this.buttonHeight+ distance_ItemItem)/2);
				n++;
			}
			Invalidate();
		}

		#region 组件设计器生成的代码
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
			this.SuspendLayout();
			//
			// EscaladeButtonGroup
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ForeColor = System.Drawing.SystemColors.Desktop;
			this.Name = "EscaladeButtonGroup";
			this.Size = new System.Drawing.Size(421, 248);
			this.Resize += new System.EventHandler(this.ShadowButtonGroup_Resize);
			this.ForeColorChanged += new System.EventHandler(this.ShadowButtonGroup_ForeColorChanged);
			this.ResumeLayout(false);
		}
		#endregion

	}
}
