/*
 * Storage contract for dictionary descriptors, covering lookup by long id, query by where atoms,
 * and add, update and delete.
 */
namespace TorsaRen.Develop.CommDictionary
{
    using TorsaRen.Framework.CommWhere;
    using System.Collections.Generic;

    public interface IDictionaryDAC
    {
        DictionaryDepict GetDepict(long id);

        /// <summary>
        /// Because the where atoms are a params array, callers can pass them one by one or as an
        /// array.
        /// </summary>
        IList<DictionaryDepict> Query(params WhereAtom[] where);

        void AddDepict(DictionaryDepict depict);
        void UpdateDepict(DictionaryDepict depict);
        void DeleteDepict(DictionaryDepict depict);
    }
}
