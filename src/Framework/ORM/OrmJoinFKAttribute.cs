#region

using System;

#endregion

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// Marks a foreign key property.
    /// </summary>
    public class OrmJoinFKAttribute : OrmPropertyAttribute
    {
        #region Method Area

        /// <summary>
        /// Hides the base Clone so callers get an OrmJoinFKAttribute without a cast.
        /// </summary>
        public new OrmJoinFKAttribute Clone()
        {
            return MemberwiseClone() as OrmJoinFKAttribute;
        }

        #endregion

        #region  Attribute Area

        /// <summary>
        /// 用来保证联接的外键是否可以为空 
        /// </summary>
        public bool AllowNull { get; set; }

        /// <summary>
        /// 这个参数和 JoinToProperty 配合使用 
        /// </summary>
        public Type JoinEntity { get; set; }

        /// <summary>
        /// 联接的实体的属性名必须与 JoinEntity 的主键的Orm.FieldName一样 当JoinEntity不为空 且省略这个参数时这个参数会使用JoinEntity的主键 
        /// </summary>
        public string JoinToProperty { get; set; }

        /// <summary>
        /// 是否创建索引
        /// </summary>
        public bool Index { get; set; }
        #endregion
    }
}
