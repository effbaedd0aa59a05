/*
 * Builds and searches trees of nodes whose Code encodes their place: a child's code is its
 * parent's plus CodeStep characters, so depth and ancestry follow from length and prefix.
 * BuildTree links a flat list through AddItem; Find, FindParent and GetChileren walk prefixes;
 * EachNode and EachFaceNode enumerate lazily; GetNewCode proposes an unused child code.
 */
using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.ObneVan.Framework.TreeCode
{
    /// <summary>
    /// 生成树
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public static class TreeCodeBuilder<T> where T : ITreeCodeNode<T>
    {
        /// <summary>
        /// Default cap on failed candidates in GetNewCode.
        /// </summary>
        const int cGetNewCodeTryCount = 1000;
        #region SortedList<string, T>
        /// <summary>
        /// 将平面的数据输出成树型结构
        /// </summary>
        /// <param name="CodeStep">编码增长的步幅（子节点比父节点长出多少位)</param>
        /// <returns></returns>
        public static IList<T> BuildTree(IEnumerable<T> values, int CodeStep)
        {
            SortedList<string, T> sorList = new SortedList<string, T>();
            foreach (T v in values)
            {
                // Codes that are empty or shorter than CodeStep are left out; a repeated code
                // makes Add throw.
                if (!string.IsNullOrEmpty(v.Code) && v.Code.Length >= CodeStep)
                {
                    sorList.Add(v.Code, v);
                }
            }
            IList<T> tree = new List<T>();
            string pCode;
            T pNode;
            foreach (KeyValuePair<string, T> item in sorList)
            {
                // Dropping the last CodeStep characters gives the parent code: with CodeStep 2,
                // 0102 goes under 01, while 01 looks up the empty string, never a key, and becomes
                // a root, as does any node whose parent is absent.
                pCode = item.Key.Substring(0, item.Key.Length - CodeStep);
                if (sorList.TryGetValue(pCode, out pNode))
                {
                    pNode.AddItem(item.Value);
                }
                else
                {
                    tree.Add(item.Value);//为根节点
                }
            }
            return tree;
        }
        #endregion

        /// <summary>
        /// 查找根据Code树型节点
        /// </summary>
        public static T Find(IEnumerable<T> tree, string code)
        {
            if (string.IsNullOrEmpty(code) || tree == null)
            {
                return default(T);
            }
            // Descends only into the first node whose code is a prefix of code and returns that
            // branch's result without trying later siblings.
            foreach (T item in tree)
            {
                if (code == item.Code)
                {
                    return item;
                }
                else if (code.StartsWith(item.Code))
                {
                    return TreeCodeBuilder<T>.Find(item.EachItem(), code);
                }
            }
            return default(T);
        }
        /// <summary>
        /// 查找code的在某个层级上的父节点
        /// </summary>
        /// <param name="CodeStep">编码增长的步幅（子节点比父节点长出多少位)</param>
        public static T FindParent(IEnumerable<T> tree, string code, int layer, int CodeStep)
        {
            if (string.IsNullOrEmpty(code) || tree == null)
            {
                return default(T);
            }
            // For code 010203, layer 1 and CodeStep 2 the parent code is 0102; a code no longer
            // than that has no parent at the layer and gives default.
            int Parentlen = (layer + 1) * CodeStep;
            if (code.Length <= Parentlen)
            {
                return default(T);
            }
            string parentCode = code.Substring(0, Parentlen);
            return TreeCodeBuilder<T>.Find(tree, parentCode);
        }

        /// <summary>
        /// 罗列出所有节点
        /// </summary>
        /// <param name="tree"></param>
        public static IEnumerable<T> EachNode(IEnumerable<T> tree)
        {
            foreach (T item in tree)
            {
                // Pre-order: each node comes before its descendants.
                yield return item;
                foreach (T node in TreeCodeBuilder<T>.EachNode(item.EachItem()))
                {
                    yield return node;
                }
            }
        }
        /// <summary>
        /// 罗列出第几层的所有节点
        /// </summary>
        /// <param name="layer">层级根从0开始</param>
        public static IEnumerable<T> EachFaceNode(IEnumerable<T> tree, int layer, int CodeStep)
        {
            foreach (T node in TreeCodeBuilder<T>.EachNode(tree, layer, CodeStep))
            {
                // Keeps codes exactly the layer's length, e.g. 4 for layer 1 with CodeStep 2.
                if (node.Code.Length != (layer + 1) * CodeStep)
                {
                    continue;
                }
                yield return node;
            }
        }
        /// <summary>
        /// 罗列出第几层以上的所有节点
        /// </summary>
        private static IEnumerable<T> EachNode(IEnumerable<T> tree, int layer, int CodeStep)
        {
            foreach (T item in tree)
            {
                // Skips nodes deeper than the layer and stops descending at a node on it.
                if (item.Code.Length > (layer + 1) * CodeStep)
                {
                    continue;
                }
                yield return item;
                if (item.Code.Length >= (layer + 1) * CodeStep)
                {
                    continue;
                }
                foreach (T node in TreeCodeBuilder<T>.EachNode(item.EachItem(), layer, CodeStep))
                {
                    yield return node;
                }
            }
        }
        /// <summary>
        /// 快速获取新编码
        /// </summary>
        public static string GetNewCode(string parentCode, IList<T> children, int CodeStep)
        {
            return TreeCodeBuilder<T>.GetNewCode(parentCode, children, TreeCodeBuilder<T>.cGetNewCodeTryCount, CodeStep);
        }
        /// <summary>
        /// 快速获取新编码
        /// </summary>
        public static string GetNewCode(string parentCode, IList<T> children, int GetNewCodeTryCount, int CodeStep)
        {
            if (children.Count == 0)
            {
                // The first child gets CodeStep - 1 zeros and a 1: parent 01 with CodeStep 2 gives
                // 0101.
                return parentCode + new string('0', CodeStep - 1) + '1';
            }
            SortedList<string, bool> codes = new SortedList<string, bool>();
            foreach (T r in children)
            {
                if (r.Code.StartsWith(parentCode))
                {
                    codes.Add(r.Code, false);
                }
                else
                {
                    // Every child must start with parentCode; a repeated child code makes Add
                    // throw.
                    throw new System.Exception("parentCode: " + parentCode + ", 无效的child: " + r.Code);
                }
            }
            int tryCount = 0;
            int pos = string.IsNullOrEmpty(parentCode) ? 0 : parentCode.Length;
            foreach (string code in codes.Keys)
            {
                // Tries the code after each child in sorted order and returns the first one step
                // longer than the parent, under it and not taken; null once more than
                // GetNewCodeTryCount tries fail or all children are tried.
                string newcode = ExTreeCode.GetNextStringCode(code);
                if (newcode.Length == pos + CodeStep && newcode.StartsWith(parentCode) && !codes.ContainsKey(newcode))
                {
                    return newcode;
                }
                tryCount++;
                if (tryCount > GetNewCodeTryCount)
                {
                    return null;
                }
            }
            return null;
        }
        /// <summary>
        /// 获取子元素
        /// </summary>
        /// <param name="tree"></param>
        /// <param name="parentCode"></param>
        /// <returns></returns>
        public static IList<T> GetChileren(IList<T> tree, string parentCode)
        {
            T parentNode = TreeCodeBuilder<T>.Find(tree, parentCode);
            // Null when no node has parentCode; otherwise a new list of that node's direct
            // children.
            if (parentNode == null)
            {
                return null;
            }
            return new List<T>(parentNode.EachItem());
        }
    }
}
