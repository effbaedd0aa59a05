using System.Collections.Generic;
using System.Reflection;

namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// OrmInfo 的抽象基类 - 类对象的 OrmMap 信息
    /// </summary>
    public abstract class OrmInfo
    {
        /// <summary>
        /// 属性信息
        /// </summary>
        public PropertyInfo PropertyInfo;

        /// <summary>
        /// 属性的 Orm 特性
        /// </summary>
        public OrmPropertyAttribute OrmAttribute;

        /// <summary>
        /// 字段是否允许为 null - 映射属性为能为 null 类型且非主键
        /// </summary>
        public bool AllowNull;

        /// <summary>
        /// 映射是否允许 DB 的读写操作
        /// </summary>
        public bool ByDBRead, ByDBWrite;


        /// <summary>
        /// 当前 Orm 的集合类
        /// </summary>
        public OrmAttributeMng Owner;
    }


    /// <summary>
    /// 主键的 Orm 类型
    /// </summary>
    public class PKOrmInfo : OrmInfo
    {
        /// <summary>
        /// 当前属性的主键特性
        /// </summary>
        public OrmPKAttribute PkAttribute;
    }


    /// <summary>
    /// 值类型的 Orm 类型
    /// </summary>
    public class ValueOrmInfo : OrmInfo
    {
        /// <summary>
        /// 当前属性的值类型特性
        /// </summary>
        public OrmValueAttribute ValueAttribute;
    }


    /// <summary>
    /// 关联外键的 Orm 类型
    /// </summary>
    public class JoinOrmInfo : OrmInfo
    {
        /// <summary>
        /// 当前属性的关联特性
        /// </summary>
        public OrmJoinFKAttribute JoinFKAttribute;

        /// <summary>
        /// 当前属性类的 Orm 映射
        /// </summary>
        public OrmAttributeMng JoinAttributeMng;

        /// <summary>
        /// 后代信息
        /// </summary>
        public IList<JoinPropertyOrmInfo> Sons;
    }


    /// <summary>
    /// 继续外键的 Orm 映射
    /// </summary>
    public class JoinPropertyOrmInfo : OrmInfo
    {
        /// <summary>
        /// 继续属性特性
        /// </summary>
        public OrmJoinPropertyAttribute JoinPropertyAttribute;

        /// <summary>
        /// 父级连接属性
        /// </summary>
        public JoinOrmInfo Parent;

        /// <summary>
        /// 来源属性信息
        /// </summary>
        public OrmInfo DataSource;
    }
}
