/*
 * Abstract base for the attributes that map a property to a field, carrying a field name, title,
 * format string and alignment. Clone makes a shallow MemberwiseClone; subclasses hide it with new
 * so their copy keeps their own type.
 */
#region

using System;
using TorsaRen.Framework.GridBind;

#endregion

namespace TorsaRen.Framework.ORM
{
    public abstract class OrmPropertyAttribute : Attribute
    {
        #region Method Area

        public OrmPropertyAttribute Clone()
        {
            return MemberwiseClone() as OrmPropertyAttribute;
        }

        #endregion

        #region  Attribute Area

        /// <summary>
        /// 对应的字段名 可省略 省略时使用字段自动前缀加属性名
        /// </summary>
        public string FieldName { get; set; }

        public string Title { get; set; }

        public string FormatString { get; set; }

        /// <summary>
        /// 值对齐
        /// </summary>
        public eAlignment Alignment { get; set; }
        #endregion
    }
}
