/*
 * Storage contract for dictionary nodes with the same shape as IDictionaryDAC: get by long id,
 * query by params where atoms, and add, delete and update.
 */
using System.Collections.Generic;
using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommDictionary
{
    public interface IDictionaryNodeDAC
    {
        DictionaryNode GetNode(long id);

        IList<DictionaryNode> Query(params WhereAtom[] where);

        void AddNode(DictionaryNode node);
        void DeleteNode(DictionaryNode node);
        void UpdateNode(DictionaryNode node);
    }
}
