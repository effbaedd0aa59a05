/*
 * Keeps named, saved query-condition lists in the TWhereRem table, grouped by a string key. The
 * constructor creates the ORM helper and makes sure the table exists, creating it with Access or
 * SQL Server DDL when the probe query fails. Each IWhereRem method first normalizes key and name
 * with SafeTrim, then filters rows with WhereAtomString equality conditions on RemItem properties.
 * It converts between RemItem rows and WhereListRemItem, where the condition list is stored as
 * text through WhereList.ListToString and StringToList. Save acts as an upsert that also removes
 * duplicate key/name rows, and SetDefault moves the default flag within one key.
 */
using System;
using System.Collections.Generic;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.ObneVan.Extend;
using TorsaRen.Framework.ORM;

namespace TorsaRen.Framework.CommWhere
{
    /// <summary>
    /// 查询条件备注
    /// </summary>
    public class WhereRemDB : IWhereRem
    {
        #region 私有成员

        /// <summary>
        /// The single ORM instance used for every read and write; it is created in the constructor.
        /// </summary>
        internal WhereItemOrm Orm;

        /// <summary>
        /// Converts a stored row into the caller's type, parsing the Where text back into a
        /// WhereList; a null row gives null.
        /// </summary>
        private WhereListRemItem RemItemToWhereListRemItem(RemItem value)
        {
            if (value == null)
            {
                return null;
            }
            WhereListRemItem li = new WhereListRemItem();
            li.Name = value.Name;
            li.IsDefault = value.IsDefault;
            li.Where = new WhereList(WhereList.StringToList(value.Where));
            return li;
        }

        /// <summary>
        /// The reverse mapping; Key and Id are not copied, so callers that insert must set Key
        /// themselves.
        /// </summary>
        private RemItem WhereListRemItemToRemItem(WhereListRemItem value)
        {
            if (value == null)
            {
                return null;
            }
            RemItem li = new RemItem();
            li.Name = value.Name;
            li.IsDefault = value.IsDefault;
            li.Where = WhereList.ListToString(value.Where);
            return li;
        }

        #endregion

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="connProvider"></param>
        public WhereRemDB(IDbConnProvider connProvider)
        {
            Orm = new WhereItemOrm(connProvider);
            // Runs before any query so the table exists when Query, Save, Delete or SetDefault
            // touch it.
            Orm.EnsureWhereRemTable();
        }

        #region IWhereRem 成员

        public IList<WhereListRemItem> Query(string key)
        {
            key = key.SafeTrim();
            // WhereAtomString with two arguments builds an Equal comparison, so this selects rows
            // whose Key equals the trimmed key.
            IList<RemItem> list = Orm.Query(new WhereAtom[]
            {
                new WhereAtomString("Key", key)
            });
            IList<WhereListRemItem> result = new List<WhereListRemItem>();
            foreach (RemItem li in list)
            {
                result.Add(RemItemToWhereListRemItem(li));
            }
            return result;
        }

        public void Save(string key, WhereListRemItem value)
        {
            key = key.SafeTrim();
            // This trims the caller's object in place, so the caller sees the normalized name
            // afterwards.
            value.Name = value.Name.SafeTrim();
            IList<RemItem> list = Orm.Query(new WhereAtom[]
            {
                new WhereAtomString("Key", key),
                new WhereAtomString("Name", value.Name)
            });
            // A new row leaves IsDefault at its default of false; only SetDefault marks a default.
            if (list.Count == 0)
            {
                RemItem li = new RemItem();
                li.Key = key;
                li.Name = value.Name;
                li.Where = WhereList.ListToString(value.Where);
                Orm.Add(li);
            }
            else if (list.Count >= 1)
            {
                // Only the Where column of the first match is written; its name and default flag
                // stay as they are.
                RemItem li = list[0];
                list[0].Where = WhereList.ListToString(value.Where);
                Orm.Update(li, "Where");
                // Extra rows with the same key and name are deleted so the pair ends up unique.
                // For example, with three matches row 0 is updated and rows 1 and 2 are removed.
                for (int i = 1; i < list.Count; ++i)
                {
                    Orm.Delete(list[i]);
                }
            }
        }

        public void Delete(string key, string name)
        {
            key = key.SafeTrim();
            name = name.SafeTrim();
            // Removes every row matching both key and name; no match deletes nothing.
            Orm.Delete(new WhereAtom[]
            {
                new WhereAtomString("Key", key),
                new WhereAtomString("Name", name)
            });
        }

        public void SetDefault(string key, string name)
        {
            key = key.SafeTrim();
            name = name.SafeTrim();
            IList<RemItem> list = Orm.Query(new WhereAtom[]
            {
                new WhereAtomString("Key", key)
            });
            // Writes only rows whose flag must change. With A marked default and B not,
            // SetDefault(key, "B") sets B and clears A. A name that matches no row clears every
            // default under the key.
            foreach (RemItem item in list)
            {
                if (item.Name == name && !item.IsDefault)
                {
                    item.IsDefault = true;
                    Orm.Update(item, "IsDefault");
                }
                else if ((item.IsDefault) && (item.Name != name))
                {
                    item.IsDefault = false;
                    Orm.Update(item, "IsDefault");
                }
            }
        }

