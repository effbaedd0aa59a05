/*
 * Runs SQL through an injected connection provider. Each public operation asks the provider for an
 * open connection and builds a command with named parameters via CreateCmdAndSetPara and
 * NewParameter. It runs the command and hands the connection back to the provider in a finally
 * block, so the connection is returned even when the command throws. EachRows instead streams rows
 * lazily and keeps its connection until enumeration ends.
 */
using TorsaRen.ObneVan.Extend;
using System.Collections.Generic;
using System.Data;
using TorsaRen.Framework.Config;



namespace TorsaRen.DB
{
    /// <summary>
    /// 数据库操作封装类
    /// </summary>
    public class DBAccess: IDBAccess
    {
        /// <summary>
        /// 数据库连接信息提供者
        /// </summary>
        protected IDbConnProvider ConnProvider { get; private set; }

        /// <summary>
        /// 数据库驱动器封装类构造函数
        /// </summary>
        /// <param name="connProvider"></param>
        public DBAccess(IDbConnProvider connProvider)
        {
            // Every operation below opens and closes its connections through this provider, so
            // connection lifetime is entirely the provider's concern.
            this.ConnProvider = connProvider;
        }

        /// <summary>
        /// 取得连接字符串
        /// </summary>
        /// <returns></returns>
        public string GetConnStr()
        {
            return ConnProvider.GetConnStr();
        }

        /// <summary>
        ///  创建一个参数
        /// </summary>
        /// <param name="command"></param>
        /// <param name="name"></param>
        /// <param name="Value"></param>
        /// <returns></returns>
        protected IDbDataParameter NewParameter(IDbCommand command, string name, object Value)
        {
            IDbDataParameter Parameter = command.CreateParameter();
            Parameter.ParameterName = name;
            // A null value is sent as DBNull, so the column gets NULL.
            Parameter.Value = Value ?? System.DBNull.Value;
            return Parameter;
        }

        /// <summary>
        /// 创建一个命令并且从数组中加载参数
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="Paras"></param>
        /// <returns></returns>
        protected IDbCommand CreateCmdAndSetPara(IDbConnection conn, string Sql, SGKeyValuePair<string, object>[] Paras)
        {
            IDbCommand command = conn.CreateCommand();
            command.CommandText = Sql;
            // A null or empty array leaves the command without parameters; a params call with no
            // arguments passes an empty array.
            if (Paras != null && Paras.Length > 0)
            {
                foreach (SGKeyValuePair<string, object> p in Paras)
                {
                    // Each pair becomes one parameter in array order, and its key is used as
                    // given, so it must match the name written in the SQL text.
                    command.Parameters.Add(NewParameter(command, p.Key, p.Value));
                }
            }
            return command;
        }

        /// <summary>
        /// 通用的非Query数据库操作
        /// </summary>
        /// <param name="Sql">sql语句文本，允许使用参数，参数命名为@点名点名</param>
        /// <param name="Paras">输入输出参数</param>
        public void ExecuteNonQuery(string Sql, params SGKeyValuePair<string, object>[] Paras)
        {
            // The connection is opened before the try, so if opening throws there is nothing to
            // close and CloseConn is not called.
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand command = CreateCmdAndSetPara(conn, Sql, Paras);
                command.ExecuteNonQuery();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// 通用的执行Sql数据库操作
        /// </summary>
        /// <param name="Sql">sql语句文本，允许使用参数，参数命名为@点名点名</param>
        /// <param name="Paras">输入输出参数</param>
        public object ExecuteScalar(string Sql, params SGKeyValuePair<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand command = CreateCmdAndSetPara(conn, Sql, Paras);
                // As ADO.NET defines ExecuteScalar, this returns the first column of the first
                // row.
                return command.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// 插入并返回插入的记录的ID 专为 Microsoft sql server DB优化
        /// </summary>
        /// <param name="InsertSql"></param>
        /// <returns></returns>
        public object InsertAndReturnId_MS(string InsertSql, params SGKeyValuePair<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand command = CreateCmdAndSetPara(conn, InsertSql, Paras);
                command.ExecuteNonQuery();
                // In SQL Server @@IDENTITY reports the last identity value made in the current
                // session, which is why it runs on this same command and connection right after
                // the insert; the insert's parameters stay attached, but the new text does not use
                // them.
                command.CommandText = "select @@IDENTITY";
                return command.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// 类foreach 枚举自动释放可枚举数据读取器 目的：仅for循环可用解决可枚举独到器可用且自动释放
        /// </summary>
        /// <param name="Sql"></param>
        /// <param name="Paras"></param>
        /// <returns></returns>
        public IEnumerable<IDataReader> EachRows(string Sql, params SGKeyValuePair<string, object>[] Paras)
        {
            // Because this is an iterator, nothing here runs until the caller starts enumerating,
            // so the connection is opened at that point and not when EachRows is called.
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDataReader reader = CreateCmdAndSetPara(conn, Sql, Paras).ExecuteReader();
                while (reader.Read())
                {
                    // The same reader object is yielded for every row, so the caller must read the
                    // values before moving on; a kept reference only ever shows the current row.
                    yield return reader;
                }
            }
            finally
            {
                // This runs when enumeration reaches the end or when a foreach is left early,
                // because disposing the enumerator executes the finally; an enumeration that never
                // starts opens nothing.
                ConnProvider.CloseConn(conn);
            }
        }


    }
}
