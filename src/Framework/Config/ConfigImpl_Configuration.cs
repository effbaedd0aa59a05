/*
 * Reads and writes string settings in the application's configuration file through
 * System.Configuration. Each section is treated as an AppSettingsSection, and values can
 * optionally be hex-encoded. The constructor opens the exe configuration for WinForms apps, or the
 * web configuration at the site root otherwise. The typed and defaulting reads inherited from
 * EmptyConfig all route through these ReadString and WriteString overrides. Deleting sections or
 * items does nothing.
 */
using System.Configuration;

using TorsaRen;
using TorsaRen.Extend;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// 基于Configuration配置文件的配置读写
    /// </summary>
    public class ConfigImpl_Configuration : EmptyConfig
    {
        /// <summary>
        /// When true, values are stored through GetHexStr and read back through HexStrToString, so
        /// reads must use the same setting that was used for writing.
        /// </summary>
        private bool ValueEncode;
        /// <summary>
        /// Opened once in the constructor; every successful write saves the whole file through this
        /// object.
        /// </summary>
        Configuration config;

        /// <summary>
        /// 利用Configuration的配置文件到变量的对象
        /// </summary>
        /// <param name="ValueEncode">是否启用Vlaue的编码</param>
        public ConfigImpl_Configuration(bool ValueEncode)
        {
            this.ValueEncode = ValueEncode;
            if (ExApp.IsWinFormApp())
            {
                config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            }
            else
            {
                config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");
            }
        }

        /// <summary>
        /// 写字符串
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">值</param>
        public override bool WriteString(string Section, string Key, string Value)
        {
            // A missing section is created as an AppSettingsSection, so writing is the only path
            // that adds sections.
            ConfigurationSection configurationSection = config.Sections[Section];
            if (configurationSection == null)
            {
                configurationSection = new AppSettingsSection();
                config.Sections.Add(Section, configurationSection);
            }
            // Sections of another type, or read-only ones, return false without saving anything.
            if( configurationSection is AppSettingsSection && !configurationSection.IsReadOnly() )
            {
                Value = this.ValueEncode ? Value.GetHexStr() : Value;
                KeyValueConfigurationElement configNode = ((AppSettingsSection)configurationSection).Settings[Key];
                if (configNode == null)
                {
                    // A new key with a null or empty value is not added, yet the file is still
                    // saved and true returned; an existing key is overwritten even with an empty
                    // value.
                    if( ! string.IsNullOrEmpty(Value) )
                    { 
                        ((AppSettingsSection)configurationSection).Settings.Add(Key, Value);
                    }
                }
                else
                {
                    configNode.Value = Value;
                }
                config.Save();
                return true;
            }
            return false;
        }
        /// <summary>
        /// 读字符串。如果没有此配置项，就返回null
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <returns>读取到指定配置项的值</returns>
        public override string ReadString(string Section, string Key)
        {
            // Null is returned for a missing section, a section that is not appSettings, or a
            // missing key. EmptyConfig treats this null as absent and writes the default value
            // back.
            ConfigurationSection configurationSection = config.Sections[Section];
            if (configurationSection == null)
            {
                return null;
            }

            AppSettingsSection appSettingsSection = configurationSection as AppSettingsSection;
            if (appSettingsSection == null)
            {
                return null;
            }
            KeyValueConfigurationElement configNode = appSettingsSection.Settings[Key];
            if (configNode == null)
            {
                return null;
            }
            if (!this.ValueEncode)
            {
                return configNode.Value;
            }
            return configNode.Value.HexStrToString();
        }
        /// <summary>
        /// 删除所有配置项（不做任何操作）
        /// </summary>
        /// <param name="Section">Section</param>
        public override void DeleteSection(string Section)
        { 
        }
        /// <summary>
        /// 删除某一指定配置项（不做任何操作）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        public override void DeleteItem(string Section, string Key)
        { 
        }
    }
}
