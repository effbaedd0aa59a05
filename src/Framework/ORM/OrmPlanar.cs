/*
 * Maps entity type T onto a database table, plus any tables joined through foreign-key properties,
 * and runs inserts, updates, deletes, queries, counts and schema creation against connections from
 * an IDbConnProvider. The constructor fixes the database kind and the attribute manager; every SQL
 * string is then built from that manager's OrmInfo list. Select, count, delete-by-condition,
 * insert, update and delete-by-key texts are cached in instance fields on first use. Each call
 * collects named parameters as SGKeyValuePair lists and sends them through ExecuteNonQuery,
 * ExecuteScalar, InsertAndReturnId_MS or GetSqlResult, which open and close their own connection.
 * Rows come back through MakeMap, which pairs reader columns with properties, and GetEntity, which
 * fills a new T from each row.
 */
using System.Collections.Generic;
using System.Data;
using TorsaRen.DB;
using TorsaRen.Extend;
using TorsaRen.Extend.Collections;
using TorsaRen.Framework.CommWhere;
using TorsaRen.ObneVan.Extend;
using TorsaRen.ObneVan.Framework.CommWhere;
using TorsaRen.ObneVan.Framework.ORM;
using System;
using TorsaRen.Extend.Extend;


namespace TorsaRen.Framework.ORM
{
    /// <summary>
    /// T needs a public parameterless constructor because GetEntity creates each row object with
    /// new T(). One instance serves one mapping: it keeps cached SQL text and reader maps in plain
    /// instance fields and reuses them on later calls.
    /// </summary>
    public class OrmPlanar<T> : IOrmPlanar<T> where T : class, new()
    {
        /// <summary>
        /// Format template whose {0} is replaced by an index name through string.Format. It reads
        /// the SQL Server catalog tables sysobjects and sysindexes for a user table index with that
        /// name. When none matches, no row comes back and ExecuteScalar yields null, which
        /// TryCreateIndex_SqlServer takes as the signal to create the index.
        /// </summary>
        private const string cFindIndexSql_SqlServer =
            "SELECT 1 FROM sysobjects o JOIN sysindexes i ON o.id = i.id WHERE o.type = 'U' AND i.status & 64 = 0 AND i.indid < 255" +
            "    AND i.name = '{0}'";

        /// <summary>
        /// The one parameter name used by every LIKE item that BuildBlurryQueryWhere emits.
        /// BlurryQuery binds it once, so all the listed columns are matched against the same key.
        /// </summary>
        private const string cBlurryQueryKeypara = "@BlurryQueryKey";

        /// <summary>
        /// Length used for string columns whose Size is zero or below, and for string primary keys,
        /// in both the SQL Server and the Access DDL.
        /// </summary>
        private const int cDictFieldSize = 50;
        /// <summary>
        /// Length given to string foreign-key columns in both DDL dialects.
        /// </summary>
        private const int cStringFKFieldSize = 50;

        /// <summary>
        /// Source of the table name, table alias, primary key OrmInfo and property OrmInfo list
        /// from which every SQL text in this class is built.
        /// </summary>
        protected IOrmAttributeMng AttributeMng;
        /// <summary>
        /// Every database call opens a connection here and returns it through CloseConn, in a
        /// finally block wherever one is present.
        /// </summary>
        protected IDbConnProvider ConnProvider;

        /// <summary>
        /// Built by the first key-based delete and then shared by DeleteEntity and both Delete
        /// overloads that take entities. It is a different field from DeleteSql, which serves
        /// deletes by condition.
        /// </summary>
        protected string deleteSql;
        protected string updateSql;
        protected string insertSql;

        /// <summary>
        /// Set once in the constructor. It selects the DDL dialect, the 1/0 conversion of bool
        /// filter values, the Access date truncation in AddPara and the Access bracketing of joins.
        /// </summary>
        public eDBKind DbKind { get; private set; }

        /// <summary>
        /// Static, so it applies to every OrmPlanar created afterwards, whatever its T. When true,
        /// a null table or field prefix becomes "T" or "F". An empty string counts as given and is
        /// not replaced.
        /// </summary>
        public static bool AutoDefaultDBPrefix = true;

        /// <summary>
        /// Chains to the full constructor with no attribute manager, table name or prefixes, so the
        /// mapping comes from T's attributes and the default prefixes.
        /// </summary>
        public OrmPlanar(IDbConnProvider connProvider)
            : this(connProvider, null, null, null, null)
        {
        }

        public OrmPlanar(IDbConnProvider connProvider, IOrmAttributeMng attributeMng)
            : this(connProvider, attributeMng, null, null, null)
        {
        }

        /// <summary>
        /// Lets the caller override the table name and prefixes while the attribute manager is
        /// still built from T.
        /// </summary>
        public OrmPlanar(IDbConnProvider connProvider, string tableName, string tableNameAutoPrefix, string fieldNameAutoPrefix)
            : this(connProvider, null, tableName, tableNameAutoPrefix, fieldNameAutoPrefix)
        {
        }

        /// <summary>
        /// Opens a connection only to read its connection string and detect the database kind, then
        /// hands it straight back. A supplied attribute manager is used as it is, and the table
        /// name and prefix arguments are then ignored.
        /// </summary>
        protected OrmPlanar(IDbConnProvider connProvider, IOrmAttributeMng attributeMng, string tableName, string tableNameAutoPrefix, string fieldNameAutoPrefix)
        {
            ConnProvider = connProvider;
            // OpenConn must succeed here, so constructing an OrmPlanar already needs a reachable
            // database.
            var conn = ConnProvider.OpenConn();
            DbKind = ExSql.GetDbKind(conn.ConnectionString);
            ConnProvider.CloseConn(conn);
            // Any connection string that ExSql cannot classify is treated as SQL Server, so the
            // SQL Server dialect is the default.
            if (DbKind == eDBKind.Unknow)
            {
                DbKind = eDBKind.MicrosoftSqlServer;
            }
            if (attributeMng == null)
            {
                // The static switch is read at construction time only; changing it later does not
                // affect instances that already exist.
                if (tableNameAutoPrefix == null && AutoDefaultDBPrefix)
                {
                    tableNameAutoPrefix = "T";
                }
                if (fieldNameAutoPrefix == null && AutoDefaultDBPrefix)
                {
                    fieldNameAutoPrefix = "F";
                }
                // BuildTree runs only when T carries an entity attribute. Without one, the manager
                // still exists, but Table, BuildFrom and TestTableExist cannot work and the last
                // two throw.
                OrmAttributeMng newAttributeMng = new OrmAttributeMng(typeof(T), tableName, tableNameAutoPrefix, fieldNameAutoPrefix);
                if (newAttributeMng.EntityAttribute != null)
                {
                    newAttributeMng.BuildTree();
                }
                AttributeMng = newAttributeMng;
            }
            else
            {
                // A caller-supplied manager is used as given; BuildTree is not called on it here.
                AttributeMng = attributeMng;
            }
        }

        #region Sql方式访问数据库
        /// <summary>
        /// Turns one name/value pair into a provider parameter. The caller gives the name,
        /// including its "@" prefix. Values that AddPara has already turned into DBNull.Value pass
        /// through unchanged.
        /// </summary>
        protected IDbDataParameter NewParameter(IDbCommand command, string name, object Value)
        {
            var localParameter = command.CreateParameter();
            localParameter.ParameterName = name;
            // A null value is sent as an empty string, not as a database NULL. Only AddPara, by
            // sending DBNull.Value, writes a true NULL.
            if (Value == null)
            {
                localParameter.Value = "";
            }
            else if ((Value is DateTime) && ((DateTime)Value) == default(DateTime))
            {
                // An unset DateTime (DateTime.MinValue) is replaced by 1 January 1753, the
                // earliest value SQL Server's datetime type accepts.
                localParameter.Value = new DateTime(1753, 01, 01);
            }
            else
            {
                localParameter.Value = Value;
            }
            return localParameter;
        }

        /// <summary>
        /// Creates a command on the given connection and adds one parameter per pair, in list
        /// order. Order matters for providers that bind parameters by position, which is why the
        /// builders add pairs in the same order as their placeholders.
        /// </summary>
        protected IDbCommand CreateCmdAndSetPara(IDbConnection conn, string sql, IList<SGKeyValuePair<string, object>> Paras)
        {
            IDbCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // A null or empty list leaves the command without parameters.
            if (Paras != null && Paras.Count > 0)
            {
                foreach (var para in Paras)
                {
                    cmd.Parameters.Add(NewParameter(cmd, para.Key, para.Value));
                }
            }
            return cmd;
        }

