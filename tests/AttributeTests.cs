/*
 * xUnit tests of the attribute feature run against the SQLite-backed SQL Server stub. NewRule sets
 * up the tables for depicts, items and values and builds an AttributeBizRule over an AttributeDAC.
 * The first test drives AttributeConfigFm through its toolbar buttons and the item dialog, filling
 * private fields reached with Ui.Field. It checks both the binder and the stored data. The second
 * test moves values of one entity through AttributeEditUc and back, then checks the ownership
 * error and deletion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.Develop.CommAttribute;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using TorsaRen.Stubs;
using Xunit;

namespace TorsaRen.Tests
{
    public class AttributeTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so each test gets its own provider.
        /// </summary>
        private readonly SqlServerStubProvider provider = TestDb.NewProvider();

        private AttributeBizRule NewRule()
        {
            new OrmPlanar<AttributeDepict>(provider).TryCreateTable();
            new OrmPlanar<AttributeItem>(provider).TryCreateTable();
            new OrmPlanar<AttributeValue>(provider).TryCreateTable();
            return new AttributeBizRule(new AttributeDAC(provider));
        }

        private static AttributeDepict Depict(string name, bool checkBox, bool append, params string[] items)
        {
            return new AttributeDepict { Name = name, IsActive = true, IsCheckBox = checkBox, AllowAppend = append,
                Items = items.Select(i => new AttributeItem { Name = i, IsActive = true }).ToList() };
        }

        /// <summary>
        /// Fills the item dialog that the button's click opens: sets the name, adds one grid row
        /// per new item through AddTs, writes the item into that row's Name cell and presses OK.
        /// </summary>
        private static void EditAttribute(ToolStripButton button, string name, params string[] newItems)
        {
            Ui.Answer<AttributeItemConfigFm>(button.PerformClick, f =>
            {
                Ui.Field<TextBox>(f, "NameTb").Text = name;
                DataGridView grid = Ui.Field<DataGridView>(f, "MainGrid");
                // Mono's grid fails to move to a row added to its list while the new-row line shows.
                grid.AllowUserToAddRows = false;
                foreach (string item in newItems)
                {
                    Ui.Field<ToolStripButton>(f, "AddTs").PerformClick();
                    // With no new-row line, the last row is the one AddTs just added: after adding
                    // A to an empty grid, RowCount is 1 and row 0 gets A.
                    grid.Rows[grid.RowCount - 1].Cells["Name"].Value = item;
                }
                Ui.Field<Button>(f, "OkBtn").PerformClick();
            });
        }

        [Fact]
        public void AttributesAreListedAddedEditedAndDeleted()
        {
            AttributeBizRule rule = NewRule();
            AttributeDepict sex = rule.AddAttributeDepict(Depict("性别", false, false, "男", "女"));
            // The value stored for entity 1 puts 性别 in use, and the final assertion depends on
            // this: with 性别 current, DeleteTs is expected to be disabled.
            rule.SetValue(1, new List<AttributeValue> { new AttributeValue { AttributeId = sex.Id, ItemId = sex.Items[0].Id } });
            // A fresh temporary XML file for each run, so no saved layout from an earlier run
            // applies.
            IConfig config = new ConfigImpl_XML(Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N") + ".xml"), false);
            using (AttributeConfigFm form = new AttributeConfigFm { BizFacade = rule, Config = config })
            {
                // Show raises Load, so the binder is read after the form has set itself up.
                form.Show();
                IGridViewBind<AttributeDepict> bind = Ui.Field<IGridViewBind<AttributeDepict>>(form, "Bind");
                Assert.Equal(new[] { "性别" }, bind.DataSource.Select(d => d.Name));
                EditAttribute(Ui.Field<ToolStripButton>(form, "AddTs"), "血型", "A", "B", "O");
                Assert.Equal("血型", bind.Current.Name);
                Assert.Equal(new[] { "A", "B", "O" }, rule.GetAllBabyAttribute().Single(d => d.Name == "血型").Items.Select(i => i.Name));

                // Edits the current 血型: renames it and adds AB to A, B and O, so 4 items are
                // expected.
                EditAttribute(Ui.Field<ToolStripButton>(form, "EditTs"), "血型(ABO)", "AB");
                Assert.Equal("血型(ABO)", bind.Current.Name);
                Assert.Equal(4, rule.GetAllBabyAttribute().Single(d => d.Name == "血型(ABO)").Items.Count);

                // The confirmation box is answered OK, which deletes 血型 and leaves only 性别.
                Ui.AnswerMessageBox(Ui.Field<ToolStripButton>(form, "DeleteTs").PerformClick, DialogResult.OK);
                Assert.Equal(new[] { "性别" }, rule.GetAllBabyAttribute().Select(d => d.Name));
                Assert.Equal(1, bind.Count);
                EditAttribute(Ui.Field<ToolStripButton>(form, "EditTs"), "性别(男女)");
                Assert.False(Ui.Field<ToolStripButton>(form, "DeleteTs").Enabled);
            }
        }

        [Fact]
        public void ValuesOfAnEntityAreEditedAndReadBack()
        {
            AttributeBizRule rule = NewRule();
            AttributeDepict hobby = rule.AddAttributeDepict(Depict("爱好", true, true, "读书", "跑步", "下棋"));
            AttributeDepict sex = rule.AddAttributeDepict(Depict("性别", false, false, "男", "女"));
            AttributeDepict old = rule.AddAttributeDepict(Depict("旧项", false, false, "甲"));
            old.IsActive = false;
            // Stored inactive, 旧项 is expected to drop out of the active list but stay in the full
            // list.
            rule.UpdateAttributeDepict(old);
            Assert.Equal(new[] { "爱好", "性别" }, rule.GetActiveBabyAttribute().Select(d => d.Name));

            // Entity 7 gets 读书 with append text 小说, and 女.
            rule.SetValue(7, new List<AttributeValue> {
                new AttributeValue { AttributeId = hobby.Id, ItemId = hobby.Items[0].Id, Append = "小说" },
                new AttributeValue { AttributeId = sex.Id, ItemId = sex.Items[1].Id } });
            Assert.True(rule.GetAllBabyAttribute().Single(d => d.Name == "爱好").IsUsed);
            // 爱好 has a stored value, while 旧项 has none.
            Assert.False(rule.GetAllBabyAttribute().Single(d => d.Name == "旧项").IsUsed);

            using (Form form = new Form())
            {
                AttributeEditUc edit = new AttributeEditUc { Dock = DockStyle.Fill };
                edit.Depict = rule.GetActiveBabyAttribute();
                edit.Value = rule.GetValue(7);
                Assert.Equal(2, edit.Value.Count);
                form.Controls.Add(edit);
                form.Show();
                // A null Value is expected to clear every choice.
                edit.Value = null;
                Assert.False(Ui.Find<CheckBox>(edit, c => c.Text == "读书").Checked);
                edit.Hide();
                // Value is set while the control is hidden, to check that the choices still show
                // once it is visible again.
                edit.Value = rule.GetValue(7);
                edit.Show();
                Assert.True(Ui.Find<CheckBox>(edit, c => c.Text == "读书").Checked);
                // 爱好 is the only depict that allows an append, so its box is the one TextBox.
                Assert.Equal("小说", Ui.Find<TextBox>(edit, t => true).Text);
                Assert.True(Ui.Find<RadioButton>(edit, r => r.Text == "女").Checked);

                Ui.Find<CheckBox>(edit, c => c.Text == "下棋").Checked = true;
                Ui.Find<RadioButton>(edit, r => r.Text == "男").Checked = true;
                rule.SetValue(7, edit.Value);
            }
            IList<AttributeValue> saved = rule.GetValue(7);
            // Ordered by Id, the saved values are 读书, the newly checked 下棋, and 男 in place of 女;
            // the test expects the append text 小说 on both hobby values.
            Assert.Equal(new[] { "读书", "下棋", "男" }, saved.OrderBy(v => v.Id).Select(v => rule.GetAllBabyAttribute().SelectMany(d => d.Items).Single(i => i.Id == v.ItemId).Name));
            Assert.Equal(2, saved.Count(v => v.Append == "小说"));

            // Values saved for entity 7 are refused for entity 8.
            Exception e = Assert.Throws<Exception>(() => rule.SetValue(8, saved));
            Assert.Contains("不属于", e.Message);
            ((ICommAttributeBizFacade)rule).DeleteAttribute(hobby);
            // 爱好 has stored values and the count stays at 3, so deleting an attribute in use is
            // expected to keep it; 旧项 has none, and its deletion brings the count to 2.
            Assert.Equal(3, rule.GetAllBabyAttribute().Count);
            ((ICommAttributeBizFacade)rule).DeleteAttribute(old);
            Assert.Equal(2, rule.GetAllBabyAttribute().Count);
        }
    }
}
