/*
 * Adds, updates, deletes and lists dictionary nodes of the single kind set by the DictionaryDepict
 * passed in, and filters every query by that Kind. Add and Update first run CanAdd or CanUpdate.
 * These trim Key and Description on the caller's node, reject empty values, and reject a Key or
 * Description already held by another node of the same kind. A clone is then handed to the DAC and
 * returned. Delete checks only the Id and Kind.
 */
using System;
using System.Collections.Generic;


using TorsaRen.Framework.CommWhere;
using TorsaRen.Extend;



namespace TorsaRen.Develop.CommDictionary
{
    public class DictionaryNodeMng : IDictionaryNodeMng
    {
        protected IDictionaryNodeDAC DAC;
        /// <summary>
        /// Fixed for the instance; its Kind scopes every query and is stamped on added nodes.
        /// </summary>
        protected DictionaryDepict depict;

        public DictionaryNodeMng(IDictionaryNodeDAC DAC, DictionaryDepict depict)
        {
            this.DAC = DAC;
            this.depict = depict;
        }

        public DictionaryDepict Depict
        {
            get
            {
                return depict;
            }
        }

        #region node
        public DictionaryNode GetEntity(long id)
        {
            return DAC.GetNode(id);
        }

        public IList<DictionaryNode> GetCollect()
        {
            return DAC.Query(
                new WhereAtomString("Kind", depict.Kind)
                );
        }

        /// <summary>
        /// Lists the children of parentId within this kind.
        /// </summary>
        public IList<DictionaryNode> GetCollect(string parentId)
        {
            return DAC.Query(
                new WhereAtomString("Kind", depict.Kind),
                new WhereAtomString("ParentId", parentId)
                );
        }

        /// <summary>
        /// Requires Id 0, forces the node active and into this kind, then validates. Invalid input
        /// throws rather than returning false, so callers can test with CanAdd first.
        /// </summary>
        public DictionaryNode Add(DictionaryNode node)
        {
            if (node.Id != 0)
            {
                throw new Exception("新增值的Id必须是0");
            }
            node.IsActive = true;
            node.Kind = depict.Kind;
            string errorInfo = "";
            if (!CanAdd(node, out errorInfo))
            {
                throw new Exception("程序错误,用无效的数据调用Add方法:" + errorInfo);
            }
            // The clone, not the caller's object, is passed to the DAC and returned; the caller's
            // node has still been trimmed by CheckNode.
            node = node.Clone();
            DAC.AddNode(node);

            return node;
        }

        /// <summary>
        /// Requires a nonzero Id and a matching Kind; unlike Add, it does not overwrite Kind or
        /// IsActive.
        /// </summary>
        public DictionaryNode Update(DictionaryNode node)
        {
            if (node.Id == 0)
            {
                throw new Exception("Update值的Id必须有效");
            }
            if (node.Kind != depict.Kind)
            {
                throw new Exception("Update值的Kind无效: " + node.Kind);
            }

            string errorInfo = "";
            if (!CanUpdate(node, out errorInfo))
            {
                throw new Exception("程序错误,用无效的数据调用CanUpdate方法:" + errorInfo);
            }
            node = node.Clone();
            DAC.UpdateNode(node);

            return node;
        }

        public void Delete(DictionaryNode node)
        {
            if (node.Id == 0)
            {
                throw new Exception("Delete值的Id必须有效");
            }
            if (node.Kind != depict.Kind)
            {
                throw new Exception("Delete值的Kind无效: " + node.Kind);
            }

            DAC.DeleteNode(node);
        }

        /// <summary>
        /// Trims Key and Description in place, so the trimmed text is what is later checked and
        /// stored. Fails on the first empty value, checking Key before Description.
        /// </summary>
        private bool CheckNode(DictionaryNode node, out string errorInfo)
        {
            node.Key = node.Key.SafeTrim();
            node.Description = node.Description.SafeTrim();

            errorInfo = "";
            if (string.IsNullOrEmpty(node.Key))
            {
                errorInfo = "字典必须设置'Key'";
                return false;
            }
            if (string.IsNullOrEmpty(node.Description))
            {
                errorInfo = "字典必须设置'名称'";
                return false;
            }
            return true;
        }

        /// <summary>
        /// Fails on the first conflict: first any node of this kind with the same Key, then any
        /// with the same Description. The message names the first clash found.
        /// </summary>
        public bool CanAdd(DictionaryNode node, out string errorInfo)
        {
            errorInfo = "";
            if (!CheckNode(node, out errorInfo))
            {
                return false;
            }

            IList<DictionaryNode> blockList;
            //重名检查
            blockList = DAC.Query(
                new WhereAtomString("Kind", depict.Kind),
                new WhereAtomString("Key", node.Key)
                );
            if (blockList.Count > 0)
            {
                errorInfo = "'字典Key'与已有数据重复，不可添加：" + blockList[0].Description + "(" + blockList[0].Key + ")";
                return false;
            }
            blockList = DAC.Query(
                new WhereAtomString("Kind", depict.Kind),
                new WhereAtomString("Description", node.Description)
                );
            if (blockList.Count > 0)
            {
                errorInfo = "'名称'与已有数据重复，不可添加：" + blockList[0].Description + "(" + blockList[0].Key + ")";
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs the same checks as CanAdd, but a match carrying the node's own Id is allowed, so
        /// saving with an unchanged Key or Description passes. Example: node 5 with Key "A1" passes
        /// when the only "A1" is node 5, and fails if node 7 also has it.
        /// </summary>
        public bool CanUpdate(DictionaryNode node, out string errorInfo)
        {
            errorInfo = "";
            if (!CheckNode(node, out errorInfo))
            {
                return false;
            }


            IList<DictionaryNode> blockList;
            //重名检查
            blockList = DAC.Query(
                new WhereAtomString("Kind", depict.Kind),
                new WhereAtomString("Key", node.Key)
                );
            foreach (DictionaryNode it in blockList)
            {
                if (it.Id != node.Id)
                {
                    errorInfo = "'字典Key'与已有数据重复，不可添加：" + it.Description + "(" + it.Key + ")";
                    return false;
                }
            }
            blockList = DAC.Query(
                new WhereAtomString("Kind", depict.Kind),
                new WhereAtomString("Description", node.Description)
                );
            foreach (DictionaryNode it in blockList)
            {
                if (it.Id != node.Id)
                {
                    errorInfo = "'名称'与已有数据重复，不可添加：" + it.Description + "(" + it.Key + ")";
                    return false;
                }
            }
            return true;
        }
        #endregion node

    }
}
