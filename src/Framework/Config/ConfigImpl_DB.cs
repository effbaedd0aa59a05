/*
 * Stores configuration as section, key and value rows in one database table, named TConfig unless
 * another name is given. The constructor probes the table and, if the probe throws, creates the
 * table and two indexes for Access or SQL Server; for any other database kind it rethrows. Reads,
 * writes and deletes pass section and key through cConfig.ArrangeKey before using them as
 * parameters. WriteString checks the value with cConfig.CheckValue, then counts matching rows to
 * choose insert or update.
 */
using System;
using System.Collections.Generic;
using TorsaRen.ObneVan.Extend;
using TorsaRen.DB;
using System.Data.Common;
using TorsaRen.Extend;
using TorsaRen.Extend.Extend;

namespace TorsaRen.Framework.Config
{
    /// <summary>
    /// 数据库连接配置信息类
    /// </summary>
    public class ConfigImpl_DB : EmptyConfig
    {
        /// <summary>
        /// Each create statement takes the table name through the {0} placeholder of string.Format;
        /// the SQL Server form makes section and key required 50-character columns and keeps the
        /// value as text.
        /// </summary>
        protected const string cCreateConfigTable_SqlServer =
                    @"CREATE TABLE [{0}]([FSection] [varchar] (50) COLLATE Chinese_PRC_CI_AS NOT NULL ,[FKey] [varchar] (50) COLLATE Chinese_PRC_CI_AS NOT NULL ,[FValue] [text] NULL)";
        protected const string cCreateConfigTable_SqlServerIdxSection =
            @"CREATE NONCLUSTERED INDEX [IX_TConfig_Section] ON [{0}] (    [FSection] ASC)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";

        protected const string cCreateConfigTable_SqlServerIdxKey =
            @"CREATE NONCLUSTERED INDEX [IX_TConfig_Key] ON [{0}] (    [FKey] ASC)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";

        /// <summary>
        /// The Access form uses Text(50) for section and key and Memo for the value; its two
        /// indexes come from the statements below.
        /// </summary>
        protected const string cCreateConfigTable_Access = 
                    "CREATE TABLE [{0}] ([FSection] Text(50),[FKey] Text (50),[FValue] Memo)";

        protected const string cCreateAccess_IndexFSection =
            "Create Index iSection ON {0} (FSection)";

        protected const string cCreateAccess_IndexFKey =
            "Create Index iKey ON {0} (FKey)";
			
        /// <summary>
        /// 数据连接
        /// </summary>
        protected DBAccess DBAccess;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connProvider">数据库连接提供者</param>
        public ConfigImpl_DB(IDbConnProvider connProvider)
            : this(connProvider, null)
        {
        }
		
		/// <summary>
		/// Field initializers run before the constructor body, so the single-argument constructor,
		/// which passes null, keeps TConfig.
		/// </summary>
		protected string ConfigTableName = "TConfig";
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="connProvider">数据库连接提供者</param>
        /// <param name="configTableName">存放配置信息的数据库表名</param>
        public ConfigImpl_DB(IDbConnProvider connProvider, string configTableName)
        {
            DBAccess = new DBAccess(connProvider);
            if (!string.IsNullOrEmpty(configTableName))
            {
                ConfigTableName = configTableName;
            }

            // The database kind is read from the connection string before the probe, because the
            // catch branch needs it to choose the DDL.
            eDBKind kind = DB.ExSql.GetDbKind(DBAccess.GetConnStr());
            //创建数据库表
            try
            {
                // Where 1 = 2 returns no rows, so this only checks that the three columns can be
                // queried; any failure, for any reason, is treated as a missing table.
                DBAccess.ExecuteNonQuery("Select FSection, FKey, FValue from " + ConfigTableName + " where 1 = 2");
            }
            catch (Exception e)
            {
                switch (kind)
                {
                    case eDBKind.MicrosoftAccess:
                        DBAccess.ExecuteNonQuery(string.Format(cCreateConfigTable_Access, ConfigTableName));
                        DBAccess.ExecuteNonQuery(string.Format(cCreateAccess_IndexFSection, ConfigTableName));
                        DBAccess.ExecuteNonQuery(string.Format(cCreateAccess_IndexFKey, ConfigTableName));
                        break;
                    case eDBKind.MicrosoftSqlServer:
                        DBAccess.ExecuteNonQuery(string.Format(cCreateConfigTable_SqlServer, ConfigTableName));
                        DBAccess.ExecuteNonQuery(string.Format(cCreateConfigTable_SqlServerIdxSection, ConfigTableName));
                        DBAccess.ExecuteNonQuery(string.Format(cCreateConfigTable_SqlServerIdxKey, ConfigTableName));
                        break;
                    default:
                        // For kinds other than Access and SQL Server, the probe's exception is
                        // thrown again and construction fails.
                        throw e;
                }
            }
        }

        #region IConfig 成员

