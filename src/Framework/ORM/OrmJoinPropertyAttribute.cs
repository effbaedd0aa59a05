namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// Marks a property whose value is taken through a join.
    /// </summary>
    public class OrmJoinPropertyAttribute : OrmPropertyAttribute
    {
        #region Method Area

        /// <summary>
        /// Hides the base Clone so callers get an OrmJoinPropertyAttribute without a cast.
        /// </summary>
        public new OrmJoinPropertyAttribute Clone()
        {
            return MemberwiseClone() as OrmJoinPropertyAttribute;
        }

        #endregion

        #region  Attribute Area

        /// <summary>
        /// 联接的实体的成员路径
        /// </summary>
        public string JoinProperty { get; set; }

        /// <summary>
        /// 这是个实体属性成员路径，所以允许数组和点。这参数一般是省略。省略时就是把 JoinProperty 实体中的 JoinToProperty 实体内的记录的相应属性值赋给这个实体的相应的属性  
        /// 不省略时这个参数就表示取得的值是取得 JoinProperty 的实体中的 JoinToProperty 实体中的一个成分 如果这个成分属于一个实体，就会取得这个实体的主键
        /// 这个参数和 OrmJoinFKAttribute.JoinEntity 配合使用
        /// </summary>
        public string JoinToProperty { get; set; }
        #endregion
    }
}