        /// <summary>
        /// The connection is opened before the try block, so if OpenConn fails there is nothing for
        /// CloseConn to release.
        /// </summary>
        public void ExecuteNonQuery(string sql, IList<SGKeyValuePair<string, object>> Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            IDbCommand cmd;
            try
            {
                cmd = CreateCmdAndSetPara(conn, sql, Paras);
                cmd.ExecuteNonQuery();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        public object ExecuteScalar(string sql, IList<SGKeyValuePair<string, object>> Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, Paras);
                return cmd.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// The params overloads turn a null array into an empty one, copy it into a List, and
        /// forward it to the list-based overload of the same name.
        /// </summary>
        public void ExecuteNonQuery(string sql, params SGKeyValuePair<string, object>[] Paras)
        {
            if (Paras == null)
            {
                Paras = new SGKeyValuePair<string, object>[] { };
            }
            ExecuteNonQuery(sql, new List<SGKeyValuePair<string, object>>(Paras));
        }

        public IList<T> GetSqlResult(string sql, params SGKeyValuePair<string, object>[] Paras)
        {
            if (Paras == null)
            {
                Paras = new SGKeyValuePair<string, object>[] { };
            }
            return GetSqlResult(sql, new List<SGKeyValuePair<string, object>>(Paras));
        }

        public object ExecuteScalar(string sql, params SGKeyValuePair<string, object>[] Paras)
        {
            if (Paras == null)
            {
                Paras = new SGKeyValuePair<string, object>[] { };
            }
            return ExecuteScalar(sql, new List<SGKeyValuePair<string, object>>(Paras));
        }
        #endregion

        #region IOrmPlanar Members
        /// <summary>
        /// Table name from the entity attribute; DeleteTable and TryDeleteTable drop the table
        /// under this name.
        /// </summary>
        public string Table
        {
            get { return AttributeMng.EntityAttribute.TableName; }
        }

        private FieldIndex fieldIndex;

        /// <summary>
        /// Lazily created indexer from property name to column name. For example, Field["Name"]
        /// returns the FieldName on the Name property's attribute. The FieldIndex object is built
        /// on first access and reused afterwards.
        /// </summary>
        public IStringIndex Field
        {
            get
            {
                if (fieldIndex == null)
                {
                    fieldIndex = new FieldIndex(AttributeMng);
                }
                return fieldIndex;
            }
        }

        /// <summary>
        /// Holds the attribute manager and resolves each lookup on demand. It throws for a property
        /// that is unknown or has no mapping attribute, instead of returning null.
        /// </summary>
        private class FieldIndex : IStringIndex
        {
            private IOrmAttributeMng attributeMng;
            public FieldIndex(IOrmAttributeMng attributeMng)
            {
                this.attributeMng = attributeMng;
            }

            public string this[string idx]
            {
                get
                {
                    // The property name is matched as given; there is no trimming here, unlike the
                    // Bind handling in BuildSqlFromWhereAtomList.
                    OrmInfo ormInfo = attributeMng.GetOrmInfoFormPropertyName(idx);
                    if (ormInfo == null || ormInfo.OrmAttribute == null)
                    {
                        throw new Exception(attributeMng.EntityType.FullName + "." + idx + " 没有对应的表字段!");
                    }
                    return ormInfo.OrmAttribute.FieldName;
                }

            }
        }


        /// <summary>
        /// Reports whether an entity still lacks a key, for example before choosing between insert
        /// and update. It throws when T has no primary key.
        /// </summary>
        public bool IdIsEmpty(T t)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "未定义Id属性，不可判断Id是否未空！");
            }
            // String keys count as empty when they are null or ""; keys of any other type are
            // judged by the IsDefault extension on the boxed value.
            if (AttributeMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(string))
            {
                return string.IsNullOrEmpty(AttributeMng.PKOrmInfo.PropertyInfo.GetValue(t, null) as string);
            }
            return AttributeMng.PKOrmInfo.PropertyInfo.GetValue(t, null).IsDefault();
        }