        /// <summary>
        /// 读出字符串，在名称为Section的配置段中查找名称为Key的配置项，如果成功，则返回配置项的值，否则返回null
        /// </summary>
        /// <param name="Section">配置段名称，不区分大小写，只能允许字符或数字或点构成，它们是_ @ # $ 之外的字符</param>
        /// <param name="Key">配置项的名称，不区分大小写，一样由字符和数字构成</param>
        /// <returns></returns>
        public override string ReadString(string Section, string Key)
        {
            Section = cConfig.ArrangeKey(Section);
            Key = cConfig.ArrangeKey(Key);

            // Returns the first matching FValue as a string; when ExecuteScalar gives null,
            // ReadString returns null.
            object v = DBAccess.ExecuteScalar("Select FValue from " + ConfigTableName + " where FSection = @Section and FKey = @Key",
                    new SGKeyValuePair<string, object>("@Section", Section),
                    new SGKeyValuePair<string, object>("@Key", Key)
                    );
            if (v != null)
            {
                return v.ToString();
            }
            return null;
        }
        /// <summary>
        /// 写入字符串，如果配置项不存在，则创建它。
        /// </summary>
        /// <param name="Section">配置段名称，不区分大小写，只能允许字符或数字或点构成，它们是_ @ # $ 之外的字符</param>
        /// <param name="Key">配置项的名称，不区分大小写，一样由字符和数字构成</param>
        /// <param name="Value">要写入的字符串值</param>
        /// <returns>成功，返回true，否则，返回false</returns>
        public override bool WriteString(string Section, string Key, string Value)
        {
            Section = cConfig.ArrangeKey(Section);
            Key = cConfig.ArrangeKey(Key);
            // A value rejected by CheckValue is not stored, and the method returns false.
            if (!cConfig.CheckValue(Value))
            {
                return false;
            }

            // The count chooses the statement: 0 rows inserts a new row, and any other count
            // updates every row with this section and key.
            int cnt = DBAccess.ExecuteScalar("Select Count(1) from " + ConfigTableName + " where FSection = @Section and FKey = @Key",
                new SGKeyValuePair<string, object>("@Section", Section),
                new SGKeyValuePair<string, object>("@Key", Key)
                ).TryToInt32(0);
            if (cnt == 0)
            {
                // A null Value is written as an empty string in both the insert and update
                // branches.
                DBAccess.ExecuteNonQuery("Insert into " + ConfigTableName + " (FSection, FKey, FValue) values (@Section, @Key, @Value)", 
                    new SGKeyValuePair<string, object>("@Section", Section), 
                    new SGKeyValuePair<string, object>("@Key", Key),
                    new SGKeyValuePair<string, object>("@Value", Value == null ? "" : Value)
                    );
            }
            else
            {
                DBAccess.ExecuteNonQuery("update " + ConfigTableName + " set FValue = @Value where FSection = @Section and FKey = @Key",
                    new SGKeyValuePair<string, object>("@Value", Value == null ? "" : Value),
                    new SGKeyValuePair<string, object>("@Section", Section),
                    new SGKeyValuePair<string, object>("@Key", Key)
                    );
            }
            return true;
        }
        public List<string> GetSections()
        {
            List<string> ret = new List<string>();

            // Section names come back as stored, one per distinct FSection, in whatever order the
            // database returns them.
            foreach (DbDataReader dr in DBAccess.EachRows("Select DISTINCT  FSection from " + ConfigTableName))
            {
                ret.Add(dr[0].ToString());
            }
            return ret;

        }
        /// <summary>
        /// 删除指定的段落
        /// </summary>
        /// <param name="Section">段落名</param>
        public override void DeleteSection(string Section)
        {
            Section = cConfig.ArrangeKey(Section);
            DBAccess.ExecuteNonQuery("delete from " + ConfigTableName + " where FSection = @Section",
                    new SGKeyValuePair<string, object>("@Section", Section)
                    );
        }

        public List<string> GetItems(string Section)
        {
            // Only the section is normalized here; the returned keys are the stored FKey values.
            Section = cConfig.ArrangeKey(Section);
            List<string> ret = new List<string>();

            foreach (DbDataReader dr in DBAccess.EachRows("Select FKey from " + ConfigTableName + " where FSection = @Section",
                    new SGKeyValuePair<string, object>("@Section", Section)
                    ))
            {
                ret.Add(dr[0].ToString());
            }
            return ret;
        }
        /// <summary>
        /// 删除指定段落和名称的项
        /// </summary>
        /// <param name="Section">段落名</param>
        /// <param name="Key">项名</param>            
        public override void DeleteItem(string Section, string Key)
        {
            Section = cConfig.ArrangeKey(Section);
            Key = cConfig.ArrangeKey(Key);

            DBAccess.ExecuteNonQuery("delete from " + ConfigTableName + " where FSection = @Section and FKey = @Key",
                new SGKeyValuePair<string, object>("@Section", Section),
                new SGKeyValuePair<string, object>("@Key", Key)
                );
        }

        #endregion
    }
}
