/*
 * Checks that window state survives between form instances through a config store, and that the
 * log writers format, count and filter their entries. FormRem and FormRemSplitContainer attach to
 * a shown form and apply saved values at once. New values are written by the time the form closes.
 * So each test shows a first form, changes it, closes it, then builds a second form on the same
 * store. The log tests write to a fresh temp file each and check both the file text and the
 * per-level counts the log keeps.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using TorsaRen.CtlExtend;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.Log;
using Xunit;

namespace TorsaRen.Tests
{
    /// <summary>
    /// A split container fills the form and a three-item combo sits in its first panel. Manual
    /// start position stops Windows from placing the form itself, so a restored Location shows
    /// unchanged.
    /// </summary>
    public class RememberedForm : Form
    {
        public SplitContainer Split = new SplitContainer { Name = "Split", Dock = DockStyle.Fill };
        public ComboBox Combo = new ComboBox { Name = "Combo" };

        public RememberedForm()
        {
            StartPosition = FormStartPosition.Manual;
            Controls.Add(Split);
            Split.Panel1.Controls.Add(Combo);
            Combo.Items.AddRange(new object[] { "甲", "乙", "丙" });
        }
    }

    public class FormStateTests
    {
        private static IConfig NewXmlConfig()
        {
            // A new GUID-named XML file per call, so tests do not share saved state.
            return new ConfigImpl_XML(Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N") + ".xml"), false);
        }

        [Fact]
        public void FormPlaceAndSizeAreRestored()
        {
            IConfig cfg = NewXmlConfig();
            using (RememberedForm first = new RememberedForm())
            {
                // The form is shown before FormRem attaches, and the place and size are changed
                // afterwards, so the stored values are the ones set at close.
                first.Show();
                // The FormRem reference is discarded at once, yet its saving still happens when
                // the form closes.
                new FormRem(first, cfg);
                first.Location = new Point(40, 50);
                first.Size = new Size(420, 330);
                first.Close();
            }
            using (RememberedForm second = new RememberedForm())
            {
                second.Show();
                new FormRem(second, cfg);
                Assert.Equal(new Point(40, 50), second.Location);
                Assert.Equal(new Size(420, 330), second.Size);
                // The entry is named by the MD5 of the form's type name, the same in every run.
                Assert.Equal("D3EC971600E4DED273C843C3F69BE683", FormRem.DefGetFmIdentify(second));
            }
            // A different section name finds no saved entry, so this form keeps the Location it
            // was given.
            using (RememberedForm other = new RememberedForm { Location = new Point(5, 6) })
            {
                other.Show();
                new FormRem(other, cfg, "另一段");
                Assert.Equal(new Point(5, 6), other.Location);
            }
        }

        [Fact]
        public void SplitterDistanceAndComboChoiceAreRestored()
        {
            IConfig cfg = NewXmlConfig();
            // Both forms get the same size, so the saved distance of 123 fits the splitter's range
            // each time.
            using (RememberedForm first = new RememberedForm { Size = new Size(400, 300) })
            {
                first.Show();
                new FormRemSplitContainer(first.Split, cfg, null);
                first.Split.SplitterDistance = 123;
                first.Combo.SelectedIndex = 2;
                // The combo choice is saved by an explicit call, not on close.
                ControlRem.SaveComboBoxSelectedIndex(cfg, first.Combo);
                first.Close();
            }
            using (RememberedForm second = new RememberedForm { Size = new Size(400, 300) })
            {
                second.Show();
                new FormRemSplitContainer(second.Split, cfg, null);
                Assert.Equal(123, second.Split.SplitterDistance);
                ControlRem.LoadComboBoxSelectedIndex(cfg, second.Combo);
                Assert.Equal(2, second.Combo.SelectedIndex);
                second.Combo.Items.RemoveAt(2);
                // With the third item removed, the saved index 2 is out of range, and even with
                // the extra argument 0 the combo ends with no selection (-1).
                ControlRem.LoadComboBoxSelectedIndex(cfg, second.Combo, 0);
                Assert.Equal(-1, second.Combo.SelectedIndex);
            }
            // A key past 50 characters ends in the MD5 of its tail, the same in every run.
            Panel outer = new Panel { Name = "OuterPanelWithAVeryLongNames" };
            outer.Controls.Add(new ComboBox { Name = "ComboBoxWithALongName" });
            // The readable part keeps the first ten characters of the parent name before the hash.
            Assert.Equal("ComboBoxWithALongName_OuterPanel3809328EAEE854C9", ControlRem.GetControlHashCode(outer.Controls[0]));
        }

        /// <summary>
        /// Runs as a started WinForms program has it: the working folder is the exe's folder, and
        /// the base folder is the same with a trailing separator.
        /// </summary>
        [Fact]
        public void AppConfigStoreInWinFormsProcess()
        {
            // The working folder is process-wide, so it is saved here and put back in finally to
            // keep it from leaking into other tests.
            string dir = Environment.CurrentDirectory;
            string exeDir = Path.GetDirectoryName(typeof(FormStateTests).Assembly.Location);
            Environment.CurrentDirectory = exeDir;
            // The separate domain gets the exe folder as its base and the current config file, so
            // the store sees the settings a started program would.
            AppDomain program = AppDomain.CreateDomain("program", null, new AppDomainSetup {
                ApplicationBase = exeDir + Path.DirectorySeparatorChar, ConfigurationFile = AppDomain.CurrentDomain.SetupInformation.ConfigurationFile });
            try
            {
                // DoCallBack takes a static method that captures no state, which is why the body
                // lives in UseAppConfigStore.
                program.DoCallBack(UseAppConfigStore);
            }
            finally
            {
                AppDomain.Unload(program);
                Environment.CurrentDirectory = dir;
            }
        }

        /// <summary>
        /// Writes two keys through one store and reads them back through a new instance, so the
        /// values must outlast the first object. A missing key or section reads as null.
        /// </summary>
        private static void UseAppConfigStore()
        {
            ConfigImpl_Configuration cfg = new ConfigImpl_Configuration(true);
            Assert.True(cfg.WriteString("TorsaRenTest", "名称", "值一"));
            Assert.True(cfg.WriteString("TorsaRenTest", "Other", "值二"));
            ConfigImpl_Configuration again = new ConfigImpl_Configuration(true);
            Assert.Equal("值一", again.ReadString("TorsaRenTest", "名称"));
            Assert.Equal("值二", again.ReadString("TorsaRenTest", "Other"));
            Assert.Null(again.ReadString("TorsaRenTest", "没有"));
            Assert.Null(again.ReadString("没有段", "名称"));
        }
    }

    public class LogTests
    {
        private static string TempLog()
        {
            // The log sits in a fresh GUID folder that does not exist yet, so the log has to
            // create it.
            return Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N"), "log.txt");
        }

        [Fact]
        public void TextLogWritesCountsAndFiltersByLevel()
        {
            string file = TempLog();
            // Minimum level Warn, and push time 0 writes each accepted entry to the file at once.
            SimpleLog2Text log = new SimpleLog2Text(file, false, 0, LogLevel.Warn);
            ISimpleLog ilog = log;
            ilog.Start();
            // Info is below Warn, so nothing is written and the file is not even created yet.
            log.WriteInfo("不写");
            Assert.False(File.Exists(file));
            log.WriteWarn("警告一");
            log.WriteError("错误一");
            log.WriteFatal("源", new Exception("外", new Exception("内")));
            log.WriteStr("原文");
            // ReadShared opens with ReadWrite sharing, so the file can be read while the log still
            // holds it open.
            Assert.Contains("警告一", ReadShared(file));
            // End writes an "End: " line and closes the file.
            log.End();
            string text = File.ReadAllText(file);
            Assert.Contains("[Warn] 警告一", text);
            Assert.Contains("Source: 源 Message: 外", text);
            Assert.Contains("InnerException : 内", text);
            Assert.Contains("End: ", text);
            Assert.DoesNotContain("不写", text);
            // Counts include only entries that passed the level filter, so the dropped Info stays
            // 0.
            Assert.Equal(0, ilog.Count[LogLevel.Info]);
            Assert.Equal(1, ilog.Count[LogLevel.Warn]);
            Assert.Equal(1, ilog.Count[LogLevel.Fatal]);
            // Writing after End does not throw. The text is added with a notice about the closed
            // log, and earlier content stays in the file.
            log.WriteError("关后");
            log.End();
            Assert.Contains("后还试图向其写以下内容", File.ReadAllText(file));
            Assert.Contains("警告一", File.ReadAllText(file));
        }

        private static string ReadShared(string file)
        {
            using (FileStream s = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (StreamReader r = new StreamReader(s))
            {
                return r.ReadToEnd();
            }
        }

        [Fact]
        public void TimedPushFlushesOnTheTimer()
        {
            string file = TempLog();
            // The timer flag is on with a 50 ms push time, so the entry waits in memory until a
            // tick writes it.
            SimpleLog2Text log = new SimpleLog2Text(file, true, 50, LogLevel.All);
            log.WriteInfo("定时");
            // Polls up to 40 times at 20 ms, pumping messages so a message-loop timer can fire.
            for (int i = 0; i < 40 && !ReadShared(file).Contains("定时"); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.Contains("定时", ReadShared(file));
            log.Dispose();
        }

        [Fact]
        public void ThreadSafeLogTakesWritesFromManyThreads()
        {
            string file = TempLog();
            // Four threads each write 25 Info lines, 100 in all, into one log.
            SimpleLog2ThreadSafeText log = new SimpleLog2ThreadSafeText(file, false, 100, LogLevel.Info);
            Thread[] threads = Enumerable.Range(0, 4).Select(t => new Thread(() =>
            {
                for (int i = 0; i < 25; i++) log.WriteInfo("线程" + t + "-" + i);
            })).ToArray();
            foreach (Thread t in threads) t.Start();
            foreach (Thread t in threads) t.Join();
            // IgnoreInfo drops later Info writes, so both the file lines and the count stay at
            // 100.
            log.IgnoreInfo = true;
            log.WriteInfo("线程略过");
            log.End();
            Assert.Equal(100, File.ReadAllLines(file).Count(l => l.Contains("线程")));
            Assert.Equal(100, log.Count[LogLevel.Info]);
            // Push time 0 writes at once, with no timer.
            file = TempLog();
            using (SimpleLog2ThreadSafeText immediate = new SimpleLog2ThreadSafeText(file, false, 0, LogLevel.Info))
            {
                immediate.WriteInfo("立即");
                Assert.Contains("立即", ReadShared(file));
            }
        }

        [Fact]
        public void ConsoleAndEmptyLogs()
        {
            // Console output is redirected to a StringWriter and restored in finally.
            TextWriter old = Console.Out;
            StringWriter output = new StringWriter();
            Console.SetOut(output);
            try
            {
                // Level Error lets Error and Fatal through. Warn is neither written nor counted.
                ISimpleLog log = new SimpleLog2Console(LogLevel.Error);
                log.WriteWarn("略过");
                log.WriteError("出错");
                // Given only an exception, the fatal entry still prints its message.
                log.WriteFatal(new Exception("致命"));
                Assert.Equal(1, log.Count[LogLevel.Error]);
                Assert.Equal(0, log.Count[LogLevel.Warn]);
            }
            finally
            {
                Console.SetOut(old);
            }
            Assert.Contains("[Error] 出错", output.ToString());
            Assert.Contains("Message: 致命", output.ToString());
            Assert.DoesNotContain("略过", output.ToString());

            // EmptyLog accepts writes but records and counts nothing.
            ISimpleLog empty = new EmptyLog();
            empty.WriteError("无");
            Assert.Equal(0, empty.Count[LogLevel.Error]);
        }
    }
}
