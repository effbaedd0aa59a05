/*
 * Manager contract for the nodes of the single dictionary exposed as Depict, with the same get,
 * collect, add, update and delete shape as IDictionaryMng.
 */
namespace TorsaRen.Develop.CommDictionary
{
    using System.Collections.Generic;

    public interface IDictionaryNodeMng
    {
        DictionaryDepict Depict { get; }

        DictionaryNode GetEntity(long id);

        IList<DictionaryNode> GetCollect();
        /// <summary>
        /// This overload takes a parent id as a string, whereas GetEntity takes a long id.
        /// </summary>
        IList<DictionaryNode> GetCollect(string parentId);

        DictionaryNode Add(DictionaryNode node);

        bool CanAdd(DictionaryNode node, out string errorInfo);

        DictionaryNode Update(DictionaryNode node);

        bool CanUpdate(DictionaryNode node, out string errorInfo);

        void Delete(DictionaryNode node);
    }
}
