using TorsaRen.Framework.Config;
using TorsaRen.ObneVan.Extend;
using System.Data;

namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库类型
    /// </summary>
    public enum eDBKind
    {
        /// <summary>
        /// 未知
        /// </summary>
        Unknow = 0,
        /// <summary>
        /// 微软Access
        /// </summary>
        MicrosoftAccess = 1,
        /// <summary>
        /// 微软SqlServer
        /// </summary>
        MicrosoftSqlServer = 2,
        /// <summary>
        /// 甲骨文
        /// </summary>
        Oracle = 3
    };


    /// <summary>
    /// 数据库连接信息提供者接口
    /// 返回数据库连接字符串
    /// 打开一个数据库连接
    /// 关闭一个数据库连接
    /// </summary>
    public interface IDbConnProvider
    {
        /// <summary>
        /// DBAccess pairs every OpenConn with a CloseConn on the same connection in a finally
        /// block. Implementations must accept every connection they returned, including after a
        /// failed command.
        /// </summary>
        bool TestDb();
        /// <summary>
        /// 返回数据库连接字符串
        /// </summary>
        /// <returns></returns>
        string GetConnStr();

        /// <summary>
        /// 打开一个数据库连接
        /// </summary>
        /// <returns></returns>
        IDbConnection OpenConn();

        /// <summary>
        /// 关闭一个数据库连接
        /// </summary>
        /// <param name="conn"></param>
        void CloseConn(IDbConnection conn);
    }
}
