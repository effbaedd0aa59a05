/*
 * Turns a class holding integer constants into a tree of ConstTreeNode. Each public static int,
 * short or long field becomes a leaf carrying its value and DescriptionAttribute text, and each
 * public nested class becomes a child subtree. SetSelect and GetSelect map a list of ids onto the
 * nodes' Checked flags and back, walking the tree through EachItem. GetDescription builds and
 * caches an id-to-description map per type, so a value can be shown by its description.
 */
using System;
using TorsaRen.Extend;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;

namespace TorsaRen.ObneVan.Framework
{
    public static class ConstTree
    {
        public static ConstTreeNode BuileConstTree(Type type)
        {
            return BuileConstTree(type, null);
        }

        /// <summary>
        /// Also fills descriptDict with every id in the type and its nested classes. The overload
        /// without it passes null, which skips the duplicate-id check.
        /// </summary>
        public static ConstTreeNode BuileConstTree(Type type, out IDictionary<int, string> descriptDict)
        {
            descriptDict = new Dictionary<int,string>();
            return BuileConstTree(type, descriptDict);
        }

        /// <summary>
        /// In each node's Items, leaves come before subtrees. Group nodes keep Id 0, and a field
        /// valued 0 throws, so Id 0 only ever marks a group.
        /// </summary>
        static private ConstTreeNode BuileConstTree(Type type, IDictionary<int, string> descriptDict)
        { 
            ConstTreeNode node = new ConstTreeNode();
            node.Name = type.Name;
            node.Description = GetClassDescription(type);

            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public))
            {
                if (field.FieldType == typeof(int) || 
                    field.FieldType == typeof(short) || 
                    field.FieldType == typeof(long))
                {
                    // Convert.ToInt32 throws OverflowException for a long outside the int range.
                    int value = Convert.ToInt32(field.GetValue(null));
                    string description = GetFieldInfoDescription(field);

                    if (value == 0)
                    {
                        throw new Exception("Id不可以为0");
                    }
                    if (descriptDict != null)
                    {
                        // The dictionary is shared through the recursion, so a value repeated in
                        // any nested class also throws.
                        if (descriptDict.ContainsKey(value))
                        {
                            throw new Exception("重复的Id: " + value);
                        }

                        descriptDict.Add(value, description);
                    }

                    node.AddItem(new ConstTreeNode() {
                        Name = field.Name,
                        Id = value,
                        Description = description,
                    });
                }
            }
            foreach (var nested in type.GetNestedTypes(BindingFlags.Public))
            {
                if (nested.IsClass)
                {
                    node.AddItem(BuileConstTree(nested, descriptDict));
                }
            }
            return node;
        }

        /// <summary>
        /// Returns the first DescriptionAttribute's text, or null when there is none;
        /// GetFieldInfoDescription does the same for a field.
        /// </summary>
        private static string GetClassDescription(Type type)
        {
            foreach (var attr in type.GetCustomAttributes(false))
            {
                if (attr is System.ComponentModel.DescriptionAttribute)
                {
                    return (attr as DescriptionAttribute).Description;
                }
            }
            return null;
        }

        private static string GetFieldInfoDescription(FieldInfo fieldInfo)
        {
            foreach (var attr in fieldInfo.GetCustomAttributes(false))
            {
                if (attr is System.ComponentModel.DescriptionAttribute)
                {
                    return (attr as DescriptionAttribute).Description;
                }
            }
            return null;
        }


        /// <summary>
        /// Sets Checked on the root and every descendant according to whether its Id is in values.
        /// Zeros are skipped, so group nodes always end unchecked. A nonzero id listed twice makes
        /// Dictionary.Add throw.
        /// </summary>
        static public void SetSelect(ConstTreeNode tree, IList<int> values)
        {
            Dictionary<int, bool> bdict = new Dictionary<int, bool>();

            if (values != null)
            {
                foreach (int it in values)
                {
                    if (it != 0)
                    {
                        bdict.Add(it, true);
                    }
                }
            }

            tree.Checked = bdict.ContainsKey(tree.Id);
            foreach (ConstTreeNode it in tree.EachItem())
            {
                it.Checked = bdict.ContainsKey(it.Id);
            }
        }

        /// <summary>
        /// Collects checked nonzero ids in EachItem order, root first.
        /// </summary>
        static public IList<int> GetSelect(ConstTreeNode tree)
        {
            List<int> result = new List<int>();
            if (tree.Checked && tree.Id != 0)
            {
                result.Add(tree.Id);
            }

            foreach (ConstTreeNode it in tree.EachItem())
            {
                if (it.Checked && it.Id != 0)
                {
                    result.Add(it.Id);
                }
            }
            return result;

        }





        /// <summary>
        /// Per-type cache of id-to-description maps, created on first use.
        /// </summary>
        static private IDictionary<Type, IDictionary<int, string>> descriptionDict;

        /// <summary>
        /// Builds the type's map on first request. An id not in the map comes back as its decimal
        /// text, while a known id without a DescriptionAttribute yields null.
        /// </summary>
        static public string GetDescription<T>(int id)
        {
            if (descriptionDict == null)
            {
                descriptionDict = new Dictionary<Type, IDictionary<int, string>>();
            }

            IDictionary<int, string> tDict;
            if (!descriptionDict.TryGetValue(typeof(T), out tDict))
            {
                tDict = new Dictionary<int, string>();
                ConstTree.BuileConstTree(typeof(T), tDict);
                descriptionDict.Add(typeof(T), tDict);
            }

            string result;
            if (!tDict.TryGetValue(id, out result))
            {
                return id.ToString();
            }
            return result;
        }


    }

    /// <summary>
    /// 常数树
    /// </summary>
    public class ConstTreeNode
    {
        public int Id
        {
            get;
            set;
        }

        public bool Checked
        {
            get;
            set;
        }

        public string Name
        {
            get;
            set;
        }

        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Null until the first AddItem.
        /// </summary>
        public IList<ConstTreeNode> Items
        {
            get;
            set;
        }

        public void AddItem(ConstTreeNode value)
        {
            if (Items == null)
            {
                Items = new List<ConstTreeNode>();
            }
            Items.Add(value);
        }


        /// <summary>
        /// Walks depth-first, yielding each node before its children; the node it is called on is
        /// not included.
        /// </summary>
        public IEnumerable<ConstTreeNode> EachItem()
        {
            if (Items != null)
            {
                foreach (ConstTreeNode it in Items)
                {
                    yield return it;

                    foreach (ConstTreeNode one in it.EachItem())
                    {
                        yield return one;
                    }
                }
            }
        }
    }
}
