using TorsaRen.ObneVan.Extend;
using System.Collections.Generic;
using System.Data;


namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库操作接口
    /// </summary>
    public interface IDBAccess
    {
        /// <summary>
        /// 取得连接字符串
        /// </summary>
        /// <returns></returns>
        string GetConnStr();

        /// <summary>
        /// 通用的非Query数据库操作
        /// </summary>
        /// <param name="Sql">sql语句文本，允许使用参数，参数命名为@点名点名</param>
        /// <param name="Paras">输入输出参数</param>
        void ExecuteNonQuery(string Sql, params SGKeyValuePair<string, object>[] Paras);

        /// <summary>
        /// 通用的执行Sql数据库操作
        /// </summary>
        /// <param name="Sql">sql语句文本，允许使用参数，参数命名为@点名点名</param>
        /// <param name="Paras">输入输出参数</param>
        object ExecuteScalar(string Sql, params SGKeyValuePair<string, object>[] Paras);

        /// <summary>
        /// 插入并返回插入的记录的ID 专为 Microsoft sql server DB优化
        /// </summary>
        /// <param name="InsertSql"></param>
        /// <returns></returns>
        object InsertAndReturnId_MS(string InsertSql, params SGKeyValuePair<string, object>[] Paras);

        /// <summary>
        /// 类foreach 枚举自动释放可枚举数据读取器
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="Paras"></param>
        /// <returns></returns>
        IEnumerable<IDataReader> EachRows(string Sql, params SGKeyValuePair<string, object>[] Paras);
    }
}
