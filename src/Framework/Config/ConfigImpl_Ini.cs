/*
 * Stores configuration strings in an INI file and can hex-encode section, key and value with
 * ExConvertHex. Names pass through cConfig.ArrangeKey before any encoding, so reads and writes use
 * the same normalised form.
 */
using TorsaRen.Extend;


namespace TorsaRen.Framework.Config
{
    public class ConfigImpl_Ini : EmptyConfig
    {
        private IniFile IniFile;
        private bool Encode;
        public ConfigImpl_Ini(string FileName, bool Encode)
        {
            this.Encode = Encode;
            // Creates the folder up front; the result is ignored.
            ExIO.makeReadyDir(FileName);
            IniFile = new IniFile(FileName);
        }
        string section;
        protected string Section
        {
            get { return section; }
            // Caches the encoded section and recomputes it only when the normalised name changes,
            // since ReadString and WriteString set it on every call.
            set
            {
                value = cConfig.ArrangeKey(value);
                if (section == value) return;
                section = value;
                EncodeSection = Encode ? ExConvertHex.GetHexStr(section) : section;
            }
        }
        string EncodeSection;
        public override string ReadString(string Section, string Key)
        {
            this.Section = Section;
            Key = cConfig.ArrangeKey(Key);
            if (Encode) Key = ExConvertHex.GetHexStr(Key);
            string s = IniFile.ReadValue(EncodeSection, Key);
            // An empty or missing entry reads as null, never as an empty string.
            if (ExString.IsNullOrEmpty(s)) return null;
            if (!Encode) return s;
            else return ExConvertHex.HexStrToString(s);
        }
        public override bool WriteString(string Section, string Key, string Value)
        {
            this.Section = Section; Key = cConfig.ArrangeKey(Key);
            // Values rejected by cConfig.CheckValue are not written, and the method returns false.
            if (!cConfig.CheckValue(Value)) return false;
            if (Encode)
            {
                Key = ExConvertHex.GetHexStr(Key);
                Value = ExConvertHex.GetHexStr(Value);
            }
            return IniFile.WriteValue(EncodeSection, Key, Value);
        }
    }
}
