/*
 * Collects display metadata for an entity type's columns by reflection. For each public property
 * it takes either a ColumnProperty attribute or an ORM property attribute. From the latter it
 * fills in a default format and right alignment for numeric and date or money values. Results are
 * kept both as an ordered list and in a name-keyed dictionary. GetColumnProperties then returns
 * either every titled column or the requested names in the caller's order.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 选择器返回值的信封
    /// </summary>
    public class SelectRem
    {
        private System.Collections.Generic.List<System.Collections.IList> Rem = new System.Collections.Generic.List<System.Collections.IList>();

        /// <summary>
        /// 根据List的泛型类型返回相应类型的List
        /// </summary>
        /// <typeparam name="T">返回的List的泛型类型</typeparam>
        /// <returns></returns>
        public System.Collections.Generic.IList<T> GetRem<T>()
        {
            return new System.Collections.Generic.List<T>();
        }
        /// <summary>
        ///添加返回值
        /// </summary>
        /// <param name="value"></param>
        public void AddRem(object value)
        { 
        }
    }

    /// <summary>
    /// Column属性管理器
    /// </summary>
    public class ColumnPropertyMng
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="entityType"></param>
        public ColumnPropertyMng(Type entityType)
        {
            // entityType must be set before LoadColumnProperty, which reflects over it; the
            // generic subclass passes typeof(T).
            this.entityType = entityType;
            LoadColumnProperty();
        }
        /// <summary>
        /// 加载entityType的所有ColumnProperty属性
        /// </summary>
        protected void LoadColumnProperty()
        {
            // Both collections are rebuilt on each call, so a reload discards earlier entries.
            ColumnPropertyList = new List<ColumnProperty>();
            PropertyName2ColumnProperty = new Dictionary<string, ColumnProperty>();

            foreach (System.Reflection.PropertyInfo property in entityType.GetProperties())
            {
                ColumnProperty columnProperty = null;
                // When a property carries several matching attributes, each match replaces
                // columnProperty, so the last one enumerated wins. Inherited attributes are
                // included because of the true argument.
                foreach (Attribute attribute in property.GetCustomAttributes(true))
                {
                    if (attribute is ColumnProperty)
                    {
                        // PropertyName is set on the object returned by Clone rather than on the
                        // attribute instance itself.
                        columnProperty = (attribute as ColumnProperty).Clone();
                        columnProperty.PropertyName = property.Name;
                    }
                    else if (attribute is OrmPropertyAttribute)
                    {
                        OrmPropertyAttribute ormProperty = attribute as OrmPropertyAttribute;
                        columnProperty = new ColumnProperty();
                        columnProperty.PropertyName = property.Name;
                        columnProperty.Title = ormProperty.Title;
                        columnProperty.FormatString = ormProperty.FormatString;
                        columnProperty.Alignment = ormProperty.Alignment;
                        if (ormProperty is OrmValueAttribute)
                        {
                            OrmValueAttribute ormValueAttribute = ormProperty as OrmValueAttribute;
                            // Date-only values with no format get year, month and day without zero
                            // padding. Money values get "C", the currency format of the current
                            // culture.
                            if (ormValueAttribute.ValueKind == eOrmValueKind.OnlyDate && string.IsNullOrEmpty(columnProperty.FormatString))
                            {
                                columnProperty.FormatString = "yyyy-M-d";
                            }
                            else if (ormValueAttribute.ValueKind == eOrmValueKind.Money && string.IsNullOrEmpty(columnProperty.FormatString))
                            {
                                columnProperty.FormatString = "C";//货币格式
                            }
                        }
                        // Only these exact types match, so nullable versions such as int? keep the
                        // attribute's alignment and format unchanged.
                        if ((property.PropertyType == typeof(Int16))
                            || (property.PropertyType == typeof(Int32))
                            || (property.PropertyType == typeof(Int64))
                            || (property.PropertyType == typeof(UInt16))
                            || (property.PropertyType == typeof(UInt32))
                            || (property.PropertyType == typeof(UInt64)))
                        {
                            // An explicit alignment or format from the attribute is kept; only
                            // undefinition or empty values are filled in.
                            if (columnProperty.Alignment == eAlignment.undefinition)
                            {
                                columnProperty.Alignment = eAlignment.Right;
                            }
                            if (string.IsNullOrEmpty(columnProperty.FormatString))
                            {
                                // N0 shows group separators and no decimals, e.g. 1234567 becomes
                                // 1,234,567 under a culture that groups with commas.
                                columnProperty.FormatString = "N0";
                            }
                        }
                        if ((property.PropertyType == typeof(Double))
                            || (property.PropertyType == typeof(Single))
                            || (property.PropertyType == typeof(Decimal)))
                        {
                            if (columnProperty.Alignment == eAlignment.undefinition)
                            {
                                columnProperty.Alignment = eAlignment.Right;
                            }
                            if (string.IsNullOrEmpty(columnProperty.FormatString))
                            {
                                // N2 rounds to two decimals with grouping, e.g. 3.14159 shows as
                                // 3.14.
                                columnProperty.FormatString = "N2";
                            }
                        }
                    }
                }
                // A property with no relevant attribute leaves columnProperty null and is not a
                // column. For a repeated property name, only the first one seen is kept.
                if (columnProperty != null && !PropertyName2ColumnProperty.ContainsKey(columnProperty.PropertyName))
                {
                    ColumnPropertyList.Add(columnProperty);
                    PropertyName2ColumnProperty.Add(columnProperty.PropertyName, columnProperty);
                }
            }
        }
        /// <summary>
        /// 获取PropertyName和ColumnProperty
        /// </summary>
        /// <param name="properties"></param>
        /// <returns></returns>
        public IList<ColumnProperty> GetColumnProperties(params string[] properties)
        {
            IList<ColumnProperty> list = new List<ColumnProperty>();

            // Without names, columns lacking a Title are left out and the rest are returned as
            // clones.
            if (properties == null || properties.Length == 0)
            {
                foreach (ColumnProperty columnProperty in ColumnPropertyList)
                {
                    if (!string.IsNullOrEmpty(columnProperty.Title))
                    {
                        list.Add(columnProperty.Clone());
                    }
                }
            }
            else
            {
                // Named lookups keep the caller's order and include untitled columns. They return
                // the stored instances themselves, so edits by the caller change this manager's
                // entries. An unknown name throws.
                foreach (string property in properties)
                {//按传入的顺序--很无奈这么做
                    ColumnProperty columnProperty;
                    if (PropertyName2ColumnProperty.TryGetValue(property, out columnProperty))
                    {
                        list.Add(columnProperty);
                    }
                    else
                    {
                        throw new Exception("实体" + entityType.Name + "中无属性" + property + "，试图获取属性" + property + "显示时的标题");
                    }
                }
            }
            return list;
        }

        protected System.Type entityType;
        /// <summary>
        /// ColumnProperty属性列表
        /// </summary>
        protected IList<ColumnProperty> ColumnPropertyList;
        /// <summary>
        /// PropertyName和ColumnProperty的Dict
        /// </summary>
        protected IDictionary<string, ColumnProperty> PropertyName2ColumnProperty;
    }

    /// <summary>
    /// Column属性管理器
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ColumnPropertyMng<T> : ColumnPropertyMng
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public ColumnPropertyMng() : base(typeof(T)) { }
    }

}
