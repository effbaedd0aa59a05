/*
 * Exercises the dictionary module against a fresh test database. DictionaryMng manages dictionary
 * descriptions (DictionaryDepict), edited through DictionaryDepictEditFm, and each description's
 * nodes are managed through FlatDictionaryFm and its edit dialog. NewMng creates both tables, then
 * builds a manager from a developer flag and a list of module names, so tests can compare what
 * developer and non-developer managers may see and change. EditDepict shows the edit form modally,
 * lets the given action fill and close it, and returns the form's Value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.Develop.CommDictionary;
using TorsaRen.Develop.CommDictionary.UI;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.ORM;
using TorsaRen.Stubs;
using Xunit;

namespace TorsaRen.Tests
{
    public class DictionaryTests
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test gets its own provider.
        /// </summary>
        private readonly SqlServerStubProvider provider = TestDb.NewProvider();

        private DictionaryMng NewMng(bool isDeveloper)
        {
            // Both tables are created before the manager is built; a manager constructed directly
            // later in a test reuses them through the same provider.
            new OrmPlanar<DictionaryDepict>(provider).TryCreateTable();
            new OrmPlanar<DictionaryNode>(provider).TryCreateTable();
            return new DictionaryMng(new DictionaryDAC(provider), new DictionaryNodeDAC(provider), isDeveloper, new List<string> { "销售", "仓库" });
        }

        /// <summary>
        /// The returned Value is what the form holds after it closes; a cancelled form gives null.
        /// </summary>
        private static DictionaryDepict EditDepict(DictionaryMng mng, DictionaryDepict value, Action<DictionaryDepictEditFm> edit)
        {
            DictionaryDepictEditFm fm = new DictionaryDepictEditFm { DictionaryMng = mng, Value = value };
            Ui.Answer<DictionaryDepictEditFm>(() => fm.ShowDialog(), edit);
            return fm.Value;
        }

        /// <summary>
        /// In the tests below, NatureCb index 0 yields Fixed and index 2 yields User; Structure
        /// always takes the first entry.
        /// </summary>
        private static void Fill(DictionaryDepictEditFm f, int nature, string module, string kind, string description)
        {
            Ui.Field<ComboBox>(f, "NatureCb").SelectedIndex = nature;
            Ui.Field<ComboBox>(f, "ModuleCb").SelectedItem = module;
            Ui.Field<ComboBox>(f, "StructureCb").SelectedIndex = 0;
            Ui.Field<TextBox>(f, "KindTb").Text = kind;
            Ui.Field<TextBox>(f, "KindDescriptionTb").Text = description;
        }

        [Fact]
        public void DepictsAreAddedEditedAndDuplicatesRefused()
        {
            DictionaryMng mng = NewMng(true);
            DictionaryDepict color = mng.Add(EditDepict(mng, null, f =>
            {
                // The kind is padded with spaces and is expected to be saved trimmed as Color.
                Fill(f, 2, "销售", " Color ", "颜色");
                Ui.Field<Button>(f, "OkBtn").PerformClick();
            }));
            Assert.NotEqual(0, color.Id);
            Assert.Equal("Color", color.Kind);
            Assert.Equal(eDictNature.User, color.Nature);

            DictionaryDepict size = mng.Add(EditDepict(mng, null, f =>
            {
                // A Fixed nature disables the module box, so no module is chosen; such a
                // description is expected to allow buffering.
                Fill(f, 0, null, "Size", "尺寸");
                Assert.False(Ui.Field<ComboBox>(f, "ModuleCb").Enabled);
                Ui.Field<Button>(f, "OkBtn").PerformClick();
            }));
            Assert.Equal(eDictNature.Fixed, size.Nature);
            Assert.True(size.AllowBuffer);

            // 尺寸 is already Size's description, so OK shows a message and keeps the form open; a
            // distinct description then lets it close.
            DictionaryDepict edited = EditDepict(mng, color, f =>
            {
                Ui.Field<TextBox>(f, "KindDescriptionTb").Text = "尺寸";
                Ui.AnswerMessageBox(Ui.Field<Button>(f, "OkBtn").PerformClick, DialogResult.OK);
                Assert.True(f.Visible);
                Ui.Field<TextBox>(f, "KindDescriptionTb").Text = "色彩";
                Ui.Field<Button>(f, "OkBtn").PerformClick();
            });
            mng.Update(edited);
            Assert.Equal("色彩", mng.GetEntity(color.Id).KindDescription);
            Assert.Equal(2, mng.GetCollect().Count);
            // The node manager carries the description it was created for.
            Assert.Equal("尺寸", mng.GetNodeMng(size).Depict.KindDescription);

            // Cancelling returns null; after Size is deleted one description remains.
            Assert.Null(EditDepict(mng, null, f => Ui.Field<Button>(f, "CancelBtn").PerformClick()));
            mng.Delete(size);
            Assert.Single(mng.GetCollect());
        }

        [Fact]
        public void NonDevelopersKeepToUserDictionaries()
        {
            DictionaryMng dev = NewMng(true);
            // The developer manager adds a System description and a User one in 仓库. The
            // non-developer manager sees only the User one, cannot update or delete the System
            // one, and cannot add a User description without a module.
            DictionaryDepict system = dev.Add(new DictionaryDepict { Nature = eDictNature.System, Structure = eDictStructure.Small, Kind = "Unit", KindDescription = "单位" });
            dev.Add(new DictionaryDepict { Nature = eDictNature.User, Structure = eDictStructure.Small, Kind = "Tag", KindDescription = "标签", Module = "仓库" });
            DictionaryMng user = new DictionaryMng(new DictionaryDAC(provider), new DictionaryNodeDAC(provider), false, new List<string> { "仓库" });
            Assert.Equal(new[] { "Tag" }, user.GetCollect().Select(d => d.Kind));
            string error;
            Assert.False(user.CanUpdate(system, out error));
            Assert.Throws<Exception>(() => user.Delete(system));
            Assert.False(user.CanAdd(new DictionaryDepict { Nature = eDictNature.User, Structure = eDictStructure.Small, Kind = "X", KindDescription = "无模块" }, out error));
            Assert.Contains("功能模块", error);

            DictionaryDepictEditFm fm = new DictionaryDepictEditFm { DictionaryMng = user, Value = system };
            // The Load handler's error reaches the test as TargetInvocationException, so its
            // InnerException message is checked.
            Exception e = Assert.Throws<System.Reflection.TargetInvocationException>(() => Ui.Call(fm, "DictionaryDepictEditFm_Load", null, EventArgs.Empty));
            Assert.Contains("非开发人员", e.InnerException.Message);
            DictionaryDepict added = EditDepict(user, null, f =>
            {
                // For a non-developer the nature box is disabled, and the description added comes
                // back as User.
                Assert.False(Ui.Field<ComboBox>(f, "NatureCb").Enabled);
                Fill(f, 2, "仓库", "Shelf", "货架");
                Ui.Field<Button>(f, "OkBtn").PerformClick();
            });
            Assert.Equal(eDictNature.User, user.Add(added).Nature);
        }

        private static void EditNode(FlatDictionaryFm form, ToolStripButton button, string key, string description)
        {
            Ui.Answer<FlatDictionaryEditFm>(button.PerformClick, f =>
            {
                Ui.Field<TextBox>(f, "KeyTb").Text = key;
                Ui.Field<TextBox>(f, "DescriptionTb").Text = description;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        [Fact]
        public void NodesAreListedAddedEditedMovedDisabledAndDeleted()
        {
            DictionaryMng mng = NewMng(true);
            DictionaryDepict color = mng.Add(new DictionaryDepict { Nature = eDictNature.User, Structure = eDictStructure.Small, Kind = "Color", KindDescription = "颜色", Module = "销售" });
            DictionaryDepict other = mng.Add(new DictionaryDepict { Nature = eDictNature.User, Structure = eDictStructure.Small, Kind = "Other", KindDescription = "其它", Module = "销售" });
            // A node under another description lets the last check confirm this form's deletions
            // stay within Color.
            mng.GetNodeMng(other).Add(new DictionaryNode { Key = "O", Description = "别的" });
            IDictionaryNodeMng nodes = mng.GetNodeMng(color);
            // The form works on Color's node manager, which starts with no nodes.
            using (FlatDictionaryFm form = new FlatDictionaryFm { NodeMng = nodes })
            {
                form.Show();
                IGridViewBind<DictionaryNode> bind = Ui.Field<IGridViewBind<DictionaryNode>>(form, "Bind");
                Assert.Equal(0, bind.Count);
                ToolStripButton add = Ui.Field<ToolStripButton>(form, "AddTs");
                EditNode(form, add, "R", "红");
                EditNode(form, add, "G", "绿");
                EditNode(form, add, "B", "蓝");
                // Nodes are expected in the order they were added.
                Assert.Equal(new[] { "R", "G", "B" }, nodes.GetCollect().Select(n => n.Key));

                bind.Position = 1;
                Assert.True(Ui.Field<ToolStripButton>(form, "EditTs").Enabled);
                EditNode(form, Ui.Field<ToolStripButton>(form, "EditTs"), "G", "草绿");
                Assert.Equal("草绿", nodes.GetCollect().Single(n => n.Key == "G").Description);

                // A repeated key R makes accept show a message; the dialog is then cancelled and
                // the count stays at 3.
                Ui.Answer<FlatDictionaryEditFm>(add.PerformClick, f =>
                {
                    Ui.Field<TextBox>(f, "KeyTb").Text = "R";
                    Ui.Field<TextBox>(f, "DescriptionTb").Text = "重复";
                    Ui.AnswerMessageBox(((Button)f.AcceptButton).PerformClick, DialogResult.OK);
                    ((Button)f.CancelButton).PerformClick();
                });
                Assert.Equal(3, bind.Count);

                bind.Position = 2;
                // Moving B up from position 2 keeps it current and swaps it with G.
                // toolStripButton2 starts disabled while B is active; toolStripButton1 clears
                // IsActive and toolStripButton2 sets it again.
                Ui.Field<ToolStripButton>(form, "UpTs").PerformClick();
                Assert.Equal("B", bind.Current.Key);
                Assert.Equal(new[] { "R", "B", "G" }, bind.DataSource.Select(n => n.Key));
                Assert.False(Ui.Field<ToolStripButton>(form, "toolStripButton2").Enabled);
                Ui.Field<ToolStripButton>(form, "toolStripButton1").PerformClick();
                Assert.False(nodes.GetCollect().Single(n => n.Key == "B").IsActive);
                Ui.Field<ToolStripButton>(form, "toolStripButton2").PerformClick();
                Assert.True(nodes.GetCollect().Single(n => n.Key == "B").IsActive);

                bind.Position = 0;
                // Deleting the row at position 0 removes R, leaving B and G.
                Ui.Field<ToolStripButton>(form, "DeleteTs").PerformClick();
                Assert.Equal(new[] { "B", "G" }, nodes.GetCollect().Select(n => n.Key).OrderBy(k => k));
                EditNode(form, add, "Y", "黄");
            }
            // A new form over the same node manager loads B, G, Y, so both the Up move and the add
            // were stored; moving G up then gives G, B, Y.
            using (FlatDictionaryFm again = new FlatDictionaryFm { NodeMng = nodes })
            {
                again.Show();
                IGridViewBind<DictionaryNode> bind = Ui.Field<IGridViewBind<DictionaryNode>>(again, "Bind");
                Assert.Equal(new[] { "B", "G", "Y" }, bind.DataSource.Select(n => n.Key));
                bind.Position = 1;
                Ui.Field<ToolStripButton>(again, "UpTs").PerformClick();
                Assert.Equal(new[] { "G", "B", "Y" }, bind.DataSource.Select(n => n.Key));
            }
            // The other description's single node is untouched.
            Assert.Single(mng.GetNodeMng(other).GetCollect());
        }
    }
}
