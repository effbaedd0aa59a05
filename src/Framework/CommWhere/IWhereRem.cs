/*
 * Keyed store of saved where-list items that can list the items for a key, save one, or delete or
 * default one by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorsaRen.Framework.CommWhere;


namespace TorsaRen.Framework.CommWhere
{
    public interface IWhereRem
    {
        IList<WhereListRemItem> Query(String key);
        void Save(String key, WhereListRemItem value);
        void Delete(String key, String name);
        void SetDefault(String key, String name);
    }
}
