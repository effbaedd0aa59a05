/*
 * Opens a modal dialog that lets the user pick one item or several items from a list, and returns
 * the chosen value or values, or null if the dialog does not close with OK. For single choice,
 * strings are first wrapped in CString objects so the grid can bind a "Value" column, and the
 * chosen wrapper is unwrapped on return. For class items, the caller passes ColumnProperty entries
 * that name the properties to show as columns. MultiSelectList pairs each item with a check flag
 * in a CheckSelectEty, sets the flags from a list of items already chosen, and supplies the two
 * columns a grid needs to show them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;
using TorsaRen.Framework.GridBind;

namespace TorsaRen.CtlExtend.SelectForm
{
    /// <summary>
    /// 选择框
    /// </summary>
    public static class SelectForm
    {
        //------------------------string类型-------------------------//
        /// <summary>
        /// 单选string
        /// </summary>
        /// <param name="title">说明</param>
        public static string SelectSingleString(string title, string ClmTitle, IList<string> values, IConfig config, string oldValue)
        {
            // The dialog shows this same list, so the entry matching oldValue is one of its rows
            // and the dialog opens on it.
            CStringList @list = new CStringList(values);
            CString str = null;
            // The first wrapper whose text equals oldValue is used, and the loop stops there. If
            // nothing matches, str stays null and the dialog opens with no prior choice.
            foreach (CString str2 in @list)
            {
                if (str2.Value == oldValue)
                {
                    str = str2;
                    break;
                }
            }
            // The one column binds to CString.Value, so that property name must not change.
            SelectSingleFm<CString> fm = new SelectSingleFm<CString>(title, @list, config, str, new ColumnProperty[] { new ColumnProperty { PropertyName = "Value", Title = ClmTitle } });
            if (fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The dialog returns the chosen CString wrapper, and the caller gets back only its
                // string.
                return fm.Value.Value;
            }
            // Any result other than OK, such as closing or cancelling, gives null, so callers
            // cannot tell a cancel apart from a null string entry.
            return null;
        }

        /// <summary>
        /// 单选string
        /// </summary>
        public static string SelectSingleString(IList<string> values)
        {
            // This shortcut uses the title "选择" and column header "值", with no config and no prior
            // value.
            return SelectSingleString("选择", "值", values, null, null);
        }

        //------------------------class类型-------------------------//
        /// <summary>
        /// 选择单个类实体，最终效果与传入类及其列属性有关
        /// </summary>
        /// <param name="title">选择框标题</param>
        public static T SelectSingle<T>(string title, IList<T> values, IConfig config, T oldValue, params ColumnProperty[] ColumnProperties) where T : class
        {
            // The dialog gets the caller's list, the prior value and the column list as they are.
            SelectSingleFm<T> fm = new SelectSingleFm<T>(title, values, config, oldValue, ColumnProperties);
            if (fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                return fm.Value;
            }
            // T is constrained to class, so null can mean "not confirmed" here.
            return null;
        }

        /// <summary>
        /// 选择单个类实体
        /// </summary>
        public static T SelectSingle<T>(IList<T> values) where T : class
        {
            // The title is "通用选择", and an empty column array is passed, so the caller gives no
            // column layout.
            return SelectSingle<T>("通用选择", values, null, null, new ColumnProperty[] { });
        }


        /// <summary>
        /// 选择类对象，复选，确定后返还选择的
        /// </summary>
        /// <param name="title">首行提示文字</param>
        /// <param name="config">配置</param>
        /// <param name="oldValues">需要默认选择的列表</param>
        /// <returns>选择的类列表，若取消则为NULL</returns>
        public static IList<T> SelectMulti<T>(string title, IList<T> values, IConfig config, IList<T> oldValues) where T : class
        {
            // oldValues names the items that start checked.
            SelectMultiFm<T> fm = new SelectMultiFm<T>(title, values, config, oldValues);
            if (fm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The items checked when OK was pressed are read back from the form.
                return fm.GetSelectEties();
            }
            // Cancel gives null, while OK with nothing checked gives whatever list the form
            // returns.
            return null;
        }

        /// <summary>
        /// 选择类对象，复选，确定后返还选择的
        /// </summary>
        public static IList<T> SelectMulti<T>(IList<T> values) where T : class
        {
            // The title is "通用选择", with no config and nothing checked at first.
            return SelectMulti<T>("通用选择", values, null, null);

        }
    }

    /// <summary>
    /// Wraps one string in an object with a read-only Value property, so a string list can be bound
    /// like a list of class items. The text cannot change after construction.
    /// </summary>
    class CString
    {
        //------------------------string类型-------------------------//
        string value;
        public CString(string value)
        {
            this.value = value;
        }
        public string Value
        {
            get
            {
                return value;
            }
        }

    }

    /// <summary>
    /// Builds one CString for each input item, keeping the input order, including duplicates and
    /// nulls.
    /// </summary>
    class CStringList:List<CString>
    {
        public CStringList(IList<string> list)
        {
            foreach (string item in list)
            {
                this.Add(new CString(item));
            }
        }

        public CStringList(IList list)
        {
            foreach (object item in list)
            {
                // Items from a non-generic list are turned into text through Ex.ToStr before being
                // wrapped.
                this.Add(new CString(Ex.ToStr(item)));
            }
        }
    }


    /// <summary>
    /// Pairs one item with a check flag. Name is the text the grid shows, and IsChecked is the
    /// editable tick.
    /// </summary>
    public class CheckSelectEty<T> where T : class
    {
        T obj;
        bool isChecked;

        public CheckSelectEty(T t)
        {
            this.Obj = t;
        }

        /// <summary>
        /// Obj is internal, so only code in this assembly can reach the wrapped item. Code outside
        /// sees only IsChecked and Name.
        /// </summary>
        internal T Obj
        {
            get { return obj; }
            set { obj = value; }
        }

        public bool IsChecked
        {
            get { return isChecked; }
            set { isChecked = value; }
        }

        public string Name
        {
            get
            {
                // Reading Name with a null Obj throws NullReferenceException, so the list should
                // hold no null items.
                return Obj.ToString();
            }
        }
    }

    /// <summary>
    /// 多选类型方案
    /// </summary>
    public class MultiSelectList<T> : List<CheckSelectEty<T>> where T : class
    {

        /// <summary>
        /// Creates one entry for each item in values, in order. Passing a null oldSelectList leaves
        /// every entry unchecked.
        /// </summary>
        public MultiSelectList(IList<T> values, IList<T> oldSelectList)
        {
            CheckSelectEty<T> cEty;
            foreach (T t in values)
            {
                cEty = new CheckSelectEty<T>(t);
                if (oldSelectList != null)
                {
                    // Matching uses Contains, which follows T's Equals. Duplicate items in values
                    // each get their own entry, and each is checked if it appears in
                    // oldSelectList.
                    if (oldSelectList.Contains(t))
                        cEty.IsChecked = true;
                }
                this.Add(cEty);
            }
        }

        /// <summary>
        /// 取消全部选择
        /// </summary>
        public void ClearAllChecked()
        {
            foreach (CheckSelectEty<T> cEty in this)
            {
                cEty.IsChecked = false;
            }
        }

        /// <summary>
        /// 选中全部
        /// </summary>
        public void CheckAll()
        {
            foreach (CheckSelectEty<T> cEty in this)
            {
                cEty.IsChecked = true;
            }
        }

        /// <summary>
        /// 获取选择项
        /// </summary>
        public IList<T> GetSelected()
        {
            // Returns a new list of the checked items in their original order. It is empty, not
            // null, when nothing is checked.
            IList<T> list = new List<T>();
            foreach (CheckSelectEty<T> cEty in this)
            {
                if (cEty.IsChecked)
                {
                    list.Add(cEty.Obj);
                }
            }
            return list;
        }

        public ColumnProperty[] GetColumnPropertis()
        {
            ColumnProperty[] columnProperties = new ColumnProperty[2];
            // These PropertyName strings must match the IsChecked and Name properties of
            // CheckSelectEty, or the columns will not bind.
            columnProperties[0] = new ColumnProperty { PropertyName = "IsChecked", Title = "选择", Width = 50 };
            // Name is read-only, so the tick box is the only column the user can edit.
            columnProperties[1] = new ColumnProperty { PropertyName = "Name", Title = "名称", Width = 350,ReadOnly=true };
            return columnProperties;
        }

    }   
}
