/*
 * Runs one shared contract check, CheckStore, against each IConfig store: database, INI with and
 * without encoding, and XML with and without encoding. Each test then adds cases for its own
 * store: section and item listing and separate tables for the database, the 4000 character limit
 * and a missing folder for IniFile, a web service URL kept in INI, and recovery from a broken or
 * locked XML file. TempFile gives each case a path inside a new, uniquely named folder.
 */
using System;
using System.IO;
using System.Linq;
using TorsaRen.Framework.Config;
using TorsaRen.Extend.Net;
using Xunit;

namespace TorsaRen.Tests
{
    public class ConfigTests
    {
        private static string TempFile(string ext)
        {
            // The Guid folder is not created here, so a store must make it itself; IniFile used
            // directly on such a path is expected to fail to write.
            return Path.Combine(Path.GetTempPath(), "torsaren-" + Guid.NewGuid().ToString("N"), "cfg" + ext);
        }

        /// <summary>
        /// The IConfig contract every store keeps: typed reads write a missing key's default back,
        /// keys are trimmed, values over 4000 characters are refused.
        /// </summary>
        private static void CheckStore(IConfig cfg)
        {
            Assert.Equal(7, cfg.ReadInt32("窗体", "宽度", 7));
            Assert.True(cfg.Exist("窗体", "宽度"));
            Assert.Equal("7", cfg.ReadString("窗体", " 宽度 "));
            // 1L << 40 is 1099511627776, beyond Int32 range, so the round trip exercises the
            // 64-bit path.
            cfg.WriteInt64("窗体", "大数", 1L << 40);
            Assert.Equal(1L << 40, cfg.ReadInt64("窗体", "大数", 0));
            Assert.True(cfg.ReadBoolean("选项", "显示", true));
            cfg.WriteBoolean("选项", "显示", false);
            Assert.False(cfg.ReadBoolean("选项", "显示", true));
            // The value contains '=' and ';', which must come back unchanged.
            Assert.True(cfg.WriteString("选项", "名称", "甲=乙;丙"));
            Assert.Equal("甲=乙;丙", cfg.ReadString("选项", "名称"));
            Assert.Equal("默认", cfg.ReadString("选项", "没有", "默认"));
            // This read passes no default yet returns 默认, showing the string read above stored its
            // default too.
            Assert.Equal("默认", cfg.ReadString("选项", "没有"));
            // 4001 characters is one over the limit: the write returns false and nothing is
            // stored.
            Assert.False(cfg.WriteString("选项", "长", new string('x', 4001)));
            Assert.Null(cfg.ReadString("选项", "长"));
        }

        [Fact]
        public void DatabaseStore()
        {
            var provider = TestDb.NewProvider();
            ConfigImpl_DB cfg = new ConfigImpl_DB(provider);
            CheckStore(cfg);
            // Only the two sections used by CheckStore exist.
            Assert.Equal(new[] { "窗体", "选项" }, cfg.GetSections().OrderBy(s => s));
            Assert.Contains("名称", cfg.GetItems("选项"));
            Assert.Equal("7", cfg.ReadString("窗体", "宽度".ToUpper()));
            cfg.DeleteItem("选项", "名称");
            Assert.False(cfg.Exist("选项", "名称"));
            cfg.DeleteSection("窗体");
            Assert.DoesNotContain("窗体", cfg.GetSections());
            // A store on another table sees none of the default table's keys, while a new instance
            // on the default table still reads the Boolean written earlier as "False".
            ConfigImpl_DB other = new ConfigImpl_DB(provider, "TOtherConfig");
            Assert.Null(other.ReadString("选项", "显示"));
            Assert.Equal("False", new ConfigImpl_DB(provider).ReadString("选项", "显示"));
        }

        [Fact]
        public void IniStoreThroughKernel32StandIn()
        {
            string file = TempFile(".ini");
            CheckStore(new ConfigImpl_Ini(file, false));
            Assert.Equal("7", new ConfigImpl_Ini(file, false).ReadString("窗体", "宽度"));
            IniFile ini = new IniFile(file);
            // Exactly 4000 characters is accepted and reads back at full length.
            Assert.True(ini.WriteValue("选项", "满", new string('x', 4000)));
            Assert.Equal(4000, ini.ReadValue("选项", "满").Length);
            Assert.False(new IniFile(TempFile(".ini")).WriteValue("选项", "名称", "无目录"));

            string encoded = TempFile(".ini");
            CheckStore(new ConfigImpl_Ini(encoded, true));
            // With encoding on, the section name must not appear in the file's text, yet a new
            // instance still decodes the value.
            Assert.DoesNotContain("选项", File.ReadAllText(encoded));
            Assert.Equal("甲=乙;丙", new ConfigImpl_Ini(encoded, true).ReadString("选项", "名称"));
        }

        [Fact]
        public void WebServiceUrlInIni()
        {
            string file = TempFile(".ini");
            // The constructor's URL applies while the file has none; a URL that has been set is
            // persisted, so a later instance with a different default reads the stored one.
            Assert.Equal("http://localhost/ws.asmx", new WebServiceUrlConfig_Ini(file, "站点", "http://localhost/ws.asmx").Url);
            new WebServiceUrlConfig_Ini(file, "站点", "x").Url = "http://127.0.0.1/b.asmx";
            Assert.Equal("http://127.0.0.1/b.asmx", new WebServiceUrlConfig_Ini(file, "站点", "x").Url);
        }

        [Fact]
        public void XmlStoreSurvivesNewInstanceAndReplacesBrokenFile()
        {
            string file = TempFile(".xml");
            CheckStore(new ConfigImpl_XML(file, false));
            Assert.Equal("甲=乙;丙", new ConfigImpl_XML(file, false).ReadString("选项", "名称"));
            string encoded = TempFile(".xml");
            CheckStore(new ConfigImpl_XML(encoded, true));
            Assert.Equal("甲=乙;丙", new ConfigImpl_XML(encoded, true).ReadString("选项", "名称"));

            // An unparsable file is expected to load as an empty store rather than throw, and the
            // next write saves a valid file.
            File.WriteAllText(file, "<broken");
            ConfigImpl_XML replaced = new ConfigImpl_XML(file, false);
            Assert.Null(replaced.ReadString("选项", "名称"));
            replaced.WriteString("选项", "名称", "新");
            Assert.Equal("新", new ConfigImpl_XML(file, false).ReadString("选项", "名称"));
            // A locked file is not taken for a broken one, so its settings are kept.
            using (new FileStream(file, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
            {
                Assert.ThrowsAny<IOException>(() => new ConfigImpl_XML(file, false));
            }
            Assert.Equal("新", new ConfigImpl_XML(file, false).ReadString("选项", "名称"));
            // A key named like a later section is not taken for that section.
            ConfigImpl_XML sections = new ConfigImpl_XML(file, false);
            // Key 乙 is written into section 甲 after section 乙 already exists.
            sections.WriteString("甲", "X", "0");
            sections.WriteString("乙", "K", "2");
            sections.WriteString("甲", "乙", "1");
            Assert.Equal("2", new ConfigImpl_XML(file, false).ReadString("乙", "K"));
        }
    }
}
