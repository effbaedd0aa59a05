/*
 * A string filter control whose drop-down offers a blank first entry followed by the strings in
 * Items. Each StrItems callback shifts its index by 1 to skip that blank entry. WhereAtom turns
 * the selection into an equality condition on BindProperty. A blank selection turns into an
 * Invalid condition. Setting WhereAtom or Value selects the matching entry again.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using System.Windows.Forms;

using TorsaRen.CtlExtend;
using System.Drawing.Design;

namespace TorsaRen.Framework.CommWhere
{
	/// <summary>
	/// 字符串：下拉框
	/// </summary>
	public class WhereStringCb : WhereControlBase, IWhereControl, IStrItemsParent
	{
		protected StrItems _Items;

		#region 设计器生成数据

		/// <summary>
		/// 必要的控制器变量
		/// </summary>
		System.ComponentModel.IContainer components = null;

		public WhereStringCb()
		{
			_Items=new StrItems(this);
			InitializeComponent();

			// This blank entry at index 0 is why each item index is offset by 1. ItemClear adds it
			// back after clearing.
			cbCompare.Items.Add("");
		}

		protected override void _Resize()
		{
			base._Resize();
			// The drop-down stretches to 10 pixels short of the control's right edge.
			cbCompare.Width = this.Width - cbCompare.Left - 10;
		}

		private void WhereStringCb_Load(object sender, EventArgs e)
		{
			_Resize();
		}

		[Localizable(true)]
		[Editor("System.Windows.Forms.Design.ListControlStringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[MergableProperty(false)]
		public StrItems Items
		{
			get
			{
				return _Items;
			}
		}

		public void ItemClear()
		{
			cbCompare.Items.Clear();
			cbCompare.Items.Add("");
		}

		public void ItemInsert(int index, object value)
		{
			cbCompare.Items.Insert(index + 1, value);
		}

		public void ItemRemove(int index, object value)
		{
			cbCompare.Items.RemoveAt(index + 1);
		}

		public void ItemSet(int index, object oldValue, object newValue)
		{
			cbCompare.Items[index + 1] = newValue;
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WhereAtomString WhereAtom
		{
			get
			{
				WhereAtomString Rtn = new WhereAtomString();
				Rtn.Bind = this.BindProperty;
				// Index 0 (the blank entry) and −1 (no selection) both give an Invalid condition.
				if (cbCompare.SelectedIndex > 0)
				{
					Rtn.Compare = eStringCompare.Equal;
					if (this.cbCompare.SelectedItem != null)
					{
						Rtn.CompareValue = this.cbCompare.SelectedItem.ToString();
					}
				}
				else
				{
					Rtn.Compare = eStringCompare.Invalid;
				}
				return Rtn;
			}
			set
			{
				if (value == null)
				{
					// A null value clears the selection and returns before BindProperty is
					// changed.
					cbCompare.SelectedIndex = -1;
					return;
				}
				else
				{
					if (value.Compare == eStringCompare.Invalid || String.IsNullOrEmpty(value.CompareValue))
					{
						cbCompare.SelectedIndex = -1;
					}
					else
					{
						// The first entry whose text matches is selected. If none matches, the
						// previous selection stays.
						foreach (object o in cbCompare.Items)
						{
							if (o != null && o.ToString() == value.CompareValue)
							{
								cbCompare.SelectedItem = o;
								break;
							}
						}
					}
				}
				this.BindProperty = value.Bind;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public WhereAtom Value
		{
			get
			{
				return this.WhereAtom;
			}
			set
			{
				// Any condition that is not a string condition is treated like null and clears the
				// selection.
				if (value is WhereAtomString)
				{
					this.WhereAtom = (WhereAtomString)value;
				}
				else
				{
					this.WhereAtom = null;
				}
			}
		}

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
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
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			//
			// cbCompare
			//
			this.cbCompare.Location = new System.Drawing.Point(88, 2);
			this.cbCompare.Size = new System.Drawing.Size(80, 20);
			//
			// WhereStringCb
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "WhereStringCb";
			this.Load += new EventHandler(WhereStringCb_Load);
			this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
