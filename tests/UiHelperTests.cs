/*
 * Exercises the file, path, message-box, control, MDI, cross-thread and caller-check helpers, one
 * fact each. Each test drives a helper directly and asserts on its result or side effect. Any
 * modal message box is answered by Ui.AnswerMessageBox from the message loop's idle time, so none
 * of these tests wait for a user.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorsaRen.Ctl;
using TorsaRen.Develop;
using TorsaRen.Extend;
using Xunit;

namespace TorsaRen.Tests
{
    /// <summary>
    /// OnlyTheOwnerMayCall uses this class to show that AssertCaller in Secret lets calls from
    /// FileAndUiHelperTests through and rejects calls from any other type.
    /// </summary>
    public class OwnedByTests : BeHeld
    {
        public OwnedByTests() : base(typeof(FileAndUiHelperTests)) { }

        public int Secret()
        {
            AssertCaller();
            return 42;
        }
    }

    public class Outsider
    {
        /// <summary>
        /// A caller outside FileAndUiHelperTests, so that Secret's caller check throws.
        /// </summary>
        public static int Ask(OwnedByTests owned) { return owned.Secret(); }
    }

    public class MdiChild : Form { }

    public class FileAndUiHelperTests
    {
        [Fact]
        public void FilesAreWrittenReadListedAndNamed()
        {
            string dir = Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N"));
            string file = Path.Combine(dir, "sub", "note.txt");
            // The path's "sub" folder does not exist yet, so WriteStrToFile is expected to create
            // it. The two lines are split by CRLF and must come back as two separate lines.
            Assert.True(ExIO.WriteStrToFile(file, "一\r\n二"));
            Assert.True(ExIO.FileExist(file));
            Assert.Equal(new[] { "一", "二" }, ExIO.EachTextFileLine(file));
            File.WriteAllText(Path.Combine(dir, "top.log"), "");
            IList<FileInfo> files = new List<FileInfo>();
            // ListFiles is expected to recurse: note.txt lies in "sub" and top.log at the top
            // level, and both are collected.
            ExIO.ListFiles(new DirectoryInfo(dir), files);
            Assert.Equal(new[] { "note.txt", "top.log" }, files.Select(f => f.Name).OrderBy(n => n));
            Assert.Equal("note", ExIO.GetNameFromFileName(file));
            Assert.Equal(".txt", ExIO.GetExtFromFileName(file));
            Assert.Equal("a" + Path.DirectorySeparatorChar, ExIO.GetFormatDir("a"));
            Assert.False(ExIO.FileExist(Path.Combine(dir, "none")));
            // The extension is given without its dot here and with it on the next line; both forms
            // must produce ".cfg". The backslash check assumes Windows path separators.
            Assert.EndsWith(".cfg", ExApp.GetAssistFileName("conf", "cfg"));
            Assert.Contains("\\conf\\", ExApp.GetAssistFileName("conf", ".cfg"));
        }

        [Fact]
        public void MessagesAndConfirmationsAreAnswered()
        {
            bool answer = false;
            Ui.AnswerMessageBox(() => answer = ExUI.confirm("是否删除？"), DialogResult.Yes);
            Assert.True(answer);
            Ui.AnswerMessageBox(() => answer = ExUI.confirm("删除"), DialogResult.Cancel);
            Assert.False(answer);
            Ui.AnswerMessageBox(() => Assert.Equal(DialogResult.No, ExUI.confirmYesNoCancel("保存？")), DialogResult.No);
            Ui.AnswerMessageBox(() => ExUI.showExceptioInfo("标题", new Exception("外", new Exception("内"))), DialogResult.OK);
            Ui.AnswerMessageBox(() => answer = ExDbg.ImitateMethod("保存"), DialogResult.Yes);
            Assert.True(answer);
            // GetExecuteInfo is expected to name its caller as "Class.Method".
            Assert.Equal("FileAndUiHelperTests.MessagesAndConfirmationsAreAnswered", ExDbg.GetExecuteInfo());
        }

        [Fact]
        public void ControlHelpersFindFormsParentsAndTabs()
        {
            using (Form form = new Form())
            {
                Panel panel = new Panel();
                TextBox first = new TextBox { Left = 10, Top = 10 };
                TextBox second = new TextBox { Left = 10, Top = 40 };
                TextBox third = new TextBox { Left = 200, Top = 10 };
                // The controls are added in reverse order, so the tab order cannot simply follow
                // insertion order. SetTabIndex is expected to sort by Left and then Top: first
                // (10,10), second (10,40), third (200,10). Sorting by Top first would have put
                // third before second.
                panel.Controls.AddRange(new Control[] { third, second, first });
                form.Controls.Add(panel);
                form.Show();
                Assert.Same(form, second.GetControlParentForm());
                Assert.True(ExCtls.ParentOf(second, form));
                Assert.False(ExCtls.ParentOf(form, panel));
                ExCtls.SetTabIndex(panel.Controls);
                Assert.Equal(new[] { first, second, third }, panel.Controls.Cast<Control>().OrderBy(c => c.TabIndex));
                first.Focus();
                ExCtls.ToNextTab(first, panel.Controls);
                Assert.True(second.Focused);
                // From the last control in tab order, ToNextTab wraps around to the first.
                ExCtls.ToNextTab(third, panel.Controls);
                Assert.True(first.Focused);

                int clicks = 0;
                ToolStripButton button = new ToolStripButton();
                button.Click += (s, e) => clicks++;
                button.ControlClick();
                button.Enabled = false;
                // The second click is on a disabled button, so only one click may be counted.
                button.ControlClick();
                Assert.Equal(1, clicks);
            }
        }

        [Fact]
        public void MdiChildIsOpenedOnceAndReused()
        {
            using (Form parent = new Form { IsMdiContainer = true })
            {
                parent.Show();
                MdiChild child = ExWinFm.GetSinglerMdiChildFm<MdiChild>(parent);
                Assert.Same(parent, child.MdiParent);
                // Passing the child rather than the parent must still return the same single
                // instance.
                Assert.Same(child, ExWinFm.GetSinglerMdiChildFm<MdiChild>(child));
                Assert.Same(child, ExWinFm.GetSinglerMdiChildFm(parent, typeof(MdiChild)));
                Assert.Same(parent, ExWinFm.FindMdiParent(child));
                // MdiChild derives from Form, but asking for typeof(Form) must find nothing.
                Assert.Null(ExWinFm.FindShowMdiChild(parent, typeof(Form)));
                Assert.Throws<Exception>(() => ExWinFm.GetSinglerMdiChildFm(parent, typeof(AnimalDict)));
            }
        }

        [Fact]
        public void FormIsRenewedFromAnotherThread()
        {
            using (Form form = new Form())
            {
                form.Show();
                int uiThread = Thread.CurrentThread.ManagedThreadId;
                Func<string, string> renew = text => { form.Text = text; return text + Thread.CurrentThread.ManagedThreadId; };
                IAsynchronousRenewForm renewer = new AsynchronousRenewForm(form, renew);
                object result = null;
                Thread worker = new Thread(() => result = renewer.AsynchronousRenew("更新"));
                worker.Start();
                while (worker.IsAlive) Application.DoEvents();
                Assert.Equal("更新" + uiThread, result);
                Assert.Equal("更新", form.Text);
            }
        }

        [Fact]
        public void OnlyTheOwnerMayCall()
        {
            OwnedByTests owned = new OwnedByTests();
            Assert.Equal(42, owned.Secret());
            // Assert.Throws matches the exact type, so the check must throw a plain Exception.
            Exception e = Assert.Throws<Exception>(() => Outsider.Ask(owned));
            Assert.Contains("不可以调用", e.Message);
            Assert.Contains(typeof(FileAndUiHelperTests).FullName, e.Message);
        }
    }
}
