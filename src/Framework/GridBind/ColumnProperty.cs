/*
 * Describes one grid column: the property it binds, its header, width, read-only flag, format
 * string and alignment. It is an Attribute, but it can also be built as a plain object, as
 * SelectForm does with object initializers.
 */
using System;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 列属性
    /// </summary>
    public class ColumnProperty : Attribute
    {
        #region 构造函数

        /// <summary>
        /// Every property starts at its default value, such as null, 0 or false, until it is set by
        /// named attribute arguments or an initializer.
        /// </summary>
        public ColumnProperty()
        {

        }

        #endregion

        #region 属性

        /// <summary>
        /// 关联的属性名
        /// </summary>
        public string PropertyName
        {
            set; get;
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            set; get;
        }

        /// <summary>
        /// 带的宽度
        /// </summary>
        public int Width
        {
            set; get;
        }

        /// <summary>
        /// 是否只读
        /// </summary>
        public bool ReadOnly
        {
            set;
            get;
        }

        /// <summary>
        /// 格式化字符串
        /// </summary>
        public string FormatString
        {
            set; get;
        }

        /// <summary>
        ///缺省值为0,左对齐、表示的内容向右偏移，数据越长，左偏幅度越大。1左对齐,2居中对齐,4右对齐
        /// </summary>
        public eAlignment Alignment
        {
            set; get;
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public ColumnProperty Clone()
        {
            // A shallow copy. Setting a property on the clone does not change the original.
            return this.MemberwiseClone() as ColumnProperty;
        }

        #endregion

    }
}
