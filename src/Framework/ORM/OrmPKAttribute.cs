/*
 * Marks a primary-key property. Its own Clone hides the base one with new, so the copy comes back
 * typed as OrmPKAttribute.
 */
namespace TorsaRen.Framework.ORM
{
    public class OrmPKAttribute : OrmPropertyAttribute
    {
        #region Method Area

        public new OrmPKAttribute Clone()
        {
            return MemberwiseClone() as OrmPKAttribute;
        }
        #endregion

        #region  Attribute Area

        /// <summary>
        /// 是否使用客户端构建的PK 否则就会用数据库提供的自动增加的自动增加 
        /// </summary>
        public bool IsCustomerBuild { get; set; }
        #endregion
    }
}