        #endregion

        #region 映射

        /// <summary>
        /// Orm映射
        /// </summary>
        internal class WhereItemOrm : OrmPlanar<RemItem>
        {
            #region 建表语句 部分变量 

            /// <summary>
            /// SQL Server schema: an identity primary key plus key, name, default flag and
            /// serialized condition text.
            /// </summary>
            protected const string cCreateWhereRemSql_SqlServer =
                  @"CREATE TABLE [TWhereRem](
	[Id] [bigint] IDENTITY(1,1) NOT NULL,
	[FKey] [varchar](50) NOT NULL, 
	[FName] [varchar](50) NOT NULL, 
	[FIsDefault] [bit] NULL, 
	[FWhere] [text] NULL,
 CONSTRAINT [PK_TWhereRem] PRIMARY KEY CLUSTERED 
(
	[Id] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]
) ON [PRIMARY] TEXTIMAGE_ON [PRIMARY] ";

            protected const string cCreateWhereRemSql_SqlServerIdxKey =
                @"CREATE NONCLUSTERED INDEX [IX_TWhereRem_Key] ON [TWhereRem] 
(
	[FKey] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";

            protected const string cCreateWhereRemSql_SqlServerIdxName =
                @"CREATE NONCLUSTERED INDEX [IX_TWhereRem_Name] ON [TWhereRem] 
(
	[FName] ASC
)WITH (PAD_INDEX  = OFF, STATISTICS_NORECOMPUTE  = OFF, SORT_IN_TEMPDB = OFF, IGNORE_DUP_KEY = OFF, DROP_EXISTING = OFF, ONLINE = OFF, ALLOW_ROW_LOCKS  = ON, ALLOW_PAGE_LOCKS  = ON) ON [PRIMARY]";

            /// <summary>
            /// Access equivalent of the same table, using Counter for the identity and Memo for the
            /// condition text.
            /// </summary>
            protected const string cCreateWhereRemSql_Access =
                @"CREATE TABLE [TWhereRem] ([Id] Counter, [FKey] Text(50), [FName] Text (50), [FIsDefault] logical, [FWhere] Memo, primary key(Id))";

            protected const string cCreateWhereRemSql_AccessIdxKey =
                @"Create Index idxKey ON TWhereRem (FKey)";

            protected const string cCreateWhereRemSql_AccessIdxName =
                @"Create Index idxName ON TWhereRem (FName)";

            #endregion

            #region 构造
            /// <summary>
            /// 构造
            /// </summary>
            public WhereItemOrm(IDbConnProvider connProvider) : base(connProvider) { }
            #endregion

            #region 功能

            public void EnsureWhereRemTable()
            {
                try
                {
                    // A probe that returns no rows and only checks that the table exists. Any
                    // exception is taken to mean it is missing.
                    ExecuteNonQuery("select * from TWhereRem where 1 = 2");
                }
                catch
                {
                    // The DDL dialect comes from the connection string; any kind other than Access
                    // gets the SQL Server script.
                    eDBKind dbKind = new ExSql(ConnProvider.GetConnStr()).DBKind;
                    if (dbKind == eDBKind.MicrosoftAccess)
                    {
                        // The table is created first because both index statements reference it.
                        ExecuteNonQuery(cCreateWhereRemSql_Access);
                        ExecuteNonQuery(cCreateWhereRemSql_AccessIdxKey);
                        ExecuteNonQuery(cCreateWhereRemSql_AccessIdxName);
                    }
                    else
                    {
                        ExecuteNonQuery(cCreateWhereRemSql_SqlServer); 
                        ExecuteNonQuery(cCreateWhereRemSql_SqlServerIdxKey); 
                        ExecuteNonQuery(cCreateWhereRemSql_SqlServerIdxName); 
                    }
                } 
            } 
            #endregion
        }

        #endregion
    }

    #region 备注实体

    /// <summary>
    /// Row entity for TWhereRem; each property maps to the F-prefixed column named in its
    /// attribute, and Id is the primary key.
    /// </summary>
    [OrmEntity(TableName = "TWhereRem")]
    internal class RemItem
    {
        [OrmPK(FieldName = "Id")]
        public long Id { get; set; }

        [OrmValue(FieldName = "FKey")]
        public string Key { get; set; }

        [OrmValue(FieldName = "FName")]
        public string Name { get; set; }

        [OrmValue(FieldName = "FIsDefault")]
        public bool IsDefault { get; set; }

        [OrmValue(FieldName = "FWhere")]
        public string Where { get; set; }
    }

    #endregion
}
