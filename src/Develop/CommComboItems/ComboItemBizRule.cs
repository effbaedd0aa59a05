using System;
using System.Collections.Generic;
using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommComboItems
{
    /// <summary>
    /// The combo items of one module, kept through a data access that can serve several modules.
    /// The module, its caption and the kinds of item come from the creator.
    /// </summary>
    public class ComboItemBizRule : IComboItemBizRule
    {
        protected IComboItemDataAccess DataAccess;
        protected string Module;
        protected IList<string> Kinds;

        public ComboItemBizRule(IComboItemDataAccess dataAccess, string module, string moduleText, params string[] kinds)
        {
            DataAccess = dataAccess;
            Module = module;
            ModuleText = moduleText;
            Kinds = kinds;
        }

        public String ModuleText { get; private set; }

        public IEnumerable<string> eachKind()
        {
            return Kinds;
        }

        public ComboItem Add(ComboItem value)
        {
            return DataAccess.Add(Module, value);
        }

        public void Update(ComboItem value)
        {
            DataAccess.Update(Module, value);
        }

        public void Delete(ComboItem value)
        {
            DataAccess.Delete(Module, value);
        }

        public IList<ComboItem> Query(IList<WhereAtom> where)
        {
            return DataAccess.Query(Module, where);
        }
    }
}
