/*
 * Dialog for creating or editing a DictionaryDepict. Load fills the combo boxes, locks
 * non-developers to User nature, and copies Value into the controls when editing. Changes in the
 * combo boxes and text boxes run SetControlEnabled, which rebuilds a candidate through GetValue to
 * lock dependent controls and enables OK only for a complete entry. On closing with OK,
 * DictionaryMng.CanAdd or CanUpdate validates the candidate and either stores it in Value or keeps
 * the dialog open; any other close leaves Value null.
 */
using System;
using System.Windows.Forms;
using TorsaRen.CtlExtend;
using TorsaRen.Extend;
using TorsaRen.Extend.Extend;
using TorsaRen.Framework;
using TorsaRen.Framework.Config;
using TorsaRen.DB;

namespace TorsaRen.Develop.CommDictionary.UI
{
    public partial class DictionaryDepictEditFm : Form
    {
        public DictionaryDepictEditFm()
        {
            InitializeComponent();
        }
        // 外挂变量
        public IDictionaryMng DictionaryMng { get; set; }
        /// <summary>
        /// Optional; when set, the form and this config are handed to FormRem at load.
        /// </summary>
        public IConfig Config { get; set; }
        /// <summary>
        /// Input when editing; after closing it holds the validated entry, or null if the dialog
        /// was not closed with OK.
        /// </summary>
        public DictionaryDepict Value { get; set; }   // 修改的情况

        // 事件
        private void DictionaryDepictEditFm_Load(object sender, EventArgs e)
        {
            // DictionaryMng must be set before the form is shown, because Load reads ModuleList
            // and IsDeveloper from it.
            var moduleArray = ExIList.ToArray<string>(DictionaryMng.ModuleList);
            // Items are added in enum order, which the index-minus-one mapping in SetValue,
            // GetValue and SetControlEnabled relies on.
            NatureCb.Items.Add(DictionaryDepict.cDictNatureStr[(int)eDictNature.Fixed]);
            NatureCb.Items.Add(DictionaryDepict.cDictNatureStr[(int)eDictNature.System]);
            NatureCb.Items.Add(DictionaryDepict.cDictNatureStr[(int)eDictNature.User]);
            foreach (string item in moduleArray)
            {
                ModuleCb.Items.Add(item);
            }
            StructureCb.Items.Add(DictionaryDepict.cDictStructureStr[(int)eDictStructure.Small]);
            StructureCb.Items.Add(DictionaryDepict.cDictStructureStr[(int)eDictStructure.Abundance]);
            StructureCb.Items.Add(DictionaryDepict.cDictStructureStr[(int)eDictStructure.Tree]);
            if (DictionaryMng.IsDeveloper)
            {
                this.Text = this.Text + "--开发人员";
            }
            else
            {
                // Combo indexes are the enum value minus one, so index 0 is the first real member
                // and Invalid is never listed; non-developers are locked to User.
                NatureCb.SelectedIndex = (int)eDictNature.User - 1;
                NatureCb.Enabled = false;
            }
            if (Value != null)
            {
                // Editing a non-User entry as a non-developer throws before any field is filled.
                if (!DictionaryMng.IsDeveloper && Value.Nature != eDictNature.User) throw new Exception("设计错误,非开发人员不可以维护系统的数据");
                SetValue(Value);
            }
            if (Config != null) new FormRem(this, Config);
            // Runs last so the locks match the loaded nature and OK reflects the loaded fields.
            SetControlEnabled();
        }
        private void DictionaryDepictEditFm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != DialogResult.OK) { Value = null; return; }
            DictionaryDepict temp = GetValue();
            string errInfo = "";
            // The Id is carried over so CanUpdate checks the edited record rather than a new one.
            if (Value != null) temp.Id = Value.Id;
            // New entries go through CanAdd and edits through CanUpdate; either fills errInfo when
            // it refuses.
            if ((Value == null && DictionaryMng.CanAdd(temp, out errInfo)) ||
                (Value != null && DictionaryMng.CanUpdate(temp, out errInfo)))
            {
                Value = temp;
                return;
            }
            ExUI.showErrInfo(errInfo);
            // Cancelling the close keeps the dialog open for correction, and Value keeps its
            // previous content.
            e.Cancel = true;
        }
        // 工作函数
        private void SetValue(DictionaryDepict value)
        {
            // Nature is set first because its SelectedIndexChanged runs SetControlEnabled, which
            // clears the module for non-User natures; setting the module afterwards keeps a User
            // entry's module.
            NatureCb.SelectedIndex = (int)value.Nature - 1;
            if (!string.IsNullOrEmpty(value.Module))
            {
                // A module missing from the list gives IndexOf -1, leaving nothing selected, which
                // keeps OK disabled for a User entry.
                ModuleCb.SelectedIndex = ModuleCb.Items.IndexOf(value.Module);
            }
            KindDescriptionTb.Text = value.KindDescription;
            KindTb.Text = value.Kind;
            AllowBufferCb.Checked = value.AllowBuffer;
            StructureCb.SelectedIndex = (int)value.Structure - 1;
        }
        private DictionaryDepict GetValue()
        {
            DictionaryDepict result = new DictionaryDepict();
            // With nothing selected the index is -1, giving enum value 0, which OkBtn treats as
            // Invalid.
            result.Nature = (eDictNature)(NatureCb.SelectedIndex + 1);
            // Module is read only for User nature; other natures leave it unset.
            if (result.Nature == eDictNature.User)
            {
                result.Module = ModuleCb.SelectedItem as string;
            }
            result.KindDescription = KindDescriptionTb.Text.Trim();
            result.Kind = KindTb.Text.Trim();
            result.AllowBuffer = AllowBufferCb.Checked;
            result.Structure = (eDictStructure)(StructureCb.SelectedIndex + 1);
            return result;
        }
        private void SetControlEnabled()
        {
            // Fixed categories are always buffered, so the box is forced on and locked.
            if (NatureCb.SelectedIndex == (int)eDictNature.Fixed - 1)
            {
                AllowBufferCb.Checked = true;
                AllowBufferCb.Enabled = false;
            }
            else
            {
                AllowBufferCb.Enabled = true;
            }
            if (NatureCb.SelectedIndex != (int)eDictNature.User - 1)
            {
                // Clearing a selected module raises ModuleCb's SelectedIndexChanged, which
                // re-enters this method through ValueChange.
                ModuleCb.SelectedIndex = -1;
                ModuleCb.Enabled = false;
            }
            else
            {
                ModuleCb.Enabled = true;
            }
            DictionaryDepict value = GetValue();
            // Example: nature User with a structure chosen and both texts filled, but no module,
            // gives false; the same entry with nature System gives true.
            OkBtn.Enabled = value.Nature != eDictNature.Invalid && value.Structure != eDictStructure.Invalid &&
                !string.IsNullOrEmpty(value.Kind) &&
                !string.IsNullOrEmpty(value.KindDescription) &&
                (value.Nature != eDictNature.User || !string.IsNullOrEmpty(value.Module));
        }
        private void ValueChange(object sender, EventArgs e)
        {
            SetControlEnabled();
        }

    }
}
