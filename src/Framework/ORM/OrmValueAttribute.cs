/*
 * Marks an ordinary value column and adds storage settings to the base attribute: write skipping,
 * value kind, nullability, queryability, size limit and indexing. ORConvert reads only the
 * inherited FieldName; it uses none of these settings.
 */
namespace TorsaRen.Framework.ORM
{
    public class OrmValueAttribute : OrmPropertyAttribute
    {
        #region Method Area

        public new OrmValueAttribute Clone()
        {
            return MemberwiseClone() as OrmValueAttribute;
        }

        #endregion

        #region  Attribute Area

        public bool IgnoreWrite { get; set; }

        /// <summary>
        /// 表中所允许的类型
        /// </summary>
        public eOrmValueKind ValueKind { get; set; }

        /// <summary>
        /// 是否允许为空
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// 是否允许按属性值查询 
        /// </summary>
        public bool AllowQuery { get; set; }

        /// <summary>
        /// 字段用于限制保存的字符长度
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 是否创建索引(目前为普通索引,没有唯一索引用于控制主键)
        /// </summary>
        public bool Index { get; set; }

        #endregion
    }
}
