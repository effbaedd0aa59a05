/*
 * Drives ComboItemMngFm end to end against a fresh test database. Items are added and edited
 * through ComboItemEditFm, narrowed through the where panel and deleted. A second rule for another
 * module, sharing the same data access, checks that its item stays untouched throughout. EditItem
 * answers the edit dialog by choosing the kind, filling the name and valid fields and pressing the
 * accept button.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.Develop.CommComboItems;
using TorsaRen.Framework.CommWhere;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;
using TorsaRen.Stubs;
using Xunit;

namespace TorsaRen.Tests
{
    public class ComboItemTests
    {
        private static void EditItem(ToolStripButton button, string kind, string name, bool valid)
        {
            Ui.Answer<ComboItemEditFm>(button.PerformClick, f =>
            {
                ComboBox kinds = Ui.Field<ComboBox>(f, "KindCb");
                // The kind list must offer exactly the kinds this rule was built with, in that
                // order.
                Assert.Equal(new[] { "付款方式", "送货方式" }, kinds.Items.Cast<string>());
                kinds.SelectedItem = kind;
                Ui.Field<TextBox>(f, "DictNameTb").Text = name;
                Ui.Field<CheckBox>(f, "ValidCb").Checked = valid;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        [Fact]
        public void ItemsOfAModuleAreAddedEditedQueriedAndDeleted()
        {
            SqlServerStubProvider provider = TestDb.NewProvider();
            ComboItemDataAccess dataAccess = new ComboItemDataAccess(provider);
            // This rule belongs to another module on the same data access; its 赊账 item must
            // survive everything the form does.
            ComboItemBizRule other = new ComboItemBizRule(dataAccess, "采购", "采购参数", "付款方式");
            other.Add(new ComboItem { Kind = "付款方式", DictName = "赊账", Valid = true });
            ComboItemBizRule rule = new ComboItemBizRule(dataAccess, "销售", "销售参数", "付款方式", "送货方式");
            // A unique temp file name keeps each run's form settings separate.
            IConfig config = new ConfigImpl_XML(Path.Combine(Path.GetTempPath(), "torsaren-" + System.Guid.NewGuid().ToString("N") + ".xml"), false);
            using (ComboItemMngFm form = new ComboItemMngFm { BizRule = rule, Config = config, WhereRem = new WhereRemDB(provider) })
            {
                form.Show();
                Assert.Equal("销售参数配置", form.Text);
                IGridViewBind<ComboItem> bind = Ui.Field<IGridViewBind<ComboItem>>(form, "DictBind");
                ToolStripButton add = Ui.Field<ToolStripButton>(form, "CrmDictAddTs");
                ToolStripButton edit = Ui.Field<ToolStripButton>(form, "CrmDictEditTs");
                // Edit starts disabled with no row selected and enables once Position is set.
                Assert.False(edit.Enabled);
                EditItem(add, "付款方式", "现金", true);
                EditItem(add, "送货方式", "快递", true);
                Assert.Equal(new[] { "现金", "快递" }, bind.DataSource.Select(i => i.DictName));
                // Each item added through the form is expected to carry the rule's module, 销售.
                Assert.All(bind.DataSource, i => Assert.Equal("销售", i.Module));

                bind.Position = 0;
                Assert.True(edit.Enabled);
                // Valid is switched off here; Query(null) reads back from storage, confirming the
                // change was saved and not only shown.
                EditItem(edit, "付款方式", "现金支付", false);
                Assert.Equal(2, bind.Count);
                Assert.Equal("现金支付", bind.DataSource[0].DictName);
                Assert.False(rule.Query(null).Single(i => i.Kind == "付款方式").Valid);

                Ui.Answer<ComboItemEditFm>(add.PerformClick, f =>
                {
                    Ui.Field<ComboBox>(f, "KindCb").SelectedIndex = 0;
                    // A name made only of spaces must leave accept disabled; the dialog is
                    // cancelled, so the count stays at 2.
                    Ui.Field<TextBox>(f, "DictNameTb").Text = "  ";
                    Assert.False(((Button)f.AcceptButton).Enabled);
                    ((Button)f.CancelButton).PerformClick();
                });

                WherePanelUc panel = Ui.Field<WherePanelUc>(form, "CrmDictWherePanel");
                panel.QuerySleep = 0;
                // Filtering on kind 送货方式 should leave only 快递 in the grid.
                Ui.Field<WhereStringCb>(form, "CrmDictKindWcb").Value = new WhereAtomString("Kind", "送货方式");
                panel.DoQuery();
                Assert.Equal(new[] { "快递" }, bind.DataSource.Select(i => i.DictName));

                bind.Position = 0;
                // The delete confirmation is answered OK; afterwards only 现金支付 remains for this
                // module, and the other module's item is untouched.
                Ui.AnswerMessageBox(Ui.Field<ToolStripButton>(form, "CrmDictDeleteTs").PerformClick, DialogResult.OK);
                Assert.Equal(0, bind.Count);
                Assert.Equal(new[] { "现金支付" }, rule.Query(null).Select(i => i.DictName));
                Assert.Equal(new[] { "赊账" }, other.Query(null).Select(i => i.DictName));
            }
        }
    }
}
