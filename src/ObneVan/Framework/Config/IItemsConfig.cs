/*
 * Section-based list configuration: reads and writes lists of Int32, Int64 or String values under
 * a section name, and deletes whole sections.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.ObneVan.Framework.Config
{
    public interface IItemsConfig
    {
        IList<Int32> GetConfig_Int32(string section);
        void SetConfig_Int32(string section, IList<Int32> values);
        IList<Int64> GetConfig_Int64(string section);
        void SetConfig_Int64(string section, IList<Int64> values);
        IList<String> GetConfig_String(string section);
        void SetConfig_String(string section, IList<String> values);
        void DeleteSection(string section);
    }
}
