/*
 * Contract for a configuration store addressed by section and key. Typed reads take a default
 * value, typed writes set a value, Exist tests for a key, and single items or whole sections can
 * be deleted.
 */
using System;

namespace TorsaRen.Framework.Config
{
    public interface IConfig
    {
        void DeleteSection(string section);
        void DeleteItem(string section, string key);
        bool Exist(string section, string key);

        Int64 ReadInt64(string section, string key, Int64 defValue);
        Int32 ReadInt32(string section, string key, Int32 defValue);
        Boolean ReadBoolean(string section, string key, Boolean defValue);

        void WriteInt64(string section, string key, Int64 value);
        void WriteInt32(string section, string key, Int32 value);
        void WriteBoolean(string section, string key, Boolean value);

        String ReadString(string section, string key);
        String ReadString(string section, string key, string defValue);
        /// <summary>
        /// Of all the writes, only WriteString returns a result, as a bool; the typed writes return
        /// nothing.
        /// </summary>
        bool WriteString(string section, string key, string value);
    }
}