        public void DeleteEntity(object Id)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "没有定义PK,不可以调用Delete(T value)");
            }
            var keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            if (string.IsNullOrEmpty(deleteSql))
            {
                // Built only when deleteSql is still empty, so whichever key-based delete runs
                // first fills the cache for the other two.
                deleteSql = "delete from " + AttributeMng.EntityAttribute.TableName + " where " + keyName + " = @" + keyName;
            }
            var para = new List<SGKeyValuePair<string, object>>();
            para.Add(new SGKeyValuePair<string, object>("@" + keyName, Id));

            ExecuteNonQuery(deleteSql, para);
        }

        /// <summary>
        /// Reads the key from the entity through reflection and deletes that row with the shared
        /// deleteSql.
        /// </summary>
        public void Delete(T value)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "没有定义PK,不可以调用Delete(T value)");
            }
            var keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            if (string.IsNullOrEmpty(deleteSql))
            {
                deleteSql = "delete from " + AttributeMng.EntityAttribute.TableName + " where " + keyName + " = @" + keyName;
            }
            var para = new List<SGKeyValuePair<string, object>>();
            para.Add(new SGKeyValuePair<string, object>("@" + keyName, AttributeMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));

            ExecuteNonQuery(deleteSql, para);
        }

        /// <summary>
        /// Deletes each entity by key, one ExecuteNonQuery and one connection per item. An empty
        /// list runs nothing.
        /// </summary>
        public void Delete(IList<T> values)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "没有定义PK,不可以调用Delete(IList<T> values)");
            }
            var keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            if (string.IsNullOrEmpty(deleteSql))
            {
                deleteSql = "delete from " + AttributeMng.EntityAttribute.TableName + " where " + keyName + " = @" + keyName;
            }
            List<SGKeyValuePair<string, object>> para;
            // Each iteration gets a fresh parameter list, so parameters from one row never carry
            // over to the next.
            foreach (T value in values)
            {
                para = new List<SGKeyValuePair<string, object>>();
                para.Add(new SGKeyValuePair<string, object>("@" + keyName, AttributeMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
                ExecuteNonQuery(deleteSql, para);
            }
        }

        /// <summary>
        /// Builds the SET list from every ByDBWrite property in PropertyOrmInfoList order and
        /// matches the row on the primary key. Update adds parameters in exactly this order, with
        /// the key last. Callers must check first that a primary key exists, because this method
        /// reads PKOrmInfo without testing it.
        /// </summary>
        protected string BuildUpdateSql()
        {
            string fielsSql = "";
            foreach (OrmInfo ormInfo in AttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo.ByDBWrite)
                {
                    // Comma-joins "Field = @Field" items. For example, FName and FAge give "FName
                    // = @FName, FAge = @FAge".
                    fielsSql = (string.IsNullOrEmpty(fielsSql) ? "" : fielsSql + ", ") + ormInfo.OrmAttribute.FieldName
                        + " = @" + ormInfo.OrmAttribute.FieldName;
                }
            }
            // The key column sits only in the WHERE clause; it is not part of the property list
            // walked above.
            string keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            return "update " + AttributeMng.EntityAttribute.TableName + " set " + fielsSql + " where " + keyName + " = @" + keyName;
        }

        /// <summary>
        /// Writes every writable column of one entity and matches the row by its primary key.
        /// </summary>
        public void Update(T value)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "没有定义PK,不可以调用Update(T value)");
            }
            // The statement is built once and reused on later calls, so mapping changes made after
            // the first Update are not picked up.
            if (string.IsNullOrEmpty(updateSql))
            {
                updateSql = BuildUpdateSql();
            }

            List<SGKeyValuePair<string, object>> paras = new List<SGKeyValuePair<string, object>>();
            // Walks the same list with the same ByDBWrite filter as BuildUpdateSql, so the
            // parameters line up with the SET placeholders.
            foreach (OrmInfo ormInfo in AttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo.ByDBWrite)
                {
                    AddPara(paras, value, ormInfo);
                }
            }
            string keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            // The key parameter goes last, matching the position of the WHERE placeholder.
            paras.Add(new SGKeyValuePair<string, object>("@" + keyName, AttributeMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
            ExecuteNonQuery(updateSql, paras);
        }

        public void Update(T value, params string[] properties)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "没有定义PK,不可以调用Update(T value)");
            }
            string fielsSql = "";
            List<SGKeyValuePair<string, object>> paras = new List<SGKeyValuePair<string, object>>();
            foreach (string property in properties)
            {
                // The key identifies the row and cannot be changed through this method; naming it
                // throws.
                if (property == AttributeMng.PKOrmInfo.PropertyInfo.Name)
                {
                    throw new Exception("靠PK识别记录，PK本身不可Update:" + typeof(T).Name + "." + property);
                }
                // Every name must resolve to a writable mapped property; a join-only or read-only
                // property throws.
                OrmInfo ormInfo = AttributeMng.GetOrmInfoFormPropertyName(property);
                if (ormInfo == null || !ormInfo.ByDBWrite)
                {
                    throw new Exception(typeof(T).Name + "." + property + " 属性不存或不可更新");
                }
                // SQL text and parameters are appended in the same pass, so their order always
                // agrees.
                fielsSql = (string.IsNullOrEmpty(fielsSql) ? "" : fielsSql + ", ") + ormInfo.OrmAttribute.FieldName
                    + " = @" + ormInfo.OrmAttribute.FieldName;
                AddPara(paras, value, ormInfo);

            }
            string keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            // The finished statement is held in fielsSql, the same variable that held the SET
            // list.
            fielsSql = "update " + AttributeMng.EntityAttribute.TableName + " set " + fielsSql + " where " + keyName + " = @" + keyName;
            paras.Add(new SGKeyValuePair<string, object>("@" + keyName, AttributeMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
            ExecuteNonQuery(fielsSql, paras);
        }

        private void AddPara(IList<SGKeyValuePair<string, object>> paras, object value, OrmInfo ormInfo)
        {
            object valueVal = ormInfo.PropertyInfo.GetValue(value, null);
            // Only DateTime-typed properties are truncated for Access, so the cast below unboxes a
            // DateTime.
            if (DbKind == DB.eDBKind.MicrosoftAccess && ormInfo.PropertyInfo.PropertyType == typeof(DateTime))
            {
                // Access与日期比较，这里转为日期型
                valueVal = ((DateTime)valueVal).Date;
            }
            // A nullable column whose value is its type's default is written as DBNull.Value.
            // Non-nullable defaults go on to NewParameter, which turns null into "" and
            // DateTime.MinValue into 1753-01-01.
            if (ormInfo.AllowNull && valueVal.IsDefault())
            {
                paras.Add(new SGKeyValuePair<string, object>("@" + ormInfo.OrmAttribute.FieldName, DBNull.Value));
            }
            else if (valueVal != null && ormInfo is ValueOrmInfo
                && ormInfo.PropertyInfo.PropertyType == typeof(string)
                && (ormInfo.OrmAttribute as OrmValueAttribute).ValueKind == eOrmValueKind.AllowCutStr)
            {
                // AllowCutStr strings longer than Size are cut to fit. With Size 10,
                // "abcdefghijkl" becomes "abcdefghij"; shorter strings are sent unchanged.
                string valueStr = valueVal.ToString();
                int Size = (ormInfo.OrmAttribute as OrmValueAttribute).Size;
                if (valueStr.Length > Size)
                {
                    valueStr = valueStr.Substring(0, Size);
                }
                paras.Add(new SGKeyValuePair<string, object>("@" + ormInfo.OrmAttribute.FieldName, valueStr));
            }

            else
            {
                // Any other value, including a null for a non-nullable column, is passed on as it
                // is.
                paras.Add(new SGKeyValuePair<string, object>("@" + ormInfo.OrmAttribute.FieldName, valueVal));
            }
        }

        /// <summary>
        /// Appends one " and (...)" group per enabled condition to sql, so sql must already end in
        /// a WHERE with a condition of its own. Every select, count and delete text here ends with
        /// "Where 1 = 1" for this reason. Parameter pairs are added to paras. A null or empty list
        /// returns sql unchanged.
        /// </summary>
        protected string BuildSqlFromWhereAtomList(string sql, IList<WhereAtom> wheres, IList<SGKeyValuePair<string, object>> paras)
        {
            if (wheres == null || wheres.Count == 0)
            {
                return sql;
            }
            string bind;
            OrmInfo ormInfo;
            string comp;

            // Null entries and atoms whose Enabled is false are skipped, which lets callers keep
            // optional conditions in the list.
            foreach (WhereAtom where in wheres)
            {
                // Bind is trimmed before lookup, so " Name " finds the Name property. An empty
                // Bind or an unknown property throws.
                if (where != null && where.Enabled)
                {
                    bind = where.Bind.SafeTrim();
                    if (string.IsNullOrEmpty(bind))
                    {
                        throw new Exception("查询条件必须指定绑定的属性名：" + where.ToString());
                    }
                    ormInfo = AttributeMng.GetOrmInfoFormPropertyName(bind);
                    if (ormInfo == null)
                    {
                        throw new Exception("查询条件指定的属性名不存在或没有对应的表字段：" + typeof(T).Name + "." + bind);
                    }
                    // For a property read from a joined table, the condition targets the source
                    // column under that table's alias, not the alias column name used in the
                    // select list.
                    if (ormInfo is JoinPropertyOrmInfo)
                    {   // 连接表字段
                        string owner = (ormInfo as JoinPropertyOrmInfo).DataSource.Owner.TableAlias;
                        comp = (string.IsNullOrEmpty(owner) ? null : owner + ".") + (ormInfo as JoinPropertyOrmInfo).DataSource.OrmAttribute.FieldName;
                    }
                    else
                    {
                        string owner = ormInfo.Owner.TableAlias;
                        comp = (string.IsNullOrEmpty(owner) ? null : owner + ".") + ormInfo.OrmAttribute.FieldName;
                    }
                    // For example, Bind "Name" on alias "a" with field FName gives comp "a.FName",
                    // and BuildWhereItem wraps the comparison it builds in " and (...)".
                    sql += " and (" + BuildWhereItem(where, comp, paras) + ")";
                }
            }
            return sql;

        }

        /// <summary>
        /// Hands the comparison itself to BuileWhere with the "@" parameter prefix, then copies the
        /// parameters it produced into paras. On SQL Server, bool values become 1 or 0.
        /// </summary>
        protected string BuildWhereItem(WhereAtom where, string identity, IList<SGKeyValuePair<string, object>> paras)
        {
            // The atom is cloned before Bind is replaced by the column expression, so the caller's
            // WhereAtom keeps its property name.
            List<SGKeyValuePair<string, object>> parasInner = new List<SGKeyValuePair<string, object>>();
            where = where.Clone();
            where.Bind = identity;
            // BuileWhere receives DbKind as well, so the comparison text follows the detected
            // dialect.
            string sql = new BuileWhere(DbKind, "@").BuildWhereItem(where, parasInner);
            // 转换一般对象到数据库对象
            foreach (SGKeyValuePair<string, object> para in parasInner)
            {
                // Only bool values are converted. On SQL Server, true becomes 1 and false becomes
                // 0; other kinds receive the bool unchanged.
                if (para.Value is bool)
                {
                    switch (DbKind)
                    {
                        case eDBKind.MicrosoftSqlServer:
                            paras.Add(new SGKeyValuePair<string, object>(para.Key, (bool)para.Value ? 1 : 0));
                            break;
                        default:
                            paras.Add(new SGKeyValuePair<string, object>(para.Key, para.Value));
                            break;
                    }
                }
                else
                {
                    paras.Add(new SGKeyValuePair<string, object>(para.Key, para.Value));
                }
            }
            return sql;
        }

        #region 初始化数据库
        #region MicrosoftSqlServer
        /// <summary>
        /// Creates the SQL Server table in order: the column list, the CREATE TABLE statement,
        /// MS_Description extended properties for the table, key and titled columns, and finally
        /// nonclustered indexes. Each step is a separate ExecuteNonQuery. Once CREATE TABLE
        /// succeeds the table stays even if a later description or index command fails, and
        /// TestTableExist will then report it as present.
        /// </summary>
        private void TryCreateTable_SqlServer()
        {
            string fielsSql = null;
            // The key column comes first. Int64 and int keys become IDENTITY(1,1) columns filled
            // by the database. Guid keys become uniqueidentifier, string keys nvarchar(50), and
            // any other key type throws.
            if (AttributeMng.PKOrmInfo != null)
            {
                string fieldName_Pk = AttributeMng.PKOrmInfo.PkAttribute.FieldName;
                System.Type type = AttributeMng.PKOrmInfo.PropertyInfo.PropertyType;
                if (type == typeof(System.Int64))
                {
                    fielsSql = fieldName_Pk + " bigint IDENTITY(1,1) NOT NULL";
                }
                else if (type == typeof(System.Guid))
                {
                    fielsSql = fieldName_Pk + " uniqueidentifier NOT NULL";
                }
                else if (type == typeof(int))
                {
                    fielsSql = fieldName_Pk + " int IDENTITY(1,1) NOT NULL";
                }
                else if (type == typeof(string))
                {
                    fielsSql = fieldName_Pk + " nvarchar(" + cDictFieldSize.ToString() + ") NOT NULL";
                }
                else
                {
                    throw new Exception("程序错误，不合适的PK数据类型: " + type);
                }
            }
            // Only ByDBWrite properties get columns; join-read properties live in other tables.
            foreach (var pm in AttributeMng.PropertyOrmInfoList)
            {
                if (pm.ByDBWrite)
                {
                    fielsSql = (string.IsNullOrEmpty(fielsSql) ? "" : fielsSql + ", ") + GetCreateTableFieldNode_SqlServer(pm);
                }
            }
            // The key gets a clustered primary key constraint named PK_ followed by the table
            // name, for example PK_TUser.
            if (AttributeMng.PKOrmInfo != null)
            {
                fielsSql = fielsSql + ", CONSTRAINT [PK_" + AttributeMng.EntityAttribute.TableName + "] PRIMARY KEY CLUSTERED ("
                    + AttributeMng.PKOrmInfo.PkAttribute.FieldName + ")";
            }
            fielsSql = "CREATE TABLE " + AttributeMng.EntityAttribute.TableName + " (" + fielsSql + ")";
            ExecuteNonQuery(fielsSql, null);
            // Titles are embedded as N'...' literals with each single quote doubled, so a title
            // such as O'Neil becomes O''Neil inside the command.
            if (!string.IsNullOrEmpty(AttributeMng.EntityAttribute.Title))
            {
                ExecuteNonQuery("EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'" + AttributeMng.EntityAttribute.Title.Replace("'", "''")
                    + "' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'" + AttributeMng.EntityAttribute.TableName + "'", null);
            }
            // The key column's description is the fixed text 主键, whatever title its attribute
            // carries.
            if (AttributeMng.PKOrmInfo != null)
            {
                ExecuteNonQuery("EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'主键' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'"
                    + AttributeMng.EntityAttribute.TableName + "', @level2type=N'COLUMN',@level2name=N'"
                    + AttributeMng.PKOrmInfo.OrmAttribute.FieldName + "'", null);
            }
            foreach (var pm in AttributeMng.PropertyOrmInfoList)
            {
                if (pm.ByDBWrite && !string.IsNullOrEmpty(pm.OrmAttribute.Title))
                {
                    ExecuteNonQuery("EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'" + pm.OrmAttribute.Title.Replace("'", "''")
                        + "' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'" + AttributeMng.EntityAttribute.TableName
                        + "', @level2type=N'COLUMN',@level2name=N'" + pm.OrmAttribute.FieldName + "'", null);
                }
            }

            // Index creation uses the same Index flag test as TryCreateIndex, giving names such as
            // IX_TUser_FName.
            foreach (var pm in AttributeMng.PropertyOrmInfoList)
            {
                if (pm.ByDBWrite)
                {
                    if (pm.OrmAttribute is OrmValueAttribute && (pm.OrmAttribute as OrmValueAttribute).Index
                        || pm.OrmAttribute is OrmJoinFKAttribute && (pm.OrmAttribute as OrmJoinFKAttribute).Index)
                    {
                        string indexName = "IX_" + AttributeMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                        ExecuteNonQuery("CREATE NONCLUSTERED INDEX " + indexName + " ON " + AttributeMng.EntityAttribute.TableName
                            + "(" + pm.OrmAttribute.FieldName + " ASC)", null);
                    }
                }
            }
        }
        /// <summary>
        /// Returns "column type" text for one writable property. Value properties map by CLR type
        /// and foreign-key joins by the key's type. Unsupported types throw, naming T and the
        /// property.
        /// </summary>
        private string GetCreateTableFieldNode_SqlServer(OrmInfo pm)
        {
            //  不会设定是否为NULL属性，SqlServer默认为NULL，删不允许为NULL的数据不如Access那么严格

            System.Type type = pm.PropertyInfo.PropertyType;
            // Enums are stored as int; decimal and double both become decimal(20, 8); byte[]
            // becomes varbinary(MAX).
            if (pm is ValueOrmInfo)
            {
                ValueOrmInfo voi = pm as ValueOrmInfo;
                string fieldName = voi.ValueAttribute.FieldName;
                if (type.IsEnum)
                {
                    return fieldName + " int";
                }
                else if (type == typeof(Int32))
                {
                    return fieldName + " int";
                }
                else if (type == typeof(Int64))
                {
                    return fieldName + " bigint";
                }
                else if (type == typeof(string))
                {
                    if (voi.ValueAttribute.ValueKind == eOrmValueKind.Memo)
                    {
                        return fieldName + " ntext";
                    }
                    else
                    {
                        // For example, Size 0 gives nvarchar(50) and Size 200 gives nvarchar(200).
                        // Memo strings become ntext whatever their Size.
                        return fieldName + " nvarchar(" + (voi.ValueAttribute.Size <= 0 ? cDictFieldSize : voi.ValueAttribute.Size) + ")";
                    }
                }
                else if (type == typeof(DateTime))
                {
                    return fieldName + " DateTime";
                }
                else if (type == typeof(decimal) || type == typeof(double))
                {
                    return fieldName + " decimal(20, 8)";
                }
                else if (type == typeof(bool))
                {
                    return fieldName + " bit";
                }
                else if (type == typeof(Guid))
                {
                    return fieldName + " uniqueidentifier";
                }
                else if (type == typeof(byte[]))
                {
                    return fieldName + " varbinary(MAX)";
                }
                else
                {
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "数据类型不支持: " + type.Name);
                }
            }
            else if (pm is JoinOrmInfo)
            {
                // Foreign-key columns take their SQL type from the property's CLR type, using the
                // same choices as the key column in TryCreateTable_SqlServer but without IDENTITY.
                JoinOrmInfo joi = pm as JoinOrmInfo;
                string FK_Name = joi.JoinFKAttribute.FieldName;
                System.Type type_FK = pm.PropertyInfo.PropertyType;
                if (type_FK == typeof(System.Int64))
                {
                    return FK_Name + " bigint";
                }
                else if (type_FK == typeof(System.Guid))
                {
                    return FK_Name + " uniqueidentifier";
                }
                else if (type_FK == typeof(int))
                {
                    return FK_Name + " int";
                }
                else if (type_FK == typeof(string))
                {
                    // String foreign keys use cStringFKFieldSize and ignore any Size set on the
                    // attribute.
                    return FK_Name + " nvarchar(" + cStringFKFieldSize + ")";
                }
                else
                {
                    throw new Exception("程序错误，FK有不能识别的类型");
                }
            }
            else
            {
                throw new Exception("程序错误，OrmInfo有不能识别的类型：" + pm.GetType().Name);
            }
        }
        #endregion
        #region MicrosoftAccess
        /// <summary>
        /// Creates the table in Access SQL: the column list, CREATE TABLE, then indexes. Unlike the
        /// SQL Server path, it declares no primary key constraint and no descriptions.
        /// </summary>
        private void TryCreateTable_Access()
        {
            string fielsSql = null;
            if (AttributeMng.PKOrmInfo != null)
            {
                string fieldName_Pk = AttributeMng.PKOrmInfo.PkAttribute.FieldName;
                System.Type type = AttributeMng.PKOrmInfo.PropertyInfo.PropertyType;
                // Both int and long keys become Counter, Access's auto-numbered column type. Guid
                // keys are not accepted here and throw.
                if (type == typeof(System.Int64) || type == typeof(int))
                {
                    fielsSql = fieldName_Pk + " Counter";
                }
                else if (type == typeof(string))
                {
                    // String keys are the only columns declared NOT NULL in this dialect.
                    fielsSql = fieldName_Pk + " Text(" + cDictFieldSize + ") NOT NULL";
                }
                else
                {
                    throw new Exception("程序错误，不合适的PK数据类型: " + type);
                }
            }
            // Columns follow PropertyOrmInfoList order, the same order that BuildInsertSql and
            // BuildUpdateSql use.
            foreach (var pm in AttributeMng.PropertyOrmInfoList)
            {
                if (pm.ByDBWrite)
                {
                    fielsSql = (string.IsNullOrEmpty(fielsSql) ? "" : fielsSql + ", ") + GetCreateTableFieldNode_Access(pm);
                }
            }
            fielsSql = "CREATE TABLE " + AttributeMng.EntityAttribute.TableName + " (" + fielsSql + ")";
            ExecuteNonQuery(fielsSql, null);
            // Indexes are created right after the table. Unlike TryCreateIndex_Access, errors here
            // are not caught.
            foreach (var pm in AttributeMng.PropertyOrmInfoList)
            {
                if (pm.ByDBWrite)
                {
                    if (pm.OrmAttribute is OrmValueAttribute && (pm.OrmAttribute as OrmValueAttribute).Index
                        || pm.OrmAttribute is OrmJoinFKAttribute && (pm.OrmAttribute as OrmJoinFKAttribute).Index)
                    {
                        string indexName = "IX_" + AttributeMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                        ExecuteNonQuery("CREATE INDEX " + indexName + " ON " + AttributeMng.EntityAttribute.TableName
                            + "(" + pm.OrmAttribute.FieldName + " ASC)", null);
                    }
                }
            }
        }
        /// <summary>
        /// Access counterpart of GetCreateTableFieldNode_SqlServer. Enums, int and long all become
        /// integer. Memo strings become Memo and other strings Text(n), with n defaulting to 50.
        /// Guid and byte[] are not accepted and throw.
        /// </summary>
        private string GetCreateTableFieldNode_Access(OrmInfo pm)
        {

            System.Type type = pm.PropertyInfo.PropertyType;
            if (pm is ValueOrmInfo)
            {
                ValueOrmInfo voi = pm as ValueOrmInfo;
                string fieldName = voi.ValueAttribute.FieldName;
                if (type.IsEnum
                    || type == typeof(Int32)
                    || type == typeof(Int64))
                {
                    return fieldName + " integer";
                }
                else if (type == typeof(string))
                {
                    if (voi.ValueAttribute.ValueKind == eOrmValueKind.Memo)
                    {
                        return fieldName + " Memo";
                    }
                    else
                    {
                        // For example, Size 0 gives Text(50) and Size 80 gives Text(80).
                        return fieldName + " Text(" + (voi.ValueAttribute.Size <= 0 ? cDictFieldSize : voi.ValueAttribute.Size) + ")";
                    }
                }
                else if (type == typeof(DateTime))
                {
                    return fieldName + " DateTime";
                }
                else if (type == typeof(decimal) || type == typeof(double))
                {
                    return fieldName + " decimal(20, 8)";
                }
                else if (type == typeof(bool))
                {
                    return fieldName + " bit";
                }
                else
                {
                    throw new Exception(typeof(T).Name + "." + pm.PropertyInfo.Name + "数据类型不支持: " + type.Name);
                }
            }
            else if (pm is JoinOrmInfo)
            {
                JoinOrmInfo joi = pm as JoinOrmInfo;
                string FK_Name = joi.JoinFKAttribute.FieldName;
                System.Type type_FK = pm.PropertyInfo.PropertyType;
                // Long foreign keys are stored as integer here, the same type as Int32 ones.
                if (type_FK == typeof(System.Int64) || type_FK == typeof(System.Int32))
                {
                    return FK_Name + " integer";
                }
                else if (type_FK == typeof(string))
                {
                    return FK_Name + " Text(" + cStringFKFieldSize + ")";
                }
                else
                {
                    throw new Exception("程序错误，FK有不能识别的类型");
                }
            }
            else
            {
                throw new Exception("程序错误，OrmInfo有不能识别的类型：" + pm.GetType().Name);
            }
        }
        /// <summary>
        /// Always throws, so TryCreateField on an Access database throws as soon as it reaches a
        /// column that does not exist yet.
        /// </summary>
        private void TryCreateField_Access(IDbCommand cmd, OrmInfo pm)
        {
            throw new Exception("不打算支持");
        }
        /// <summary>
        /// Creates a flagged index on Access. Properties that are not ByDBWrite are ignored;
        /// properties without the Index flag create nothing.
        /// </summary>
        private void TryCreateIndex_Access(OrmInfo pm)
        {
            if (!pm.ByDBWrite)
            {
                return;
            }
            if (pm.OrmAttribute is OrmValueAttribute && (pm.OrmAttribute as OrmValueAttribute).Index
                        || pm.OrmAttribute is OrmJoinFKAttribute && (pm.OrmAttribute as OrmJoinFKAttribute).Index)
            {
                // Any error from CREATE INDEX is swallowed, whatever its cause, so the call
                // returns normally whether or not the index was made.
                string indexName = "IX_" + AttributeMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
                try
                {   // 索引存在会异常
                    ExecuteNonQuery("CREATE INDEX " + indexName + " ON " + AttributeMng.EntityAttribute.TableName
                        + "(" + pm.OrmAttribute.FieldName + " ASC)", null);
                }
                catch
                {
                }
            }
        }
        #endregion
        #endregion
        #endregion

        #region IOrmPlanar
        /// <summary>
        /// Runs the full query without a Top limit and keeps only the first row, or returns null
        /// when there are no rows.
        /// </summary>
        public T QueryOne(params WhereAtom[] where)
        {
            IList<T> results = Query(where);

            if (results != null && results.Count > 0)
            {
                return results[0];
            }
            return null;
        }

        /// <summary>
        /// With no conditions an empty list is passed, and the query returns every row of the
        /// mapped tables.
        /// </summary>
        public IList<T> Query(params WhereAtom[] where)
        {
            if (where == null || where.Length == 0)
            {
                // The cast makes the call resolve to the IList<WhereAtom> overload rather than
                // back to this params overload.
                return Query((IList<WhereAtom>)(new List<WhereAtom>()));
            }
            return Query(new ArrayToGIList<WhereAtom>(where));
        }

        public IList<T> Query(IList<WhereAtom> where)
        {
            return Query(where, null, 0);
        }

        public IList<T> Query(IList<WhereAtom> where, int maxRecordCount)
        {
            return Query(where, null, maxRecordCount);
        }


        public IList<T> Query(IList<WhereAtom> where, IList<OrderAtom> order)
        {
            return Query(where, order, 0);
        }


        /// <summary>
        /// No arguments counts all rows; otherwise the array is wrapped and passed to the list
        /// overload.
        /// </summary>
        public int GetCount(params WhereAtom[] where)
        {
            if (where == null || where.Length == 0)
            {
                return GetCount(new List<WhereAtom>());
            }
            return GetCount(new ArrayToGIList<WhereAtom>(where));
        }

        /// <summary>
        /// Inserts each entity with its own Add call and connection. A null or empty list does
        /// nothing; null items inside the list are skipped by Add.
        /// </summary>
        public void Add(IList<T> values)
        {
            if (values != null && values.Count > 0)
            {
                foreach (T value in values)
                {
                    Add(value);
                }
            }
        }

        /// <summary>
        /// Called with no conditions this deletes every row of the main table, because the
        /// condition list is empty and the SQL ends at "Where 1 = 1".
        /// </summary>
        public void Delete(params WhereAtom[] where)
        {
            if (where == null || where.Length == 0)
            {
                // An empty list, not null, is passed so the list overload follows the same path as
                // for real conditions.
                Delete(new List<WhereAtom>());
            }
            else
            {
                Delete(new ArrayToGIList<WhereAtom>(where));
            }
        }

        /// <summary>
        /// Full-row update of each item in turn, one connection per item.
        /// </summary>
        public void Update(IList<T> values)
        {
            foreach (T value in values)
            {
                Update(value);
            }
        }

        public void Update(IList<T> values, params string[] properties)
        {
            foreach (T value in values)
            {
                Update(value, properties);
            }
        }
        #endregion

        #region loadEntity
        protected object InsertAndReturnId_MS(string InsertSql, IList<SGKeyValuePair<string, object>> Params)
        {
            var conn = ConnProvider.OpenConn();
            try
            {
                // The parameter array is passed where CreateCmdAndSetPara takes an IList; a .NET
                // array implements IList<T>, so this compiles.
                IDbCommand localCommand = CreateCmdAndSetPara(conn, InsertSql, Params == null ? null : Params.ToArray<SGKeyValuePair<string, object>>());
                localCommand.ExecuteNonQuery();
                // Only the command text changes; the insert parameters stay attached, and the
                // scalar query ignores them.
                localCommand.CommandText = "select @@IDENTITY";
                return localCommand.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        protected string BuildInsertSql()
        {
            string fieldName = null;
            string fieldVal = null;
            if (AttributeMng.PKOrmInfo != null)
            {
                // This condition must agree with the one Add uses to decide whether to send a key
                // parameter; otherwise placeholders and parameters would not match.
                if (AttributeMng.PKOrmInfo.PkAttribute.IsCustomerBuild
                    || AttributeMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(Guid))
                {// 插入时需要生成PK
                    string keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
                    fieldName = (string.IsNullOrEmpty(fieldName) ? "" : fieldName + ", ") + keyName;
                    fieldVal = (string.IsNullOrEmpty(fieldVal) ? "" : fieldVal + ", ") + "@" + keyName;
                }
            }
            // Writable properties follow in PropertyOrmInfoList order, the same order AddPara is
            // called in by Add.
            foreach (var ormInfo in AttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo.ByDBWrite)
                {
                    string keyName = ormInfo.OrmAttribute.FieldName;
                    fieldName = (string.IsNullOrEmpty(fieldName) ? "" : fieldName + ", ") + keyName;
                    fieldVal = (string.IsNullOrEmpty(fieldVal) ? "" : fieldVal + ", ") + "@" + keyName;
                }
            }
            return "insert into " + AttributeMng.EntityAttribute.TableName + "(" + fieldName + ") values (" + fieldVal + ")";
        }

        /// <summary>
        /// Inserts one entity and writes any generated key back into it. A null entity is ignored.
        /// The statement is cached in insertSql after the first call.
        /// </summary>
        public void Add(T value)
        {
            if (value == null)
            {
                return;
            }
            if (string.IsNullOrEmpty(insertSql))
            {
                insertSql = BuildInsertSql();
            }
            List<SGKeyValuePair<string, object>> paras = new List<SGKeyValuePair<string, object>>();
            if (AttributeMng.PKOrmInfo != null)
            {
                // A Guid key that is not customer-built gets a new Guid here, replacing any value
                // the caller set, and the caller's object then holds that Guid.
                if (!AttributeMng.PKOrmInfo.PkAttribute.IsCustomerBuild
                    && AttributeMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(Guid))
                {
                    AttributeMng.PKOrmInfo.PropertyInfo.SetValue(value, Guid.NewGuid(), null);
                }
                // The key parameter is added first, matching the key's leading position in
                // BuildInsertSql.
                if (AttributeMng.PKOrmInfo.PkAttribute.IsCustomerBuild
                    || AttributeMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(Guid))
                {// 插入时需要生成PK
                    string keyName = AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
                    paras.Add(new SGKeyValuePair<string, object>("@" + keyName, AttributeMng.PKOrmInfo.PropertyInfo.GetValue(value, null)));
                }
            }
            foreach (var ormInfo in AttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo.ByDBWrite)
                {
                    AddPara(paras, value, ormInfo);
                }
            }
            // The remaining case is a database-generated int or long key: the insert runs through
            // InsertAndReturnId_MS and the new id is written into the entity.
            if (AttributeMng.PKOrmInfo != null && (!AttributeMng.PKOrmInfo.PkAttribute.IsCustomerBuild
                    && AttributeMng.PKOrmInfo.PropertyInfo.PropertyType != typeof(Guid)))
            {// 插入时由数据库生成PK
                // The key's type is checked only after the insert has run, so a key of another
                // type leaves the row inserted and then throws.
                var id = InsertAndReturnId_MS(insertSql, paras.ToArray());
                // @@IDENTITY comes back as a provider numeric value, and Convert brings it to the
                // property's exact type before SetValue.
                if (AttributeMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(Int64))
                {
                    AttributeMng.PKOrmInfo.PropertyInfo.SetValue(value, Convert.ToInt64(id), null);
                }
                else if (AttributeMng.PKOrmInfo.PropertyInfo.PropertyType == typeof(int))
                {
                    AttributeMng.PKOrmInfo.PropertyInfo.SetValue(value, Convert.ToInt32(id), null);
                }
                else
                {
                    throw new Exception("Id类型请用Int64/Int32");
                }
            }
            else
            {
                ExecuteNonQuery(insertSql, paras.ToArray());
            }
        }

        /// <summary>
        /// 根据DataReader中的架构数据，构建持久化类部和DataReader字段的映射
        /// </summary>
        /// <param name="oldMap"></param>
        /// <param name="dr"></param>
        /// <returns></returns>
        protected BufOrmInfo[] MakeMap(BufOrmInfo[] oldMap, IDataReader dr)
        {
            // A map is reused only when the reader has the same number of columns with the same
            // names in the same order; any difference rebuilds it from scratch.
            if (oldMap != null && oldMap.Length == dr.FieldCount)
            {
                bool sameMap = true;
                for (int i = 0; i < dr.FieldCount; i++)
                {
                    if (oldMap[i].DataReaderFieldName != dr.GetName(i))
                    {
                        sameMap = false;
                        break;
                    }
                }
                if (sameMap)
                {
                    return oldMap;
                }
            }
            // Each reader column gets an entry. A column whose name matches no mapped field keeps
            // a null OrmInfo and is ignored by GetEntity.
            BufOrmInfo[] newMap = new BufOrmInfo[dr.FieldCount];
            for (int i = 0; i < dr.FieldCount; i++)
            {
                newMap[i] = new BufOrmInfo();
                newMap[i].DataReaderFieldName = dr.GetName(i);
                // The lookup is by column name, which works because GetFieldSql aliases every
                // selected column to its OrmAttribute field name.
                newMap[i].OrmInfo = AttributeMng.GetOrmInfoFormFieldName(newMap[i].DataReaderFieldName);
                // Convert is set when the CLR type name and the provider's type name differ,
                // ignoring case. For example, Int32 against "int" gives "INT32" ≠ "INT", so
                // Convert is true; DateTime against "datetime" matches, so it is false. Enum
                // properties never set the flag.
                if (newMap[i].OrmInfo != null
                    && newMap[i].OrmInfo.PropertyInfo.PropertyType.Name.ToUpper() != dr.GetDataTypeName(i).ToUpper()
                    && !(newMap[i].OrmInfo.PropertyInfo.PropertyType.IsEnum))
                {
                    newMap[i].Convert = true;
                }
            }
            return newMap;
        }

        /// <summary>
        /// Creates a new T and copies every mapped, non-null column into its property. A DBNull
        /// column leaves the property at whatever value new T() gave it.
        /// </summary>
        protected T GetEntity(BufOrmInfo[] map, IDataReader dr)
        {
            T entity = new T();
            for (int i = 0; i < map.Length; i++)
            {
                if (map[i].OrmInfo != null)
                {
                    try
                    {
                        if (!dr.IsDBNull(i))
                        {
                            // Flagged columns go through Convert.ChangeType to the property type,
                            // for example a provider Int64 into an Int32 property. Unflagged
                            // values, enums included, are assigned exactly as the reader returns
                            // them.
                            if (map[i].Convert)
                            {
                                map[i].OrmInfo.PropertyInfo.SetValue(entity, Convert.ChangeType(dr[i], map[i].OrmInfo.PropertyInfo.PropertyType), null);
                            }
                            else
                            {
                                map[i].OrmInfo.PropertyInfo.SetValue(entity, dr[i], null);
                            }
                        }
                    }
                    catch (Exception err)
                    {
                        // The rethrown exception names the column, both types and the property;
                        // only the original message is carried over, not the original exception
                        // object.
                        throw new Exception("数据库反持久化对象的属性值时出错，\r\n  字段名： " + dr.GetName(i)
                            + "\r\n  字段类型： " + dr.GetDataTypeName(i)
                            + "\r\n\r\n  属性名： " + map[i].OrmInfo.PropertyInfo.Name + "\r\n  属性类型： " + map[i].OrmInfo.PropertyInfo.PropertyType + "\r\n\r\n  错误信息： "
                            + err.Message
                            );
                    }
                }
            }
            return entity;
        }

        /// <summary>
        /// Reads at most the first row of the result and maps it with its own cached map. It
        /// returns null when there is no row.
        /// </summary>
        protected T GetEntity(string Sql, params SGKeyValuePair<string, object>[] Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand cmd = CreateCmdAndSetPara(conn, Sql, Paras);
                IDataReader dr = cmd.ExecuteReader();
                // The single-row path keeps a separate map field from GetSqlResult, so alternating
                // between the two does not rebuild each other's map.
                MapBuf_GetEntity_DataReader = MakeMap(MapBuf_GetEntity_DataReader, dr);
                if (dr.Read())
                {
                    return GetEntity(MapBuf_GetEntity_DataReader, dr);
                }
                return null;
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }
        /// <summary>
        /// Column map reused by the single-row GetEntity path.
        /// </summary>
        protected BufOrmInfo[] MapBuf_GetEntity_DataReader;
        /// <summary>
        /// Column map reused by GetSqlResult for all multi-row reads.
        /// </summary>
        protected BufOrmInfo[] MapBuf_GetCollect_DataReader;

        /// <summary>
        /// Runs any SQL and maps every row to a T through the shared collection map. Columns are
        /// matched by name, so hand-written SQL needs column names or aliases equal to the mapped
        /// field names.
        /// </summary>
        public IList<T> GetSqlResult(string sql, IList<SGKeyValuePair<string, object>> Paras)
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, Paras);
                IDataReader dr = cmd.ExecuteReader();
                // The map is checked against this reader's columns before any row is read, so a
                // change in query shape forces a rebuild.
                MapBuf_GetCollect_DataReader = MakeMap(MapBuf_GetCollect_DataReader, dr);
                IList<T> results = new List<T>();
                while (dr.Read())
                {
                    results.Add(GetEntity(MapBuf_GetCollect_DataReader, dr));
                }
                return results;
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// Loads one entity by key using the cached select text. It throws when T has no primary
        /// key and returns null when no row matches.
        /// </summary>
        public T GetEntity(object id)
        {
            if (AttributeMng.PKOrmInfo == null)
            {
                throw new Exception(typeof(T).Name + "没有定义PK,不可以调用Query(object id)");
            }

            // The key column is qualified with the main table alias, because joined tables may
            // have columns of the same name.
            string keyField = AttributeMng.TableAlias + "." + AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            // For example, alias "a" and field FId give parameter "@a_FId".
            string para = AttributeMng.TableAlias + "_" + AttributeMng.PKOrmInfo.OrmAttribute.FieldName;
            // GetQuerySql returns text without the Select keyword, so it is added here before the
            // key condition is appended.
            string sql = "Select " + GetQuerySql() + " and " + keyField + " = @" + para;

            return this.GetEntity(sql, new SGKeyValuePair<string, object>[]
			{
				new SGKeyValuePair<string, object>("@" + para, id)
			});
        }

        /// <summary>
        /// Builds and caches the select list, FROM and joins, ending in "Where 1 = 1" so conditions
        /// can be appended with " and". The Select keyword is left out so callers can put "Top n"
        /// in front.
        /// </summary>
        protected string GetQuerySql()
        {
            // Built once per instance and reused by Query, GetEntity and BlurryQuery.
            if (string.IsNullOrEmpty(QuerySql))
            {
                string filds = "";
                // The key column is listed first, before every ByDBRead property.
                if (AttributeMng.PKOrmInfo != null)
                {
                    filds = GetFieldSql(AttributeMng.PKOrmInfo);
                }
                foreach (OrmInfo ormInfo in AttributeMng.PropertyOrmInfoList)
                {
                    if (ormInfo.ByDBRead)
                    {
                        // The null in the first step concatenates as an empty string, so the first
                        // field gets no leading comma.
                        filds = (string.IsNullOrEmpty(filds) ? null : filds + ", \r\n") + GetFieldSql(ormInfo);
                    }
                }
                string from = BuildFrom();
                // The base select always ends in "Where 1 = 1", which gives appended " and (...)"
                // groups something to attach to.
                QuerySql = filds + "\r\n\r\nFrom \r\n" + from + "\r\n\r\nWhere 1 = 1";
            }
            return QuerySql;
        }

        /// <summary>
        /// Fills in the Top limit, conditions and order around the cached select text.
        /// maxRecordCount of zero or below means no limit.
        /// </summary>
        public IList<T> Query(IList<WhereAtom> where, IList<OrderAtom> order, int maxRecordCount)
        {
            string sql = GetQuerySql();
            // For example, maxRecordCount 10 produces "Select Top 10" followed by a line break and
            // the field list.
            if (maxRecordCount > 0)
            {
                sql = "Select Top " + maxRecordCount + "\r\n" + sql;
            }
            else
            {
                sql = "Select \r\n" + sql;
            }
            List<SGKeyValuePair<string, object>> paras = new List<SGKeyValuePair<string, object>>();
            sql = BuildSqlFromWhereAtomList(sql, where, paras);
            // BuileOrder returns null when there is nothing to sort by, and appending null adds
            // nothing.
            sql += BuileOrder(order);
            return GetSqlResult(sql, paras);
        }

        /// <summary>
        /// Cached full select text without the Select keyword, built by GetQuerySql().
        /// </summary>
        protected string QuerySql;
        /// <summary>
        /// Cached select text for the last exception list passed to
        /// GetQuerySql(IList&lt;string&gt;). It is a single slot, so alternating between two lists
        /// rebuilds it every time.
        /// </summary>
        private string QuerySqlExcept;
        private IList<string> exceptProperties;

        /// <summary>
        /// Compares two lists element by element with ordinal string equality and in order, so
        /// ["A", "B"] and ["B", "A"] are not equal. Two nulls, or the same instance, compare as
        /// equal; exactly one null does not.
        /// </summary>
        private bool CompareStringList(IList<string> a, IList<string> b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            // The exclusive or is true only when exactly one side is null, which protects the
            // Count access below.
            if (a == null ^ b == null)
            {
                return false;
            }
            if (a.Count != b.Count)
            {
                return false;
            }
            for (int i = 0; i < a.Count; i++)
            {
                if (a[i] != b[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Exact, case-sensitive match against the stored exception list; a null or empty list
        /// excludes nothing.
        /// </summary>
        private bool inExceptProperties(string s)
        {
            if (exceptProperties == null || exceptProperties.Count == 0)
            {
                return false;
            }
            foreach (string st in exceptProperties)
            {
                if (st == s)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Like GetQuerySql(), but leaves out the listed properties. The key column is always kept,
        /// because only PropertyOrmInfoList entries are filtered.
        /// </summary>
        protected string GetQuerySql(IList<string> exceptProperties)
        {
            // The text is rebuilt whenever the requested list differs from the one stored with the
            // cached text.
            if (string.IsNullOrEmpty(QuerySqlExcept) || !CompareStringList(this.exceptProperties, exceptProperties))
            {
                this.exceptProperties = exceptProperties.GetCopy<string>();
                string filds = "";
                if (AttributeMng.PKOrmInfo != null)
                {
                    filds = GetFieldSql(AttributeMng.PKOrmInfo);
                }
                foreach (OrmInfo ormInfo in AttributeMng.PropertyOrmInfoList)
                {
                    // Names are matched against the property name (PropertyInfo.Name), not the
                    // column name.
                    if (ormInfo.ByDBRead && !inExceptProperties(ormInfo.PropertyInfo.Name))
                    {
                        filds = (string.IsNullOrEmpty(filds) ? null : filds + ", \r\n") + GetFieldSql(ormInfo);
                    }
                }
                string from = BuildFrom();
                QuerySqlExcept = filds + "\r\n\r\nFrom \r\n" + from + "\r\nWhere 1 = 1";
            }
            return QuerySqlExcept;
        }

        /// <summary>
        /// Same as Query(where, order, maxRecordCount), except that columns for the excluded
        /// properties are not selected, so those properties keep their default values.
        /// </summary>
        public IList<T> Query(IList<WhereAtom> where, IList<OrderAtom> order, IList<string> exceptProperties, int maxRecordCount)
        {
            string sql = GetQuerySql(exceptProperties);
            if (maxRecordCount > 0)
            {
                sql = "Select Top " + maxRecordCount + "\r\n" + sql;
            }
            else
            {
                sql = "Select \r\n" + sql;
            }
            List<SGKeyValuePair<string, object>> paras = new List<SGKeyValuePair<string, object>>();
            sql = BuildSqlFromWhereAtomList(sql, where, paras);
            sql += BuileOrder(order);
            return GetSqlResult(sql, paras);
        }


        /// <summary>
        /// Fuzzy search with no extra conditions and no ordering.
        /// </summary>
        public IList<T> BlurryQuery(string key, int maxRecordCount, params string[] properties)
        {
            return BlurryQuery(null, null, key, maxRecordCount, properties);
        }

        /// <summary>
        /// Adds an OR group of LIKE tests over the named string properties to the usual query. For
        /// example, key "ab" is bound as "%ab%", matching any value that contains "ab".
        /// </summary>
        public IList<T> BlurryQuery(IList<WhereAtom> where, IList<OrderAtom> order, string key, int maxRecordCount, params string[] properties)
        {
            string sql = GetQuerySql();
            if (maxRecordCount > 0)
            {
                sql = "Select Top " + maxRecordCount + "\r\n" + sql;
            }
            else
            {
                sql = "Select \r\n" + sql;
            }
            List<SGKeyValuePair<string, object>> paras = new List<SGKeyValuePair<string, object>>();
            sql = BuildSqlFromWhereAtomList(sql, where, paras);
            // An empty key or an empty property list skips the LIKE group, and the query returns
            // everything the other conditions allow.
            if (properties != null && properties.Length > 0 && !string.IsNullOrEmpty(key))
            {
                // The key is wrapped in % on both sides. Any % or _ inside the key is sent as
                // typed, and LIKE treats those characters as wildcards.
                paras.Add(new SGKeyValuePair<string, object>(cBlurryQueryKeypara, "%" + key + "%"));
                sql = BuildBlurryQueryWhere(sql, properties);
            }
            sql += BuileOrder(order);
            return GetSqlResult(sql, paras);
        }

        protected string BuildBlurryQueryWhere(string sql, string[] properties)
        {
            if (properties == null || properties.Length == 0)
            {
                return sql;
            }
            string expr = "";
            OrmInfo info;
            string comp;
            foreach (var property in properties)
            {
                info = AttributeMng.GetOrmInfoFormPropertyName(property);
                if (info == null)
                {
                    throw new Exception("查询条件指定的属性名不存在或没有对应的表字段：" + typeof(T).Name + "." + property);
                }
                // Only string properties are accepted; any other type throws before the SQL is
                // finished.
                if (info.PropertyInfo.PropertyType != typeof(string))
                {
                    throw new Exception("查询条件指定的属性必须是字符串类型：" + typeof(T).Name + "." + property);
                }
                if (info is JoinPropertyOrmInfo)
                {   // 连接表字段
                    string owner = (info as JoinPropertyOrmInfo).DataSource.Owner.TableAlias;
                    comp = (string.IsNullOrEmpty(owner) ? null : owner + ".") + (info as JoinPropertyOrmInfo).DataSource.OrmAttribute.FieldName;
                }
                else
                {
                    string owner = info.Owner.TableAlias;
                    comp = (string.IsNullOrEmpty(owner) ? null : owner + ".") + info.OrmAttribute.FieldName;
                }
                // Every item uses the same parameter name, so the parameter is added once however
                // many properties are listed.
                string item = comp + " like "
                               + cBlurryQueryKeypara;
                expr = (string.IsNullOrEmpty(expr) ? item : expr + " or " + item);
            }
            return sql + " and (" + expr + ")";
        }

        /// <summary>
        /// Builds " Order By ..." from the atoms in sequence. For example, Name then Age descending
        /// give " Order By a.FName, a.FAge Desc ". It returns null for a null or empty list.
        /// </summary>
        protected string BuileOrder(IList<OrderAtom> order)
        {
            if (order == null || order.Count == 0)
            {
                // Returning null rather than "" lets callers append the result with += whether or
                // not there is any ordering.
                return null;
            }
            string orderSql = null;
            foreach (OrderAtom orderAtom in order)
            {
                string orderProperty = orderAtom.OrderProperty.SafeTrim();
                if (string.IsNullOrEmpty(orderProperty))
                {
                    throw new Exception("必须指定排序的属性名：" + orderAtom.ToString());
                }
                OrmInfo ormInfo = AttributeMng.GetOrmInfoFormPropertyName(orderProperty);
                if (ormInfo == null)
                {
                    throw new Exception("指定排序的属性名不存在或没有对应的表字段：" + typeof(T).Name + "." + orderProperty);
                }
                string bindOrm;
                if (ormInfo is JoinPropertyOrmInfo)
                {   // 连接表字段
                    // Joined properties sort by their source column under the joined table's
                    // alias. Unlike the WHERE builders, the alias and dot are added even when the
                    // alias is empty.
                    bindOrm = (ormInfo as JoinPropertyOrmInfo).DataSource.Owner.TableAlias + "." + (ormInfo as JoinPropertyOrmInfo).DataSource.OrmAttribute.FieldName;
                }
                else
                {
                    bindOrm = ormInfo.Owner.TableAlias + "." + ormInfo.OrmAttribute.FieldName;
                }
                // Each atom's OrderProperty is trimmed first; an empty name or an unknown property
                // throws.
                orderSql = (string.IsNullOrEmpty(orderSql) ? null : orderSql + ", ") + bindOrm + (orderAtom.IsDesc ? " Desc " : "");
            }
            orderSql = " Order By " + orderSql;
            return orderSql;
        }

        #region IOrmPlanar
        /// <summary>
        /// Counts rows over the same FROM and joins as the select, so an inner join on a non-null
        /// foreign key counts only main-table rows that have a match.
        /// </summary>
        public int GetCount(IList<WhereAtom> where)
        {
            // The count text is built once per instance.
            if (string.IsNullOrEmpty(GetCountSql))
            {
                string from = BuildFrom();
                GetCountSql = "Select count(1) From \r\n" + from + "\r\nWhere 1 = 1";
            }
            string Sql = GetCountSql;
            List<SGKeyValuePair<string, object>> madeDictPara = new List<SGKeyValuePair<string, object>>();
            Sql = BuildSqlFromWhereAtomList(Sql, where, madeDictPara);
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand cmd = CreateCmdAndSetPara(conn, Sql, madeDictPara);
                return Convert.ToInt32(cmd.ExecuteScalar());
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }
        private string GetCountSql;

        /// <summary>
        /// Deletes rows of the main table only, choosing them through the full FROM with its joins
        /// so conditions may refer to joined columns. An empty condition list deletes every row.
        /// </summary>
        public void Delete(IList<WhereAtom> where)
        {
            if (string.IsNullOrEmpty(DeleteSql))
            {
                string from = BuildFrom();
                // "Delete alias From ..." is the T-SQL form of a delete over joined tables; only
                // rows of the aliased main table are removed.
                DeleteSql = "Delete " + AttributeMng.TableAlias + " From \r\n" + from + "\r\nWhere 1 = 1";
            }
            string Sql = DeleteSql;
            List<SGKeyValuePair<string, object>> madeDictPara = new List<SGKeyValuePair<string, object>>();
            Sql = BuildSqlFromWhereAtomList(Sql, where, madeDictPara);
            ExecuteNonQuery(Sql, madeDictPara);
        }
        /// <summary>
        /// Cache for deletes by condition, separate from the lower-case deleteSql used for deletes
        /// by key.
        /// </summary>
        private string DeleteSql;


        /// <summary>
        /// Returns complete select text with the conditions appended, built fresh on each call.
        /// Parameter values go into a local list that is never returned, so the text still holds @
        /// placeholders without their values.
        /// </summary>
        public string GetQuerySql(IList<WhereAtom> where)
        {
            string filds = "";
            if (AttributeMng.PKOrmInfo != null)
            {
                filds = GetFieldSql(AttributeMng.PKOrmInfo);
            }
            foreach (OrmInfo ormInfo in AttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo.ByDBRead)
                {
                    filds = (string.IsNullOrEmpty(filds) ? null : filds + ", \r\n") + GetFieldSql(ormInfo);
                }
            }
            string from = BuildFrom();
            string Sql = "Select \r\n" + filds + "\r\n\r\nFrom \r\n" + from + "\r\nWhere 1 = 1";
            List<SGKeyValuePair<string, object>> madeDictPara = new List<SGKeyValuePair<string, object>>();
            return BuildSqlFromWhereAtomList(Sql, where, madeDictPara);
        }

        /// <summary>
        /// Returns one select-list line, for example "    a.FName as FName". A join property reads
        /// from the joined alias but is labeled with its own field name, which is the name MakeMap
        /// looks up.
        /// </summary>
        private string GetFieldSql(OrmInfo ormInfo)
        {
            if (ormInfo is JoinPropertyOrmInfo)
            {   // 连接表字段
                JoinPropertyOrmInfo jpoi = ormInfo as JoinPropertyOrmInfo;
                return "    " + jpoi.DataSource.Owner.TableAlias + "." + jpoi.DataSource.OrmAttribute.FieldName + " as " + jpoi.OrmAttribute.FieldName;
            }
            else
            {
                return "    " + ormInfo.Owner.TableAlias + "." + ormInfo.OrmAttribute.FieldName + " as " + ormInfo.OrmAttribute.FieldName;
            }
        }

        /// <summary>
        /// Starts FROM with the main table and its alias, then adds a join for each JoinOrmInfo on
        /// the main mapping. LinkTable recurses to reach deeper joins. It throws when T has no
        /// entity attribute.
        /// </summary>
        protected string BuildFrom()
        {
            if (AttributeMng.EntityAttribute == null)
            {
                throw new Exception("自动构建查询条件的实体必须用OrmEntity标签指定对应的表，实体类：\r\n" + AttributeMng.EntityType.FullName);
            }
            // Every table keeps the alias from its attribute manager, so the field, condition and
            // order builders can refer to "alias.column" throughout.
            string From = "    " + AttributeMng.EntityAttribute.TableName + " " + AttributeMng.TableAlias + "\r\n";
            foreach (OrmInfo ormInfo in AttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo is JoinOrmInfo)
                {
                    LinkTable(ormInfo as JoinOrmInfo, ref From);
                }
            }
            return From;
        }


        /// <summary>
        /// Appends one JOIN for a foreign-key property and then, depth first, the joins of the
        /// joined mapping. The ON clause links the foreign key column to the target's primary key,
        /// or to the property named by JoinToProperty.
        /// </summary>
        private void LinkTable(JoinOrmInfo joinOrmInfo, ref string From)
        {
            if (joinOrmInfo.JoinAttributeMng == null)
            {// 通过设定JoinToProperty属性构成连接表已经显式实现
                return;
            }
            // Access 多表连接需要用括号包起前面的连接
            if (DbKind == DB.eDBKind.MicrosoftAccess && !string.IsNullOrEmpty(From))
            {
                // After two joins, Access FROM text looks like "((TUser a ... inner join ...) left
                // join ...)", one pair of parentheses per join.
                From = "(" + From + ")";
            }
            // The left side of ON is the foreign key column qualified with the owning table's
            // alias.
            string joinStr = joinOrmInfo.Owner.TableAlias + "." + joinOrmInfo.OrmAttribute.FieldName;
            OrmInfo fkJoinTo;
            // Without JoinToProperty the join targets the joined table's primary key; a named
            // target must exist in the joined mapping or the method throws.
            if (string.IsNullOrEmpty(joinOrmInfo.JoinFKAttribute.JoinToProperty))
            {
                fkJoinTo = joinOrmInfo.JoinAttributeMng.PKOrmInfo;
            }
            else
            {
                fkJoinTo = joinOrmInfo.JoinAttributeMng.GetOrmInfoFormPropertyName(joinOrmInfo.JoinFKAttribute.JoinToProperty);
            }
            if (fkJoinTo == null)
            {
                throw new Exception(joinOrmInfo.Owner.EntityType.Name + "." + joinOrmInfo.PropertyInfo.Name
                    + "joinOrmInfo指定的JoinToProperty不存在");
            }
            joinStr = joinStr + " = " + fkJoinTo.Owner.TableAlias + "." + fkJoinTo.OrmAttribute.FieldName;
            // A foreign key that allows null uses a left join, which keeps main rows that have no
            // match; otherwise an inner join drops them.
            From = From + "    " + (joinOrmInfo.JoinFKAttribute.AllowNull ? "left join" : "inner join") + " " + joinOrmInfo.JoinAttributeMng.EntityAttribute.TableName
                    + " " + joinOrmInfo.JoinAttributeMng.TableAlias + " on (" + joinStr + ")\r\n";
            // Nested join properties whose own JoinAttributeMng is null add no join here.
            foreach (OrmInfo ormInfo in joinOrmInfo.JoinAttributeMng.PropertyOrmInfoList)
            {
                if (ormInfo is JoinOrmInfo)
                {
                    JoinOrmInfo joinOrmInfoInner = ormInfo as JoinOrmInfo;
                    if (joinOrmInfoInner.JoinAttributeMng != null)
                    {
                        LinkTable(joinOrmInfoInner, ref From);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Probes for the table with a query that matches no row. Any exception, including a
        /// connection or permission error, is reported as false, meaning the table does not exist.
        /// </summary>
        public bool TestTableExist()
        {
            if (AttributeMng.EntityAttribute == null)
            {
                throw new Exception(typeof(T).Name + "没有加OrmEntityAttribute特性，不能通过Ormapping框架完成持久化");
            }
            if (string.IsNullOrEmpty(AttributeMng.EntityAttribute.TableName))
            {
                throw new Exception(typeof(T).Name + "必须设置FieldName特性指定持久化到哪张表");
            }
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand cmd = conn.CreateCommand();
                // The WHERE 1 = 2 clause matches no row, so the statement only checks that the
                // table name resolves.
                cmd.CommandText = "select count(1) from " + AttributeMng.EntityAttribute.TableName + " where 1 = 2";
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                // Swallowing every error here means TryCreateTable will attempt a CREATE TABLE
                // after any probe failure.
                return false;
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// Drops the table under Table and lets any error propagate; TryDeleteTable is the variant
        /// that reports failure as false.
        /// </summary>
        public void DeleteTable()
        {
            ExecuteNonQuery("drop table " + Table, null);
        }
        /// <summary>
        /// Same drop, but any error becomes a false result, so a missing table is not distinguished
        /// from other failures.
        /// </summary>
        public bool TryDeleteTable()
        {
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                IDbCommand cmd = conn.CreateCommand();
                cmd.CommandText = "drop table " + Table;
                cmd.ExecuteNonQuery();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }

        /// <summary>
        /// Creates the table only when the probe fails; an existing table is left untouched, even
        /// when its columns differ from the mapping.
        /// </summary>
        public void TryCreateTable()
        {
            if (TestTableExist())
            {
                return;
            }
            if (DbKind == eDBKind.MicrosoftSqlServer)
            {
                TryCreateTable_SqlServer();
            }
            else if (DbKind == DB.eDBKind.MicrosoftAccess)
            {
                TryCreateTable_Access();
            }
            else
            {
                throw new Exception("暂时不支持此数据库类型: " + DbKind);
            }
        }

        /// <summary>
        /// For each named property, probes its column and, if the probe fails, adds it with ALTER
        /// TABLE. Every name must be a writable property of the main table, or the method throws.
        /// One connection and command serve every property.
        /// </summary>
        public void TryCreateField(params string[] propertis)
        {
            if (propertis == null || propertis.Length == 0)
            {
                return;
            }
            // The command is created outside the try block, but the connection is still returned
            // in the finally.
            IDbConnection conn = ConnProvider.OpenConn();
            IDbCommand cmd = conn.CreateCommand();
            try
            {
                OrmInfo ormInfo;
                foreach (string property in propertis)
                {
                    ormInfo = AttributeMng.GetOrmInfoFormPropertyName(property);
                    if (ormInfo == null || ormInfo.OrmAttribute == null || !ormInfo.ByDBWrite)
                    {
                        throw new Exception(AttributeMng.EntityType.Name + "." + property + "不存在或不是一个映射到主表的属性");
                    }
                    try
                    {
                        // Any failure of this probe, not only a missing column, leads to an ALTER
                        // TABLE attempt.
                        cmd.CommandText = "select " + ormInfo.OrmAttribute.FieldName + " from " + AttributeMng.EntityAttribute.TableName + " where 1 = 2";
                        cmd.ExecuteNonQuery();
                    }
                    catch
                    {
                        // Errors thrown while adding the column inside this catch are not caught
                        // here and propagate to the caller.
                        if (DbKind == eDBKind.MicrosoftSqlServer)
                        {
                            TryCreateField_SqlServer(cmd, ormInfo);
                        }
                        else if (DbKind == DB.eDBKind.MicrosoftAccess)
                        {
                            TryCreateField_Access(cmd, ormInfo);
                        }
                        else
                        {
                            throw new Exception("暂时不支持此数据库类型: " + DbKind);
                        }
                    }
                }
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
        }
        /// <summary>
        /// Adds one column on the caller's command and connection, then its description when the
        /// attribute has a Title. Single quotes in the title are doubled as in
        /// TryCreateTable_SqlServer.
        /// </summary>
        private void TryCreateField_SqlServer(IDbCommand cmd, OrmInfo pm)
        {
            cmd.CommandText = "ALTER TABLE " + AttributeMng.EntityAttribute.TableName + " ADD " + GetCreateTableFieldNode_SqlServer(pm);
            cmd.ExecuteNonQuery();
            if (!string.IsNullOrEmpty(pm.OrmAttribute.Title))
            {
                cmd.CommandText = "EXEC sys.sp_addextendedproperty @name=N'MS_Description', @value=N'" + pm.OrmAttribute.Title.Replace("'", "''")
                + "' , @level0type=N'SCHEMA',@level0name=N'dbo', @level1type=N'TABLE',@level1name=N'" + AttributeMng.EntityAttribute.TableName
                + "', @level2type=N'COLUMN',@level2name=N'" + pm.OrmAttribute.FieldName + "'";
                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Creates indexes for the named properties that carry the Index flag; properties without
        /// the flag are skipped silently. Unknown or non-writable properties throw.
        /// </summary>
        public void TryCreateIndex(params string[] propertis)
        {
            if (propertis == null || propertis.Length == 0)
            {
                return;
            }
            OrmInfo ormInfo;
            foreach (string property in propertis)
            {
                ormInfo = AttributeMng.GetOrmInfoFormPropertyName(property);
                if (ormInfo == null || ormInfo.OrmAttribute == null || !ormInfo.ByDBWrite)
                {
                    throw new Exception(AttributeMng.EntityType.Name + "." + property + "不存在或不是一个映射到主表的属性");
                }
                // The flag is read from either value or foreign-key attributes, the same test the
                // table creators use.
                if (ormInfo.OrmAttribute is OrmValueAttribute && (ormInfo.OrmAttribute as OrmValueAttribute).Index
                    || ormInfo.OrmAttribute is OrmJoinFKAttribute && (ormInfo.OrmAttribute as OrmJoinFKAttribute).Index)
                {
                    if (DbKind == eDBKind.MicrosoftSqlServer)
                    {
                        TryCreateIndex_SqlServer(ormInfo);
                    }
                    else if (DbKind == DB.eDBKind.MicrosoftAccess)
                    {
                        TryCreateIndex_Access(ormInfo);
                    }
                    else
                    {
                        throw new Exception("暂时不支持此数据库类型: " + DbKind);
                    }
                }
            }
        }
        /// <summary>
        /// Looks up an index named IX_ plus table and field, for example IX_TUser_FName, and
        /// creates it only when the catalog query returns nothing.
        /// </summary>
        private void TryCreateIndex_SqlServer(OrmInfo pm)
        {
            string indexName = "IX_" + AttributeMng.EntityAttribute.TableName + "_" + pm.OrmAttribute.FieldName;
            object indexCount = null;
            IDbConnection conn = ConnProvider.OpenConn();
            try
            {
                // The index name is put into the SQL text by string.Format rather than sent as a
                // parameter.
                string sql = string.Format(cFindIndexSql_SqlServer, indexName);
                IDbCommand cmd = CreateCmdAndSetPara(conn, sql, null);
                indexCount = cmd.ExecuteScalar();
            }
            finally
            {
                ConnProvider.CloseConn(conn);
            }
            // Only a null scalar, meaning no row, triggers creation; an existing index returns 1
            // and is left alone.
            if (indexCount == null)
            {
                ExecuteNonQuery("CREATE NONCLUSTERED INDEX " + indexName + " ON " + AttributeMng.EntityAttribute.TableName
                            + "(" + pm.OrmAttribute.FieldName + " ASC)", null);
            }
        }

        /// <summary>
        /// One entry per reader column, pairing the column name with its mapped OrmInfo, or null,
        /// and the Convert flag that tells GetEntity to use Convert.ChangeType.
        /// </summary>
        protected class BufOrmInfo
        {
            public string DataReaderFieldName;
            public bool Convert;
            public OrmInfo OrmInfo;
        }

        #endregion
    }
}
