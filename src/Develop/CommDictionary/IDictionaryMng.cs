/*
 * Management contract for dictionary descriptors. GetNodeMng returns an IDictionaryNodeMng for one
 * descriptor, which links descriptors to their nodes. Add and Update each return a descriptor.
 * Each of them has a matching Can check that returns a bool and gives a string through errorInfo.
 */
using System;
using System.Collections.Generic;

using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommDictionary
{
    public interface IDictionaryMng
    {
        Boolean IsDeveloper { get; }
        
        IList<string> ModuleList { get; }

        IDictionaryNodeMng GetNodeMng(DictionaryDepict depict);

        DictionaryDepict GetEntity(long id);

        IList<DictionaryDepict> GetCollect();

        DictionaryDepict Add(DictionaryDepict depict);

        bool CanAdd(DictionaryDepict depict, out string errorInfo);

        DictionaryDepict Update(DictionaryDepict depict);

        bool CanUpdate(DictionaryDepict depict, out string errorInfo);

        void Delete(DictionaryDepict depict);
    }
}
