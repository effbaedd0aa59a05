using System;
using System.Collections.Generic;
using TorsaRen.Extend.Extend;
using System.Windows.Forms;

namespace TorsaRen.Develop.CommAttribute {
  /// <summary>
  /// 属性编辑 UI，用于其UI节点编辑
  /// </summary>
  public class AttributeEditUc : UserControl {
    public IList<AttributeDepict> Depict;
    private IList<AttributeValue> value;

    private IList<AttributeItemUc> Items=new List<AttributeItemUc>();
    public AttributeEditUc() {
      InitializeComponent();
    }

    /// <summary>
    /// Built on demand by letting each item append its values to a new list; null until Depict is
    /// set. Before the items are created, the stored value is given back.
    /// </summary>
    public IList<AttributeValue> Value {
      get {
        if (Depict == null) {
          return null;
        }
        if (Items.Count == 0 && value != null) {
          return value;
        }
        IList<AttributeValue> result=new List<AttributeValue>();
        for(int i=0;i<Items.Count;i++){
          Items[i].Value.Append(result);
        }
        return result;
      }
      set {
        if (Depict == null) {
          return;
        }
        this.value=value;
        // Before the items are created, the value is only stored; the Load handler applies it after
        // creating them.
        if (Items.Count > 0) {
          SetValue();
        }
      }
    }

    private void SetValue() {
      List<AttributeValue>[] Array=new List<AttributeValue>[Items.Count];
      for (int i = 0; i < Array.Length; i++) {
        Array[i] = new List<AttributeValue>();
      }
      // Sorts each value to the item whose Depict.Id matches; values with no match are dropped.
      // A null value clears every item.
      foreach (AttributeValue item in value ?? new List<AttributeValue>()) {
        for (int i = 0; i < Array.Length; i++) {
          if (Items[i].Depict.Id == item.AttributeId) {
            Array[i].Add(item);
            break;
          }
        }
      }
      for (int i = 0; i < Array.Length; i++) {
        Items[i].Value = Array[i];
      }
    }

    private void InitItemEdit() {
      int idx = 0;
      foreach (AttributeDepict Depict in Depict) {
        AttributeItemUc Item = new AttributeItemUc();
        idx++;
        Item.Idx = idx;
        Item.Depict = Depict;
        Item.Dock = DockStyle.Top;

        Items.Add(Item);
      }

      // Added in reverse because items docked to Top stack above earlier ones, so this order keeps
      // them in Depict order.
      for (int i = Items.Count - 1; i >= 0; i--) {
        Items[i].Parent = this;
      }
    }

    private void AttributeEditUc_Load(object sender, EventArgs e) {
      // Depict must be set before the control loads; otherwise no items are ever built.
      if (DesignMode || Depict == null) {
        return;
      }

      InitItemEdit();
      if (value != null) {
        SetValue();
      }
    }

    /// <summary> 清理所有正在使用的资源。</summary>
    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Windows 窗体设计器生成的代码
    private System.ComponentModel.IContainer components;
    private void InitializeComponent() {
      this.SuspendLayout();
      // 
      // AttributeEditUc
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoScroll = true;
      this.Name = "AttributeEditUc";
      this.Size = new System.Drawing.Size(390, 213);
      this.Load += new System.EventHandler(this.AttributeEditUc_Load);
      this.ResumeLayout(false);
    }
    #endregion
  }
}
