using System.Runtime.InteropServices;
using System.Text;

namespace TorsaRen.Framework.Config
{
    public class IniFile
    {
        // 声明INI文件的写操作函数 WritePrivateProfileString()

        [DllImport("kernel32")]

        private static extern long WritePrivateProfileString(string section,

         string key, string val, string filePath);

        // 声明INI文件的读操作函数 GetPrivateProfileString()

        [DllImport("kernel32")]

        private static extern int GetPrivateProfileString(string section,

         string key, string def, StringBuilder retVal,

         int size, string filePath);


        public string FileName;    // INI文件名

        // 构造方法

        public IniFile(string FileName)
        {
            this.FileName = FileName;
        }

        // 写INI文件

        public bool WriteValue(string Section, string Key, string Value)
        {
            if (Value == null)
            {
                Value = "";
            }
            // Values longer than MaxValueLen characters are refused because ReadValue reads through a
            // buffer of MaxValueLen characters and the terminator and could not return them whole.
            if (Value.Length > cConfig.MaxValueLen)
            {
                return false;
            }
 
            // The API's result is passed on, so a failed write (missing folder, read-only file)
            // gives false.
            return WritePrivateProfileString(Section, Key, Value, FileName) != 0;
        }

        // 读取INI文件

        public string ReadValue(string Section, string Key)
        {
            // Missing keys come back as an empty string, the default passed to the API.
            StringBuilder temp = new StringBuilder(cConfig.MaxValueLen + 1);
            GetPrivateProfileString(Section, Key, "", temp,
             cConfig.MaxValueLen + 1, FileName);
            return temp.ToString();
        }
    }
}
