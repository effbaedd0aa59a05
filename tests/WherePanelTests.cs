/*
 * Drives WherePanelUc through a test form holding five where-controls. DoQuery, or Enter in a text
 * box, gathers each control's condition into one WhereList that the form records. Exceptions
 * thrown by Query handlers are routed to QueryException. Saved conditions go through WhereRemDB
 * into one provider file, which is shared by successive forms so they can load, default and delete
 * them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.CtlExtend;
using TorsaRen.Framework.CommWhere;
using Xunit;

namespace TorsaRen.Tests
{
    public class WhereForm : Form
    {
        public WherePanelUc Panel = new WherePanelUc { Name = "Panel", Dock = DockStyle.Fill, QuerySleep = 0 };
        /// <summary>
        /// Named Name_ because Form already has a Name property.
        /// </summary>
        public WhereString Name_ = new WhereString { Name = "NameW", BindProperty = "Name", Text = "名称：", Left = 10, Top = 40, Width = 330 };
        public WhereStringCb Kind = new WhereStringCb { Name = "KindW", BindProperty = "Kind", Text = "类别：", Left = 10, Top = 70, Width = 280 };
        public WhereBoolean Valid = new WhereBoolean { Name = "ValidW", BindProperty = "Valid", Text = "有效：", Left = 10, Top = 100 };
        public WhereCode_Tree Code = new WhereCode_Tree { Name = "CodeW", BindProperty = "Code", Text = "编码：", Left = 10, Top = 130, Width = 330 };
        public WhereNumber Age = new WhereNumber { Name = "AgeW", BindProperty = "Age", Text = "年龄：", Left = 10, Top = 160 };
        public List<WhereList> Queries = new List<WhereList>();

        public WhereForm()
        {
            Name = "WhereForm";
            ClientSize = new System.Drawing.Size(500, 220);
            Kind.Items.Add("甲类");
            Kind.Items.Add("乙类");
            Panel.Controls.AddRange(new Control[] { Name_, Kind, Valid, Code, Age });
            Controls.Add(Panel);
            // Records every WhereList the panel produces, so tests can count queries and inspect
            // their atoms.
            Panel.Query += (s, e) => Queries.Add(e.Value);
        }
    }

    public class WherePanelTests
    {
        [Fact]
        public void QueryGathersTheConditionsOfEveryControl()
        {
            using (WhereForm form = new WhereForm())
            {
                form.Show();
                form.Name_.SetValueEquals("张");
                form.Kind.Value = new WhereAtomString("Kind", "乙类");
                form.Valid.Value = new WhereAtomBoolean("Valid", true);
                form.Code.SetValueEquals("01");
                form.Age.Value = new WhereAtomInt { Bind = "Age", Compare = eValueCompare.Contains, CompareValueLow = 20, CompareValueTop = 30, IncludeLow = true };
                form.Panel.DoQuery();
                WhereList where = form.Queries.Single();
                // Atoms must appear in the order the controls were added to the panel.
                Assert.Equal(new[] { "Name", "Kind", "Valid", "Code", "Age" }, where.Select(a => a.Bind));
                Assert.Equal("乙类", ((WhereAtomString)where["Kind"]).CompareValue);
                // SetValueEquals on a tree-code control is expected to produce an Include
                // comparison.
                Assert.Equal(eTreeCodeCompare.Include, ((WhereAtomTreeCode)where["Code"]).Compare);
                WhereAtomInt age = (WhereAtomInt)where["Age"];
                Assert.Equal(30, age.CompareValueTop);
                Assert.True(age.IncludeLow);
                // IncludeTop was never set, so it stays false.
                Assert.False(age.IncludeTop);

            }
        }

        [Fact]
        public void EnterInATextBoxQueries()
        {
            using (WhereForm form = new WhereForm())
            {
                form.Show();
                form.Name_.SetValueEquals("张");
                // Ui.Call looks up non-public instance methods by reflection, so this calls the
                // private KeyDown handler directly, as a real Return key press would. A null
                // sender is passed.
                Ui.Call(form.Name_, "tbValue_KeyDown", null, new KeyEventArgs(Keys.Return));
                form.Code.SetValueEquals("01");
                Ui.Call(form.Code, "CodeTb_KeyDown", null, new KeyEventArgs(Keys.Return));
                Assert.Equal(2, form.Queries.Count);
            }
        }

        [Fact]
        public void FailingQueryRaisesQueryException()
        {
            using (WhereForm form = new WhereForm())
            {
                form.Show();
                Exception seen = null;
                // This handler runs after the recording one and throws. The panel must report the
                // error through QueryException instead of letting it escape DoQuery.
                form.Panel.Query += (s, e) => { throw new InvalidOperationException("查询失败"); };
                form.Panel.QueryException += (s, e) => seen = e.Value;
                form.Panel.DoQuery();
                Assert.Equal("查询失败", seen.Message);
                Assert.True(form.Panel.Enabled);
            }
            // Two atoms bound to the same name "A" must be rejected by the WhereList constructor.
            Assert.Throws<Exception>(() => new WhereList(new WhereAtom[] { new WhereAtomString("A", "1"), new WhereAtomString("A", "2") }));
        }

        [Fact]
        public void ConditionsAreSavedLoadedMadeDefaultAndDeleted()
        {
            // A single provider file serves all three forms below, so what one form saves is
            // visible to the next.
            var provider = TestDb.NewProvider();
            using (WhereForm form = new WhereForm())
            {
                form.Show();
                form.Panel.WhereRem = new WhereRemDB(provider);
                form.Name_.SetValueEquals("李");
                form.Valid.Value = new WhereAtomBoolean("Valid", false);
                ToolStripButton save = Ui.Field<ToolStripButton>(form.Panel, "SaveTs");
                Ui.Answer<InputStringForm>(save.PerformClick, f =>
                {
                    // The name is padded with spaces; the assertion below expects it to be stored
                    // trimmed.
                    Ui.Find<TextBox>(f, t => true).Text = " 我的条件 ";
                    ((Button)f.AcceptButton).PerformClick();
                });
                ToolStripComboBox saved = Ui.Field<ToolStripComboBox>(form.Panel, "WhereCb");
                Assert.Equal("我的条件", saved.SelectedItem.ToString());

                form.Name_.SetValueEquals("王");
                form.Valid.Clear();
                // A combo box raises SelectedIndexChanged only when the index changes. Going
                // through -1 forces a reload of saved condition 0 even though it was already
                // selected.
                saved.SelectedIndex = -1;
                saved.SelectedIndex = 0;
                Assert.Equal("李", ((WhereAtomString)form.Name_.Value).CompareValue);
                // Valid was cleared above, so False can only have come from the saved condition.
                Assert.Equal(eBooleanCompare.False, form.Valid.WhereAtom.Compare);

                // Making the condition the default shows a message box answered with OK. The next
                // form is then expected to load it on its own.
                Ui.AnswerMessageBox(Ui.Field<ToolStripButton>(form.Panel, "DefaultTs").PerformClick, DialogResult.OK);
            }
            using (WhereForm again = new WhereForm())
            {
                again.Show();
                again.Panel.WhereRem = new WhereRemDB(provider);
                Assert.Equal("李", ((WhereAtomString)again.Name_.Value).CompareValue);
                // Deleting is clicked with no dialog answered. The third form confirms that the
                // deletion reached the provider.
                Ui.Field<ToolStripButton>(again.Panel, "DeleteTs").PerformClick();
                Assert.Empty(Ui.Field<ToolStripComboBox>(again.Panel, "WhereCb").Items);
            }
            using (WhereForm third = new WhereForm())
            {
                third.Show();
                third.Panel.WhereRem = new WhereRemDB(provider);
                Assert.Empty(Ui.Field<ToolStripComboBox>(third.Panel, "WhereCb").Items);
            }
        }
    }
}
