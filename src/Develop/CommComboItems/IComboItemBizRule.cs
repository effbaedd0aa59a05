/*
 * Business-rule contract for combo items offering add, update, delete and a where-list query;
 * unlike the data-access contract, no module argument is passed, and the module is exposed as
 * ModuleText.
 */
namespace TorsaRen.Develop.CommComboItems
{
    using System;
    using TorsaRen.Framework.CommWhere;
    using System.Collections.Generic;

    public interface IComboItemBizRule
    {
        ComboItem Add(ComboItem value);
        void Update(ComboItem value);
        void Delete(ComboItem value);
        IList<ComboItem> Query(IList<WhereAtom> where);


        String ModuleText { get; }
        IEnumerable<string> eachKind();
    }
}
