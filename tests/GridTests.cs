/*
 * Drives grid binding, its context menu and the selection dialogs on real, shown forms.
 * ExGridViewBind reads Fruit's ColumnProperty attributes to title and format columns, and keeps
 * the bound list and the grid in step. When given an IConfig, it adds menu items that save,
 * customise and reset the column layout through message boxes and dialogs. Ui.Answer and
 * Ui.AnswerMessageBox start a call that opens a modal window and act on that window while the call
 * waits. Each dialog test therefore passes the opening call plus the steps to take inside it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.CtlExtend;
using TorsaRen.CtlExtend.DataEdit;
using TorsaRen.CtlExtend.SelectForm;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;
using Xunit;

namespace TorsaRen.Tests
{
    /// <summary>
    /// Name and Price carry column attributes. Hidden has none, and its column is made but hidden.
    /// ToString returns Name.
    /// </summary>
    public class Fruit
    {
        [ColumnProperty(Title = "名称", Width = 80)]
        public string Name { get; set; }
        [ColumnProperty(Title = "价格", FormatString = "N2")]
        public decimal Price { get; set; }
        public string Hidden { get; set; }
        public override string ToString() { return Name; }
    }

    public class GridForm : Form
    {
        /// <summary>
        /// With user row adding off, the grid's row count matches the bound list.
        /// </summary>
        public DataGridView Grid = new DataGridView { Name = "Grid", Dock = DockStyle.Fill, AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };

        public GridForm()
        {
            Name = "GridForm";
            Controls.Add(Grid);
        }
    }

    public class GridTests
    {
        private static List<Fruit> Fruits()
        {
            return new List<Fruit> { new Fruit { Name = "梨", Price = 4m }, new Fruit { Name = "苹果", Price = 3.5m }, new Fruit { Name = "桃", Price = 6m } };
        }

        private static IConfig NewConfig()
        {
            return new ConfigImpl_XML(Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N") + ".xml"), false);
        }

        [Fact]
        public void BindingShowsTitledColumnsAndTracksTheCurrentRow()
        {
            using (GridForm form = new GridForm())
            {
                form.Show();
                // Without a config there is no layout saving.
                ExGridViewBind<Fruit> bind = new ExGridViewBind<Fruit>(form.Grid);
                int counted = -1;
                // CountChanged reports the new item count, first 3 after Binding.
                bind.CountChanged += (s, e) => counted = e.Value;
                List<Fruit> fruits = Fruits();
                bind.Binding(fruits);
                Assert.Equal(3, counted);
                Assert.Equal("名称", bind.GetColumn("Name").HeaderText);
                Assert.False(bind.GetColumn("Hidden").Visible);
                // ToStringArray puts header texts in row 0 and cell texts below. So [1, 1] is the
                // first fruit's price, shown as "4" rather than in the N2 format.
                Assert.Equal(new[] { "名称", "价格" }, ExGridView.ToStringArray(form.Grid).Cast<string>().Take(2));
                Assert.Equal("4", ExGridView.ToStringArray(form.Grid)[1, 1]);

                Assert.True(bind.IsTop);
                // PositionTo finds the object in the list, moves to it and returns its index, here
                // 2, the last row.
                Assert.Equal(2, bind.PositionTo(fruits[2]));
                Assert.True(bind.IsEnd);
                Assert.Same(fruits[2], bind.Current);
                // A position past the end is clamped to the last index, 2.
                bind.Position = 7;
                Assert.Equal(2, bind.Position);
                Assert.True(bind.IsOnlyOneSelect && bind.HasSelected);
                Assert.Same(fruits[2], bind.SelectedObjects.Single());

                Fruit plum = new Fruit { Name = "李", Price = 5m };
                // Add appends to the bound list, raises CountChanged with 4 and makes the new item
                // current. Remove then drops the current item from the grid and from fruits
                // itself.
                bind.Add(plum);
                Assert.Equal(4, counted);
                Assert.Same(plum, bind.Current);
                bind.Remove();
                Assert.Equal(3, bind.Count);
                Assert.DoesNotContain(plum, fruits);

                bind.Position = 0;
                Fruit edited = new Fruit { Name = "梨子", Price = 4m };
                // Setting Current replaces the object at the current position in the bound list
                // itself.
                bind.Current = edited;
                Assert.Same(edited, fruits[0]);

                // Sorting the grid reorders DataSource too, here by price: 3.5, 4, 6.
                form.Grid.Sort(bind.GetColumn("Price"), System.ComponentModel.ListSortDirection.Ascending);
                Assert.Equal(new[] { "苹果", "梨子", "桃" }, bind.DataSource.Select(f => f.Name));
                bind.Clear();
                Assert.Equal(0, bind.Count);
                // After Clear there is no current row, so setting Current adds nothing.
                bind.Current = plum;
                Assert.Equal(0, bind.Count);
            }
        }

        [Fact]
        public void LayoutIsSavedRestoredAndReset()
        {
            IConfig cfg = NewConfig();
            using (GridForm form = new GridForm())
            {
                form.Show();
                // Passing the config adds the layout menu items next to the export item.
                ExGridViewBind<Fruit> bind = new ExGridViewBind<Fruit>(form.Grid, cfg);
                bind.Binding(Fruits());
                ToolStripItem[] menu = form.Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().ToArray();
                Assert.Contains(menu, m => m.Text == "导出数据到Excel");
                bind.GetColumn("Price").Visible = false;
                bind.GetColumn("Name").Width = 150;
                // Saving asks for confirmation in a message box, answered OK here.
                Ui.AnswerMessageBox(menu.First(m => m.Text == "保存表格当前状态").PerformClick, DialogResult.OK);
            }
            using (GridForm form = new GridForm())
            {
                form.Show();
                // A new binding on the same store restores the hidden Price column and the width
                // of 150 when Binding runs.
                ExGridViewBind<Fruit> bind = new ExGridViewBind<Fruit>(form.Grid, cfg);
                bind.Binding(Fruits());
                Assert.False(bind.GetColumn("Price").Visible);
                Assert.Equal(150, bind.GetColumn("Name").Width);

                ToolStripItem custom = form.Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(m => m.Text == "定制显示的列");
                // In the column dialog: show Price again, select its row and move it up, then set
                // the frozen count to 1. Price now leads and is the only frozen column.
                Ui.Answer<ColumnCustomFm>(custom.PerformClick, f =>
                {
                    f.Value.First(c => c.DataPropertyName == "Price").Visible = true;
                    DataGridView grid = Ui.Find<DataGridView>(f, g => true);
                    // The dialog's grid shows just two columns, a show check and the column name.
                    Assert.Equal(new[] { "是否显示", "表格的列名" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
                    grid.CurrentCell = grid.Rows[1].Cells[0];
                    Ui.Find<Button>(f, b => b.Text == "上移").PerformClick();
                    Ui.Find<NumericUpDown>(f, n => true).Value = 1;
                    ((Button)f.AcceptButton).PerformClick();
                });
                Assert.True(bind.GetColumn("Price").Visible);
                Assert.True(bind.GetColumn("Price").Frozen);
                Assert.False(bind.GetColumn("Name").Frozen);

                ToolStripItem reset = form.Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(m => m.Text == "恢复默认状态");
                // Reset returns to the attribute defaults, so Name is back to width 80.
                Ui.AnswerMessageBox(reset.PerformClick, DialogResult.OK);
                Assert.Equal(80, bind.GetColumn("Name").Width);
            }
            // Clone gives a separate list, so removing from the copy leaves the original's first
            // entry in place.
            ColumnCfg first = new ColumnCfg();
            ColumnCfgMng columns = new ColumnCfgMng { first, new ColumnCfg() };
            columns.Clone().RemoveAt(0);
            Assert.Same(first, columns[0]);
        }

        [Fact]
        public void ExportMenuWritesTheGridToTheChosenFile()
        {
            string file = Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N") + ".xls");
            using (GridForm form = new GridForm())
            {
                form.Show();
                new ExGridViewBind<Fruit>(form.Grid).Binding(Fruits());
                ToolStripItem export = form.Grid.ContextMenuStrip.Items.Cast<ToolStripItem>().First(m => m.Text == "导出数据到Excel");
                // The save dialog, matched by a type name containing CommonDialog, gets the file
                // name in its empty combo and then Save. The message box the export raises is
                // answered OK.
                Ui.Answer(() => Ui.AnswerMessageBox(export.PerformClick, DialogResult.OK), f => f.GetType().FullName.Contains("CommonDialog"), f =>
                {
                    Ui.Find<ComboBox>(f, c => c.Text == "").Text = file;
                    Ui.Find<Button>(f, b => b.Text == "Save").PerformClick();
                });
            }
            string text = File.ReadAllText(file);
            // Cells go out as HTML table cells with the text number format. The header plus three
            // rows make four <tr> tags.
            Assert.Contains("<td style=\"mso-number-format:'\\@'\">苹果</td>", text);
            Assert.Equal(4, text.Split(new[] { "<tr>" }, StringSplitOptions.None).Length - 1);
        }

        [Fact]
        public void GridHelpersFindSelectRemoveAndFilter()
        {
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView { AllowUserToAddRows = false, SelectionMode = DataGridViewSelectionMode.FullRowSelect };
                form.Controls.Add(grid);
                form.Show();
                grid.Columns.Add("Id", "Id");
                grid.Columns.Add("Name", "名称");
                grid.Rows.Add("1", "甲乙");
                grid.Rows.Add("2", "丙");
                grid.Rows.Add("3", "乙丁");
                grid.ClearSelection();
                // Finds the row whose column 0 holds id 2 and selects it. An id with no row gives
                // false.
                Assert.True(ExGridView.positionToId(grid, 2, 0));
                Assert.False(ExGridView.positionToId(grid, 9, 0));
                // With one row selected its id is returned, and with two selected the result is 0.
                Assert.Equal(2, ExGridView.GetSelectInt64Id(grid, 0));
                grid.Rows[2].Selected = true;
                Assert.Equal(0, ExGridView.GetSelectInt64Id(grid, 0));
                Assert.Equal(new long[] { 2, 3 }, ExGridView.EachSelectInt64Id(grid, 0).OrderBy(i => i));
                // Both selected rows are removed, leaving only the first.
                ExGridView.RemoveAllSelected(grid);
                Assert.Equal(1, grid.RowCount);
                grid.Rows.Add("4", "戊");
                grid.CurrentCell = grid.Rows[1].Cells[0];
                // Row 1 lacks the text but holds the current cell, and it stays visible. After the
                // current cell moves to row 0, the same filter hides it.
                ExGridView.GridFilter(grid, "乙");
                Assert.True(grid.Rows[0].Visible);
                Assert.True(grid.Rows[1].Visible);
                grid.CurrentCell = grid.Rows[0].Cells[0];
                ExGridView.GridFilter(grid, "乙");
                Assert.False(grid.Rows[1].Visible);
                // An empty filter shows every row again.
                ExGridView.GridFilter(grid, "");
                Assert.True(grid.Rows[1].Visible);
                // The empty row for adding stays visible and is not removed.
                grid.AllowUserToAddRows = true;
                ExGridView.GridFilter(grid, "乙");
                Assert.True(grid.Rows[grid.NewRowIndex].Visible);
                ExGridView.GridFilter(grid, "");
                grid.SelectAll();
                ExGridView.RemoveAllSelected(grid);
                Assert.Equal(1, grid.RowCount);
            }
        }
    }

    public class DialogTests
    {
        /// <summary>
        /// Presses 确定 after checking that it stands left of 取消 and both inside the dialog.
        /// </summary>
        private static void PressOkInsideFrame(Form f)
        {
            // Layout check: OK ends before Cancel begins, and Cancel's right edge fits inside its
            // parent's client width.
            Button ok = (Button)f.AcceptButton;
            Button cancel = (Button)f.CancelButton;
            Assert.True(ok.Right < cancel.Left && cancel.Right <= cancel.Parent.ClientSize.Width, ok.Bounds + " " + cancel.Bounds);
            ok.PerformClick();
        }

        [Fact]
        public void SelectSingleOpensOnThePreviousChoice()
        {
            List<Fruit> fruits = new List<Fruit> { new Fruit { Name = "梨" }, new Fruit { Name = "桃" }, new Fruit { Name = "杏" } };
            Fruit chosen = null;
            // The fourth argument preselects that object, so pressing OK at once returns it.
            Ui.Answer<SelectBaseFm>(() => chosen = SelectForm.SelectSingle("选择", fruits, null, fruits[1]), PressOkInsideFrame);
            Assert.Same(fruits[1], chosen);

            // An initial object not in the list leaves the first row selected, and the list itself
            // is not changed.
            Ui.Answer<SelectBaseFm>(() => chosen = SelectForm.SelectSingle("选择", fruits, null, new Fruit { Name = "外来" }), f => ((Button)f.AcceptButton).PerformClick());
            Assert.Same(fruits[0], chosen);
            Assert.Equal(new[] { "梨", "桃", "杏" }, fruits.Select(f => f.Name));

            // Cancel returns null.
            Ui.Answer<SelectBaseFm>(() => chosen = SelectForm.SelectSingle(fruits), f => ((Button)f.CancelButton).PerformClick());
            Assert.Null(chosen);

            string text = null;
            // The string form preselects "二" and returns it on OK.
            Ui.Answer<SelectBaseFm>(() => text = SelectForm.SelectSingleString("选择", "值", new[] { "一", "二" }, null, "二"), f => ((Button)f.AcceptButton).PerformClick());
            Assert.Equal("二", text);
        }

        [Fact]
        public void SelectSingleOnAnEmptyListCannotBeConfirmed()
        {
            Fruit chosen = new Fruit();
            // On an empty list OK is disabled, so only Cancel can close the dialog, giving null.
            Ui.Answer<SelectBaseFm>(() => chosen = SelectForm.SelectSingle(new List<Fruit>()), f =>
            {
                Assert.False(((Button)f.AcceptButton).Enabled);
                ((Button)f.CancelButton).PerformClick();
            });
            Assert.Null(chosen);
        }

        [Fact]
        public void SelectMultiReturnsTheCheckedRows()
        {
            List<Fruit> fruits = new List<Fruit> { new Fruit { Name = "梨" }, new Fruit { Name = "桃" }, new Fruit { Name = "杏" } };
            IList<Fruit> chosen = null;
            // Rows wrap each item in CheckSelectEty, with fruits[0] starting checked. Checking row
            // 2 adds the third item, and the result keeps list order.
            Ui.Answer<SelectBaseFm>(() => chosen = SelectForm.SelectMulti("多选", fruits, null, new[] { fruits[0] }), f =>
            {
                DataGridView grid = Ui.Find<DataGridView>(f, g => true);
                ((CheckSelectEty<Fruit>)grid.Rows[2].DataBoundItem).IsChecked = true;
                Assert.Equal("杏", grid.Rows[2].Cells["Name"].Value);
                Assert.Equal(new[] { "选择", "名称" }, grid.Columns.Cast<DataGridViewColumn>().Where(c => c.Visible).Select(c => c.HeaderText));
                PressOkInsideFrame(f);
            });
            Assert.Equal(new[] { "梨", "杏" }, chosen.Select(c => c.Name));
            Ui.Answer<SelectBaseFm>(() => chosen = SelectForm.SelectMulti(fruits), f => ((Button)f.CancelButton).PerformClick());
            Assert.Null(chosen);
        }

        [Fact]
        public void ListsTextAndProgressAreShown()
        {
            // The second argument becomes the window title, and each string fills one row.
            Ui.Answer<ShowListForm>(() => ShowListForm.ShowValueList((IList<string>)new List<string> { "一", "二" }, "列表"), f =>
            {
                DataGridView grid = Ui.Find<DataGridView>(f, g => true);
                Assert.Equal("列表", f.Text);
                Assert.Equal("二", grid.Rows[1].Cells[0].Value);
                f.Close();
            });
            Ui.Answer<ShowListForm>(() => ShowListForm.ShowList((System.Collections.IList)new List<Fruit> { new Fruit { Name = "梨" } }, "对象"), f =>
            {
                Assert.Equal("梨", Ui.Find<DataGridView>(f, g => true).Rows[0].Cells["Name"].Value);
                f.Close();
            });
            Ui.Answer<ShowStrFm>(() => ExDbg.ShowStr("长文本\r\n第二行"), f =>
            {
                Assert.Equal("调试", f.Text);
                Assert.Contains("第二行", Ui.Find<TextBox>(f, t => true).Text);
                f.Close();
            });

            // Opens a modeless form titled with the current and total counts. Reaching the total
            // hides it.
            ShowProgressFm.ShowProgress("导入", 3, 10);
            ShowProgressFm shown = Application.OpenForms.OfType<ShowProgressFm>().Single();
            Assert.Equal("导入 -- 3/10", shown.Text);
            ShowProgressFm.ShowProgress("导入", 10, 10);
            Assert.False(shown.Visible);
        }

        [Fact]
        public void SetUrlFormTestsThroughItsDelegate()
        {
            using (SetUrlForm form = new SetUrlForm())
            {
                // The Test button stays disabled until a Test delegate is set. Pressing it passes
                // the current Value and reports through a message box.
                form.SetObject = "服务地址";
                form.Value = "http://127.0.0.1/a.asmx";
                Button test = Ui.Find<Button>(form, b => b.Name == "btTest");
                Assert.False(test.Enabled);
                string tested = null;
                form.Test = url => { tested = url; return true; };
                Assert.True(test.Enabled);
                form.Show();
                Ui.AnswerMessageBox(test.PerformClick, DialogResult.OK);
                Assert.Equal("http://127.0.0.1/a.asmx", tested);
                Assert.Equal("设置 服务地址", form.Text);
            }
        }

        [Fact]
        public void HandyTextBoxSelectsLooksUpAndShowsValues()
        {
            using (Form form = new Form())
            {
                HandyTextBox box = new HandyTextBox();
                form.Controls.Add(box);
                List<object> changes = new List<object>();
                box.EvtValueChange += (s, e) => changes.Add(e.Value);
                // The key text is the value in square brackets, or empty for null.
                box.EvtGetKeyStr += (s, e) => e.KeyStr = e.Value == null ? "" : "[" + e.Value + "]";
                box.EvtSelect += (s, e) => e.Value = "选中";
                box.EvtBlurrySelect += (s, e) => e.Value = e.KeyStr == "模糊" ? "找到" : null;

                // Ui.Call invokes the protected handler. F4 raises EvtSelect, and EvtGetKeyStr
                // then turns the chosen value into the Text "[选中]".
                Ui.Call(box, "OnKeyDown", new KeyEventArgs(Keys.F4));
                Assert.Equal("选中", box.Value);
                Assert.Equal("[选中]", box.Text);

                box.Text = "模糊";
                // Leaving with typed text raises EvtBlurrySelect with that text as KeyStr, and
                // "模糊" finds "找到".
                Ui.Call(box, "OnLeave", EventArgs.Empty);
                Assert.Equal("找到", box.Value);

                box.Text = "";
                // Empty text clears Value to null, which also counts as a change, so three changes
                // are recorded.
                Ui.Call(box, "OnLeave", EventArgs.Empty);
                Assert.Null(box.Value);
                Assert.Equal(new object[] { "选中", "找到", null }, changes);

                box.Text = "没有";
                // When the lookup finds nothing, a message box appears and Value stays null.
                Ui.AnswerMessageBox(() => Ui.Call(box, "OnLeave", EventArgs.Empty), DialogResult.OK);
                Assert.Null(box.Value);
            }
        }
    }
}
