/*
 * Builds dialect-specific SQL fragments for date literals, date-to-text conversion and TOP
 * clauses, choosing each by the eDBKind fixed at construction. The kind is either passed in or
 * inferred from an OLE DB connection string. An unrecognised kind constructs without error but
 * makes every date method throw.
 */
using System;
using System.Data.OleDb;
using System.Globalization;
using System.Windows.Forms;
using System.DirectoryServices;
using TorsaRen.Extend;

namespace TorsaRen.DB
{
    public class ExSql
    {
        /// <summary>
        /// MicrosoftAccess
        /// </summary>
        public const string cMSAccessParaPrefix = "@";
        /// <summary>
        /// 参数前缀:@
        /// </summary>
        public const string cDefaultParaPrefix = "@";

        protected eDBKind _DBKind;
        public eDBKind DBKind { get { return _DBKind; } }
        /// <summary>
        /// Access wraps the text in #. SQL Server and Oracle quote it, treat null as an empty
        /// string and double embedded quotes, so a'b becomes 'a''b'. Oracle parses with yyyy-mm-dd,
        /// so dateStr must follow that layout.
        /// </summary>
        public string GetToDateSql(string dateStr)
        {
            switch (_DBKind)
            {
                case eDBKind.MicrosoftAccess:
                    return "#" + dateStr + "#";		
                case eDBKind.MicrosoftSqlServer:
                    return "'" + (dateStr ?? "").Replace("'", "''") + "'";
                case eDBKind.Oracle:
                    return "to_Date('" + (dateStr ?? "").Replace("'", "''") + "', 'yyyy-mm-dd')";
				default:
					throw new Exception("类型错误：" + _DBKind);
			}
		}
		public string GetToDateSql(DateTime date)
		{
			switch (_DBKind)
			{
				case eDBKind.MicrosoftAccess:
					// The DateTime is written in a fixed format, so the literal does not depend on
					// the machine's locale.
					return "#" + date.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "#";
				case eDBKind.MicrosoftSqlServer:
					// SQL Server gets the unseparated yyyyMMdd form, which it reads the same under
					// any language setting.
					return "'" + date.ToString("yyyyMMdd HH:mm:ss", CultureInfo.InvariantCulture) + "'";
				case eDBKind.Oracle:
					// Oracle keeps only the date; the time part is dropped.
					return "to_Date('" + date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) + "', 'yyyy-mm-dd')";
				default:
					throw new Exception("类型错误：" + _DBKind);
			}
		}
		public string getDateTimeToStrSql(string dateTimeFieldName)
		{
			switch (_DBKind)
			{
				case eDBKind.MicrosoftAccess:
					return "cDate(" + dateTimeFieldName + ")";
				case eDBKind.MicrosoftSqlServer:
					// Style 120 yields yyyy-mm-dd hh:mi:ss text, while the Oracle branch formats
					// only the date part.
					return "convert(varchar, " + dateTimeFieldName + ", 120)";
				case eDBKind.Oracle:
					return "to_char(" + dateTimeFieldName + ", 'yyyy-mm-dd')";
				default:
					throw new Exception("类型错误：" + _DBKind);
			}
        }
        public static string[] cSubStrFun = { "subStr", "mid", "substring", "subStr" };
        public static string[] cStrLengthFun = { "length", "len", "len", "length", "length" };
        public static string[] cStrLinkSymbol = { "+", "+", "+", "||" };
        public static string[] cBlobFieldName = { "blob", "memo", "blob", "blob" };
        public static string[] cDateTimeFieldName = { "dateTime", "dateTime", "dateTime", "date" };
        public static string[] cVarCharFieldName = { "varChar", "varChar", "varChar", "varChar2" };
        public static string[] cLengthFunName = { "Length", "Len", "Length", "Length" };
        public static string GetTopSQLStr(int value)
        {
            // Zero or a negative value gives an empty string; 10 gives " Top 10 ", padded with
            // spaces on both sides so it can be concatenated without extra separators.
            if (value > 0) return " Top " + value + " ";
            return "";
        }
        public ExSql(eDBKind DBKind)
        {
            _DBKind = DBKind;
        }
        public ExSql(string connStr)
        {
            _DBKind = GetDbKind(connStr);
        }
        public static eDBKind GetDbKind(string connStr)
        {
            // A case-sensitive substring test on the provider name, with Jet checked first. Any
            // other provider, Oracle included, yields Unknow, and a null string throws.
            if (connStr.IndexOf("Microsoft.Jet.OLEDB.") >= 0) return eDBKind.MicrosoftAccess;
            if (connStr.IndexOf("SQLOLEDB.") >= 0) return eDBKind.MicrosoftSqlServer;
            return eDBKind.Unknow;
        }

    }
}
