using System.Collections.Generic;
using System.Windows.Forms;

namespace TorsaRen.Develop.CommAttribute {
  /// <summary>
  /// 一个调查项目的编辑: its caption, one check box per item (or radio buttons when
  /// Depict.IsCheckBox is false) and, when Depict.AllowAppend, a box for the appended text.
  /// Value gives one AttributeValue per chosen item.
  /// </summary>
  public class AttributeItemUc : UserControl {
    private const int ItemsPerRow = 4;
    private Label captionLb = new Label();
    private FlowLayoutPanel itemsPanel = new FlowLayoutPanel();
    private TextBox appendTb;
    private List<ButtonBase> itemBtns = new List<ButtonBase>();
    private AttributeDepict depict;
    private IList<AttributeValue> savedValues = new List<AttributeValue>();

    public AttributeItemUc() {
      captionLb.Dock = DockStyle.Top;
      captionLb.Height = 20;
      itemsPanel.Dock = DockStyle.Fill;
      Controls.Add(itemsPanel);
      Controls.Add(captionLb);
    }

    /// <summary>
    /// 序号, shown before the caption.
    /// </summary>
    public int Idx { get; set; }

    public AttributeDepict Depict {
      get {
        return depict;
      }
      set {
        depict = value;
        itemBtns.Clear();
        itemsPanel.Controls.Clear();
        appendTb = null;
        captionLb.Text = Idx + ". " + depict.Name;
        foreach (AttributeItem item in depict.Items ?? new List<AttributeItem>()) {
          ButtonBase btn = depict.IsCheckBox ? (ButtonBase)new CheckBox() : new RadioButton();
          btn.Text = item.Name;
          btn.Tag = item;
          btn.AutoSize = true;
          itemBtns.Add(btn);
          itemsPanel.Controls.Add(btn);
        }
        int count = itemBtns.Count;
        if (depict.AllowAppend) {
          appendTb = new TextBox();
          appendTb.Width = 150;
          itemsPanel.Controls.Add(appendTb);
          count++;
        }
        Height = captionLb.Height + 28 * ((count + ItemsPerRow - 1) / ItemsPerRow + 1);
      }
    }

    /// <summary>
    /// A chosen item that was chosen in the value set before keeps that value's Id and EntityId,
    /// so saving it updates the stored value instead of adding one.
    /// </summary>
    public IList<AttributeValue> Value {
      get {
        IList<AttributeValue> result = new List<AttributeValue>();
        foreach (ButtonBase btn in itemBtns) {
          if (!IsChosen(btn)) {
            continue;
          }
          AttributeItem item = (AttributeItem)btn.Tag;
          AttributeValue value = new AttributeValue();
          foreach (AttributeValue saved in savedValues) {
            if (saved.ItemId == item.Id) {
              value.Id = saved.Id;
              value.EntityId = saved.EntityId;
            }
          }
          value.AttributeId = depict.Id;
          value.ItemId = item.Id;
          value.Append = appendTb == null ? null : appendTb.Text.Trim();
          result.Add(value);
        }
        return result;
      }
      set {
        savedValues = value ?? new List<AttributeValue>();
        foreach (ButtonBase btn in itemBtns) {
          bool chosen = false;
          foreach (AttributeValue saved in savedValues) {
            if (saved.ItemId == ((AttributeItem)btn.Tag).Id) {
              chosen = true;
              if (appendTb != null) {
                appendTb.Text = saved.Append;
              }
            }
          }
          if (btn is CheckBox) {
            ((CheckBox)btn).Checked = chosen;
          } else {
            ((RadioButton)btn).Checked = chosen;
          }
        }
      }
    }

    private static bool IsChosen(ButtonBase btn) {
      return btn is CheckBox ? ((CheckBox)btn).Checked : ((RadioButton)btn).Checked;
    }
  }
}
