using TorsaRen.Framework.Config;
using TorsaRen.Extend;

namespace TorsaRen.Framework.CommWhere
{
    /// <summary>
    /// WhereListRem记录存储接口的一条记录
    /// </summary>
    public class WhereListRemItem
    {
        /// <summary>
        /// WhereListRem条件的名称
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 是否缺省的条件
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// WhereListRem条件
        /// </summary>
        public WhereList Where { get; set; }


        /// <summary>
        /// 重载ToString方法
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Name is what a list or combo box shows for this item; a null Name shows as empty.
            return Name;
        }
    }
}
