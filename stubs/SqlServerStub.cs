// Stand-in for Microsoft SQL Server, which is not on these machines. An ADO.NET connection whose
// connection string names the SQLOLEDB provider, so the library takes its SQL Server path, and
// which hands the real work to SQLite (Mono.Data.Sqlite). Only the T-SQL forms the library's own
// SQL uses and SQLite lacks are rewritten. Compiled into the tests and the example, not the library.
using System;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;
using TorsaRen.DB;

namespace TorsaRen.Stubs
{
    /// <summary>
    /// Opens a new stand-in connection to one database file for every call, as a caller's
    /// provider for SQL Server would.
    /// </summary>
    public class SqlServerStubProvider : IDbConnProvider
    {
        private readonly string connStr;

        public SqlServerStubProvider(string databaseFile)
        {
            connStr = "Provider=SQLOLEDB.1;Data Source=" + databaseFile;
        }

        public bool TestDb()
        {
            CloseConn(OpenConn());
            return true;
        }

        public string GetConnStr()
        {
            return connStr;
        }

        public IDbConnection OpenConn()
        {
            IDbConnection conn = new SqlServerStubConnection(connStr);
            conn.Open();
            return conn;
        }

        public void CloseConn(IDbConnection conn)
        {
            conn.Close();
            conn.Dispose();
        }
    }

    /// <summary>
    /// Case-insensitive text order, registered for the collation name SQL Server uses.
    /// </summary>
    [SqliteFunction(Name = "Chinese_PRC_CI_AS", FuncType = FunctionType.Collation)]
    public class ChinesePrcCiAsCollation : SqliteFunction
    {
        public override int Compare(string param1, string param2)
        {
            return string.Compare(param1, param2, StringComparison.OrdinalIgnoreCase);
        }
    }

    public class SqlServerStubConnection : IDbConnection
    {
        static SqlServerStubConnection()
        {
            SqliteFunction.RegisterFunction(typeof(ChinesePrcCiAsCollation));
        }

        internal readonly SqliteConnection Inner;
        private string connectionString;

        /// <summary>
        /// "Provider=SQLOLEDB.1;Data Source=FILE": the SQLite database file.
        /// </summary>
        public SqlServerStubConnection(string connectionString)
        {
            this.connectionString = connectionString;
            Match file = Regex.Match(connectionString, @"Data Source=([^;]+)", RegexOptions.IgnoreCase);
            Inner = new SqliteConnection("Data Source=" + file.Groups[1].Value + ";Version=3");
        }

        public string ConnectionString
        {
            get { return connectionString; }
            set { connectionString = value; }
        }

        public int ConnectionTimeout { get { return Inner.ConnectionTimeout; } }
        public string Database { get { return Inner.Database; } }
        public ConnectionState State { get { return Inner.State; } }
        public IDbTransaction BeginTransaction() { return Inner.BeginTransaction(); }
        public IDbTransaction BeginTransaction(IsolationLevel il) { return Inner.BeginTransaction(il); }
        public void ChangeDatabase(string databaseName) { Inner.ChangeDatabase(databaseName); }
        public void Open() { Inner.Open(); }
        public void Close() { Inner.Close(); }
        public void Dispose() { Inner.Dispose(); }

        public IDbCommand CreateCommand()
        {
            return new SqlServerStubCommand(this);
        }
    }

    /// <summary>
    /// Holds the T-SQL text and rewrites it for SQLite each time it runs; parameters go to SQLite
    /// as they are, but one whose Value is null counts as not supplied and the command is refused,
    /// as SQL Server does.
    /// </summary>
    public class SqlServerStubCommand : IDbCommand
    {
        private readonly SqliteCommand inner;
        private SqlServerStubConnection connection;

        public SqlServerStubCommand(SqlServerStubConnection connection)
        {
            this.connection = connection;
            inner = connection.Inner.CreateCommand();
        }

        public string CommandText { get; set; }
        public int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        public CommandType CommandType { get { return inner.CommandType; } set { inner.CommandType = value; } }
        public IDataParameterCollection Parameters { get { return inner.Parameters; } }
        public IDbTransaction Transaction { get { return inner.Transaction; } set { inner.Transaction = (SqliteTransaction)value; } }
        public UpdateRowSource UpdatedRowSource { get { return inner.UpdatedRowSource; } set { inner.UpdatedRowSource = value; } }

        public IDbConnection Connection
        {
            get { return connection; }
            set
            {
                connection = (SqlServerStubConnection)value;
                inner.Connection = connection.Inner;
            }
        }

        public void Cancel() { inner.Cancel(); }
        public IDbDataParameter CreateParameter() { return inner.CreateParameter(); }
        public void Prepare() { }
        public void Dispose() { inner.Dispose(); }

        public int ExecuteNonQuery()
        {
            if (AddExtendedProperty())
            {
                return 1;
            }
            inner.CommandText = Translate(CommandText);
            CheckParameters();
            return inner.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            inner.CommandText = Translate(CommandText);
            CheckParameters();
            return inner.ExecuteScalar();
        }

        public IDataReader ExecuteReader()
        {
            inner.CommandText = Translate(CommandText);
            CheckParameters();
            return inner.ExecuteReader();
        }

        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            inner.CommandText = Translate(CommandText);
            CheckParameters();
            return inner.ExecuteReader(behavior);
        }

