/*
 * Gives data access for DictionaryNode records by forwarding each call, one to one, to an
 * OrmPlanar built from the given connection provider.
 */
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Framework.ORM;
using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommDictionary
{
    public class DictionaryNodeDAC : IDictionaryNodeDAC
    {
        protected IOrmPlanar<DictionaryNode> ORMNode;

        /// <summary>
        /// The connection provider is only handed to the ORM object, and this class holds no
        /// connection itself.
        /// </summary>
        public DictionaryNodeDAC(IDbConnProvider connProvider)
        {
            ORMNode = new OrmPlanar<DictionaryNode>(connProvider);
        }

        #region 数据库操作，可以通过工厂的方式打开，相关的数据是全局数据，不超过百条
        public DictionaryNode GetNode(long id)
        {
            return ORMNode.GetEntity(id);
        }
        /// <summary>
        /// Passes the conditions straight through, so a call with none sends an empty array.
        /// </summary>
        public IList<DictionaryNode> Query(params WhereAtom[] where)
        {
            return ORMNode.Query(where);
        }
        public void AddNode(DictionaryNode node)
        {
            ORMNode.Add(node);
        }
        public void DeleteNode(DictionaryNode node)
        {
            ORMNode.Delete(node);
        }
        public void UpdateNode(DictionaryNode node)
        {
            ORMNode.Update(node);
        }
        #endregion
    }
}
