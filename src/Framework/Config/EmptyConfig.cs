using System;

using TorsaRen;
using TorsaRen.Extend;
using TorsaRen.Extend.Extend;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// 空的变量读写接口
    /// </summary>
    public class EmptyConfig : IConfig
    {
        /// <summary>
        /// 配置项是否存在
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <returns>如果配置项存在返回true</returns>
        public bool Exist(string Section, string Key)
        {
            // With this base ReadString returning an empty string, Exist is always true;
            // subclasses that return null for a missing key make it meaningful.
            return ReadString(Section, Key) != null;
        }
        /// <summary>
        /// 读整数（64位）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="DefValue">默认值（如果文件中没有此配置项，就覆盖写入，并返回次值）</param>
        /// <returns>读取到指定配置项的值，如果无法解析，就返回默认值</returns>
        public Int64 ReadInt64(string Section, string Key, Int64 DefValue)
        {
            string strDefValue = ReadString(Section, Key);
            // Both a missing and an empty value count as absent: the default is written back and
            // then returned.
            if (strDefValue.IsNullOrEmpty())
            {
                WriteInt64(Section, Key, DefValue);
                return DefValue;
            }
            // A value that cannot be parsed returns DefValue but is not rewritten.
            return strDefValue.TryToInt64(DefValue);
        }
        /// <summary>
        /// 读整数（32位）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="DefValue">默认值（如果文件中没有此配置项，就覆盖写入，并返回次值）</param>
        /// <returns>读取到指定配置项的值，如果无法解析，就返回默认值</returns>
        public int ReadInt32(string Section, string Key, int DefValue)
        {
            string strDefValue = ReadString(Section, Key);
            if (strDefValue.IsNullOrEmpty())
            {
                WriteInt32(Section, Key, DefValue);
                return DefValue;
            }
            return strDefValue.TryToInt32(DefValue);
        }
        /// <summary>
        /// 读布尔型（0、false都解析为假，其它解析为真）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="DefValue">默认值（如果文件中没有此配置项，就覆盖写入，并返回次值）</param>
        /// <returns>读取到指定配置项的值，如果无法解析，就返回默认值</returns>
        public bool ReadBoolean(string Section, string Key, bool DefValue)
        {
            string strDefValue = ReadString(Section, Key);
            if (strDefValue.IsNullOrEmpty())
            {
                WriteBoolean(Section, Key, DefValue);
                return DefValue;
            }
            return strDefValue.TryToBoolean(DefValue);
        }

        /// <summary>
        /// 写整数（64位）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">值</param>
        public void WriteInt64(string Section, string Key, Int64 Value)
        {
            WriteString(Section, Key, Convert.ToString(Value));
        }
        /// <summary>
        /// 写整数（32位）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">值</param>
        public void WriteInt32(string Section, string Key, int Value)
        {
            WriteString(Section, Key, Convert.ToString(Value));
        }
        /// <summary>
        /// 写布尔型（0、false都解析为假，其它解析为真）
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">值</param>
        public void WriteBoolean(string Section, string Key, bool Value)
        {
            WriteString(Section, Key, Convert.ToString(Value));
        }

        /// <summary>
        /// 读字符串。如果没有此配置项，就返回默认值
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="DefValue">默认值（如果文件中没有此配置项，就覆盖写入，并返回次值）</param>
        /// <returns>读取到指定配置项的值</returns>
        public string ReadString(string Section, string Key, string DefValue)
        {
            string RetValue = ReadString(Section, Key);
            // Only null counts as missing here, so an empty stored string is returned as is.
            if( RetValue == null )
            {
                WriteString(Section, Key, DefValue);
                return DefValue;
            }
            else
            {
                return RetValue;
            }
        }

        /// <summary>
        /// 删除所有配置项
        /// </summary>
        /// <param name="Section">Section</param>
        public virtual void DeleteSection(string Section)
        { 
        }
        /// <summary>
        /// 删除某一指定配置项
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        public virtual void DeleteItem(string Section, string Key)
        { 
        }
        /// <summary>
        /// 写字符串
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <param name="Value">值</param>
        /// <returns>如果保存成功，返回true</returns>
        public virtual bool WriteString(string Section, string Key, string Value)
        {
            return true;
        }
        /// <summary>
        /// 读字符串。如果没有此配置项，就返回空串
        /// </summary>
        /// <param name="Section">Section</param>
        /// <param name="Key">Key</param>
        /// <returns>读取到指定配置项的值</returns>
        public virtual string ReadString(string Section, string Key)
        { 
            // The base class stores nothing: reads give an empty string and writes report success.
            return "";
        }
    }
}