        private void CheckParameters()
        {
            foreach (IDataParameter p in inner.Parameters)
            {
                if (p.Value == null)
                {
                    throw new InvalidOperationException("Parameter " + p.ParameterName + " has no value supplied.");
                }
            }
        }

        private const RegexOptions Opt = RegexOptions.IgnoreCase | RegexOptions.Singleline;

        /// <summary>
        /// Rewrites the T-SQL forms SQLite lacks; any other text is passed on unchanged.
        /// </summary>
        public static string Translate(string sql)
        {
            if (Regex.IsMatch(sql, @"^\s*select\s+@@IDENTITY\s*$", Opt))
            {
                return "select last_insert_rowid()";
            }
            Match m = Regex.Match(sql, @"FROM\s+sysobjects\b.*\bsysindexes\b.*\.name\s*=\s*'([^']*)'", Opt);
            if (m.Success)
            {
                return "SELECT 1 FROM sqlite_master WHERE type = 'index' AND name = tbl_name || '." + m.Groups[1].Value + "'";
            }
            m = Regex.Match(sql, @"^\s*Select\s+Top\s+(\d+)\s", Opt);
            if (m.Success)
            {
                sql = "Select " + sql.Substring(m.Length) + " LIMIT " + m.Groups[1].Value;
            }
            // "Delete TA From T TA join ... Where ..." deletes the rows of T that the join finds.
            m = Regex.Match(sql, @"^\s*Delete\s+(\w+)\s+From\s+(\[?\w+\]?)\s+\w+(.*?)\bWhere\b(.*)$", Opt);
            if (m.Success)
            {
                return "DELETE FROM " + m.Groups[2].Value + " WHERE rowid IN (SELECT " + m.Groups[1].Value + ".rowid FROM "
                    + sql.Substring(m.Groups[2].Index, m.Groups[4].Index - m.Groups[2].Index) + m.Groups[4].Value + ")";
            }
            // SQL Server names an index within its table, SQLite within the database: "TABLE.NAME".
            sql = Regex.Replace(sql, @"^(\s*CREATE\s+(?:NONCLUSTERED\s+)?INDEX\s+)\[?(\w+)\]?(\s+ON\s+)\[?(\w+)\]?", "$1[$4.$2]$3[$4]", Opt);
            sql = Regex.Replace(sql, @"^(\s*delete)\s+(?!from\b)(\[?\w+\]?\s+where\b)", "$1 from $2", Opt);
            // An identity key becomes SQLite's own row id, which the database fills.
            string identity = @"(\[?\w+\]?)\s+\[?(?:bigint|int)\]?\s+IDENTITY\s*\(\s*1\s*,\s*1\s*\)\s*NOT\s+NULL";
            if (Regex.IsMatch(sql, identity, Opt))
            {
                sql = Regex.Replace(sql, identity, "$1 INTEGER PRIMARY KEY AUTOINCREMENT", Opt);
                sql = Regex.Replace(sql, @",\s*CONSTRAINT\s+\[?\w+\]?\s+PRIMARY\s+KEY\s+(?:NON)?CLUSTERED\s*\([^)]*\)(\s*WITH\s*\([^)]*\)\s*ON\s+\[PRIMARY\])?", "", Opt);
            }
            sql = Regex.Replace(sql, @"\bTEXTIMAGE_ON\s+\[PRIMARY\]", "", Opt);
            sql = Regex.Replace(sql, @"\bWITH\s*\([^)]*\)", "", Opt);
            sql = Regex.Replace(sql, @"\bON\s+\[PRIMARY\]", "", Opt);
            sql = Regex.Replace(sql, @"\b(?:NON)?CLUSTERED\b", "", Opt);
            sql = Regex.Replace(sql, @"\(\s*MAX\s*\)", "", Opt);
            return Regex.Replace(sql, @"\bN'", "'");
        }

        /// <summary>
        /// "EXEC sys.sp_addextendedproperty" records a table's or column's description in the
        /// table sys_extended_properties (table_name, column_name, value).
        /// </summary>
        private bool AddExtendedProperty()
        {
            if (!Regex.IsMatch(CommandText, @"^\s*EXEC\s+sys\.sp_addextendedproperty\b", Opt))
            {
                return false;
            }
            string lit = @"N?'((?:[^']|'')*)'";
            Match value = Regex.Match(CommandText, @"@value\s*=\s*" + lit, Opt);
            Match table = Regex.Match(CommandText, @"@level1name\s*=\s*" + lit, Opt);
            Match column = Regex.Match(CommandText, @"@level2name\s*=\s*" + lit, Opt);
            using (SqliteCommand cmd = connection.Inner.CreateCommand())
            {
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS sys_extended_properties (table_name text, column_name text, value text)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO sys_extended_properties VALUES (@t, @c, @v)";
                cmd.Parameters.AddWithValue("@t", table.Groups[1].Value.Replace("''", "'"));
                cmd.Parameters.AddWithValue("@c", column.Success ? column.Groups[1].Value.Replace("''", "'") : null);
                cmd.Parameters.AddWithValue("@v", value.Groups[1].Value.Replace("''", "'"));
                cmd.ExecuteNonQuery();
            }
            return true;
        }
    }
}
