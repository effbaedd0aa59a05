/*
 * Turns one typed condition object into a SQL predicate fragment, and for most condition kinds
 * adds the values to bind to the parameter list the caller passes in. BuildWhereItem picks one
 * builder per condition kind from the runtime type of the condition. Each builder reads the column
 * expression from Bind along with the comparison settings. The database kind and the parameter
 * prefix set in the constructor are the only shared state. The prefix appears in the statement
 * text, but the names added to the list carry no prefix. Joining fragments with and/or and adding
 * parentheses is left to the caller.
 */
using System;
using System.Collections.Generic;

using TorsaRen.DB;
using TorsaRen.Framework.CommWhere;
using TorsaRen.ObneVan.Extend;

namespace TorsaRen.ObneVan.Framework.CommWhere
{
	/// <summary>
	/// 通用条件语句处理类
	/// </summary>
	public class BuileWhere
	{
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="dbKind">数据库类型</param>
        /// <param name="paraPrefix">参数名语句前缀</param>
        public BuileWhere(eDBKind dbKind, string paraPrefix)
        {
            // Both values stay fixed for the life of the instance. The prefix is joined to
            // parameter names exactly as given, so an empty prefix leaves bare names in the
            // statement text.
            this.DBKind = dbKind;
            this.ParaPrefix = paraPrefix;
        }
        /// <summary>
        /// 数据库类型
        /// </summary>
        internal eDBKind DBKind { get; private set; }
        /// <summary>
        /// 参数名语句前缀
        /// </summary>
        internal string ParaPrefix { get; private set; }

        /// <summary>
        /// 根据条件，构造条件语句，合并语句请自行添加
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        public string BuildWhereItem(WhereAtom where, IList<SGKeyValuePair<string, object>> paras)
        {
            // The type checks run in order and the first match wins. If one condition type derives
            // from another, the more derived type must be tested before its base, or it would go
            // to the base type's builder.
            if (where is WhereAtomBoolean)
            {
                return BuildBooleanWhere(where as WhereAtomBoolean, paras);
            }
            else if (where is WhereAtomNull)
            {
                return BuildNullWhere(where as WhereAtomNull, paras);
            }
            else if (where is WhereAtomString)
            {
                return BuildStringWhere(where as WhereAtomString, paras);
            }
            else if (where is WhereAtomDate)
            {
                return BuildDateWhere(where as WhereAtomDate, paras);
            }
            else if (where is WhereAtomInt)
            {
                return BuildIntWhere(where as WhereAtomInt, paras);
            }
            else if (where is WhereAtomDecimal)
            {
                return BuildDecimalWhere(where as WhereAtomDecimal, paras);
            }
            else if (where is WhereAtomGuidCode)
            {
                return BuildGuidCodeWhere(where as WhereAtomGuidCode, paras);
            }
            else if (where is WhereAtomIntCode)
            {
                return BuildIntCodeWhere(where as WhereAtomIntCode, paras);
            }
            else if (where is WhereAtomStringCode)
            {
                return BuildStringCodeWhere(where as WhereAtomStringCode, paras);
            }
            else if (where is WhereAtomTreeCode)
            {
                return BuildTreeCodeWhere(where as WhereAtomTreeCode, paras);
            }
            else if (where is WhereAtomIntAt)
            {
                return BuildIntAtWhere(where as WhereAtomIntAt, paras);
            }
            else if (where is WhereAtomStringAt)
            {
                return BuildStringAtWhere(where as WhereAtomStringAt, paras);
            }
            else
            {
                // Any condition type that has no builder above ends here, so a new WhereAtom
                // subtype needs both a builder method and a branch in this chain.
                throw new Exception("不能处理的条件类型：" + where.GetType().Name);
            }
        }

        /// <summary>
        /// 生成布尔型条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildBooleanWhere(WhereAtomBoolean where, IList<SGKeyValuePair<string, object>> paras)
        {
            // SQL Server cannot use a bare column as a predicate, so its bit column is compared
            // with 0 or 1; every other database kind uses the column itself. No parameter is added
            // in either case.
            switch (DBKind)
            {
                case eDBKind.MicrosoftSqlServer:
                    // Any Compare value other than True counts as false; with Bind "t.Enabled"
                    // this yields "t.Enabled = 0".
                    if (where.Compare != eBooleanCompare.True)
                    {
                        return where.Bind + " = 0";
                    }
                    else
                    {
                        return where.Bind + " = 1";
                    }
                // With Bind "t.Enabled", Compare False gives "not t.Enabled" and True gives just
                // "t.Enabled".
                default:
                    if (where.Compare != eBooleanCompare.True)
                    {
                        return "not " + where.Bind;
                    }
                    else
                    {
                        return where.Bind;
                    }
            }
        }
        /// <summary>
        /// 生成空值条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildNullWhere(WhereAtomNull where, IList<SGKeyValuePair<string, object>> paras)
        {
            // As in the boolean builder, every Compare value other than True selects the negated
            // form, and nothing is added to paras.
            if (where.Compare != eBooleanCompare.True)
            {
                return where.Bind + " is not null";
            }
            else
            {
                return where.Bind + " is null";
            }
        }
        /// <summary>
        /// 生成字符串型条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildStringWhere(WhereAtomString where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Dots are replaced so that a qualified column can serve as a parameter name. With
            // Bind "t.Name" and prefix "@", the list entry is named "t_Name" and the statement
            // text uses "@t_Name". Two conditions on the same Bind that share one paras list
            // therefore add two entries with the same name.
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName;         //参数名
            switch (where.Compare)
            {
                //等于
                case eStringCompare.Equal:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " = " + para;
                //包含字串
                case eStringCompare.Contains:
                    // The wildcards go into the bound value, not the SQL text, so Contains with
                    // "abc" binds "%abc%" to "t.Name like @t_Name". Any % or _ already inside
                    // CompareValue also acts as a wildcard under like.
                    paras.Add(new SGKeyValuePair<string, object>(paraName, "%" + where.CompareValue + "%"));
                    return where.Bind + " like " + para;
                //不等于
                case eStringCompare.UnEqual:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " <> " + para;
                //以字串开头
                case eStringCompare.StartsWith:
                    // StartsWith adds % only at the end, so "ab" becomes "ab%"; EndsWith below
                    // adds it only at the front.
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue + "%"));
                    return where.Bind + " like " + para;
                //以字串结尾
                case eStringCompare.EndsWith:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, "%" + where.CompareValue));
                    return where.Bind + " like " + para;
                // Reached only for an eStringCompare value not handled above; nothing has been
                // added to paras by this point.
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成日期型条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildDateWhere(WhereAtomDate where, IList<SGKeyValuePair<string, object>> paras)
        {
            // The period kinds work out their bounds from DateTime.Now when the statement is
            // built, not when it is run.
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName; //参数名
            switch (where.CompareKind)
            {
                //今天
                case eTimeCompareKind.Today:
                    // Today and Yesterday test for equality with a date whose time part is
                    // midnight, and bind one parameter named after the column.
                    paras.Add(new SGKeyValuePair<string, object>(paraName,
                        DateTime.Now.Date));
                    return where.Bind + " = " + para;
                //昨天
                case eTimeCompareKind.Yesterday:
                    paras.Add(new SGKeyValuePair<string, object>(paraName,
                        DateTime.Now.Date.AddDays(-1)));
                    return where.Bind + " = " + para;
                //本周
                case eTimeCompareKind.ThisWeek:
                    // Range kinds bind two parameters, the column name plus "Low" and plus "Top"
                    // (for example "t_DateLow" and "t_DateTop"), and include both ends. The first
                    // and last days come from the ExDateTime helpers, so those helpers decide
                    // which day a week starts on.
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Low",
                        TorsaRen.Extend.ExDateTime.getFirstDateOfWeek(DateTime.Now.Date)));
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Top",
                        TorsaRen.Extend.ExDateTime.getLastDateOfWeek(DateTime.Now.Date)));
                    return where.Bind + " >= " + para + "Low and " + where.Bind + " <= " + para + "Top";
                //上周
                case eTimeCompareKind.LastWeek:
                    // Last week is found by going back seven days from today and taking the week
                    // that contains that date.
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Low",
                        TorsaRen.Extend.ExDateTime.getFirstDateOfWeek(DateTime.Now.Date.AddDays(-7))));
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Top",
                        TorsaRen.Extend.ExDateTime.getLastDateOfWeek(DateTime.Now.Date.AddDays(-7))));
                    return where.Bind + " >= " + para + "Low and " + where.Bind + " <= " + para + "Top";
                //本月
                case eTimeCompareKind.ThisMonth:
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Low",
                        TorsaRen.Extend.ExDateTime.getFirstDateOfMonth(DateTime.Now.Date)));
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Top",
                        TorsaRen.Extend.ExDateTime.getLastDateOfMonth(DateTime.Now.Date)));
                    return where.Bind + " >= " + para + "Low and " + where.Bind + " <= " + para + "Top";
                //上月
                case eTimeCompareKind.LastMonth:
                    // AddMonths(-1) clamps to the end of a shorter month, so 31 March gives 28 or
                    // 29 February. That date still lies in the previous month, so the month bounds
                    // come out right.
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Low",
                        TorsaRen.Extend.ExDateTime.getFirstDateOfMonth(DateTime.Now.Date.AddMonths(-1))));
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Top",
                        TorsaRen.Extend.ExDateTime.getLastDateOfMonth(DateTime.Now.Date.AddMonths(-1))));
                    return where.Bind + " >= " + para + "Low and " + where.Bind + " <= " + para + "Top";
                //今年
                case eTimeCompareKind.ThisYear:
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Low",
                        TorsaRen.Extend.ExDateTime.getFirstDateOfYear(DateTime.Now.Date)));
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Top",
                        TorsaRen.Extend.ExDateTime.getLastDateOfYear(DateTime.Now.Date)));
                    return where.Bind + " >= " + para + "Low and " + where.Bind + " <= " + para + "Top";
                //去年
                case eTimeCompareKind.LastYear:
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Low",
                        TorsaRen.Extend.ExDateTime.getFirstDateOfYear(DateTime.Now.Date.AddYears(-1))));
                    paras.Add(new SGKeyValuePair<string, object>(paraName + "Top",
                        TorsaRen.Extend.ExDateTime.getLastDateOfYear(DateTime.Now.Date.AddYears(-1))));
                    return where.Bind + " >= " + para + "Low and " + where.Bind + " <= " + para + "Top";
                //自定义
                default:
                    //Access数据库中，日期的处理特别是时间方面，不能象MSSQL和Oracle那样
                    //直接作为参数用SQL语句执行，估计是Access中将日期保存为双精度浮点数，
                    //不是效率问题。所以，如果用它做Access中的时间发搜索条件，就将时间部分去掉，转换为日期格式
                    if (this.DBKind == eDBKind.MicrosoftAccess)
                    {
                        where.CompareValueLow = where.CompareValueLow.Date;
                        where.CompareValueTop = where.CompareValueTop.Date;
                    }
                    // For Access, both bounds have already been truncated in place on the where
                    // object, so the caller's condition keeps the changed values after this call.
                    switch (where.Compare)
                    {
                        //等于
                        case eValueCompare.Equal:
                            paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValueLow));
                            return where.Bind + " = " + para;
                        //不等于
                        case eValueCompare.UnEqual:
                            paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValueLow));
                            return where.Bind + " <> " + para;
                        //以上
                        case eValueCompare.StartsWith:
                            // Here StartsWith and EndsWith mean at-or-above and at-or-below a
                            // single bound. Both take CompareValueLow, and both use IncludeLow to
                            // choose between the strict and the inclusive operator; IncludeLow
                            // true gives "t.Date >= @t_Date".
                            paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValueLow));
                            return where.Bind + " >" + (where.IncludeLow ? "= " : " ") + para;
                        //以下
                        case eValueCompare.EndsWith:
                            paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValueLow));
                            return where.Bind + " <" + (where.IncludeLow ? "= " : " ") + para;
                        //介于
                        case eValueCompare.Contains:
                            // The between case binds Low and Top separately and picks each
                            // operator from its own flag. IncludeLow true and IncludeTop false
                            // give "t.Date >= @t_DateLow and t.Date < @t_DateTop". The caller must
                            // keep Low no later than Top, since nothing here compares the two.
                            paras.Add(new SGKeyValuePair<string, object>(paraName + "Low", where.CompareValueLow));
                            paras.Add(new SGKeyValuePair<string, object>(paraName + "Top", where.CompareValueTop));
                            return where.Bind + " >" + (where.IncludeLow ? "= " : " ") + para + "Low and " +
                                where.Bind + " <" + (where.IncludeTop ? "= " : " ") + para + "Top";
                        default:
                            throw new Exception("程序错误，未知的比较符： " + where.Compare);
                    }
            }
        }
        /// <summary>
        /// 生成整型条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildIntWhere(WhereAtomInt where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Integer values are written straight into the SQL text using their default string
            // form, and paras is not touched. Compare Contains with Low 1, Top 9 and both flags
            // true gives "t.Qty >= 1 and t.Qty <= 9".
            switch (where.Compare)
            {
                //等于
                case eValueCompare.Equal:
                    return where.Bind + " = " + where.CompareValueLow;
                //不等于
                case eValueCompare.UnEqual:
                    return where.Bind + " <> " + where.CompareValueLow;
                //以上
                case eValueCompare.StartsWith:
                    return where.Bind + " >" + (where.IncludeLow ? "= " : " ") + where.CompareValueLow;
                //以下
                case eValueCompare.EndsWith:
                    return where.Bind + " <" + (where.IncludeLow ? "= " : " ") + where.CompareValueLow;
                //介于
                case eValueCompare.Contains:
                    return where.Bind + " >" + (where.IncludeLow ? "= " : " ") + where.CompareValueLow + " and " +
                        where.Bind + " <" + (where.IncludeTop ? "= " : " ") + where.CompareValueTop;
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成小数型条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildDecimalWhere(WhereAtomDecimal where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Decimals are also written into the text using their default string form, which
            // follows the current culture's number format; nothing is added to paras.
            switch (where.Compare)
            {
                //等于
                case eValueCompare.Equal:
                    return where.Bind + " = " + where.CompareValueLow;
                //不等于
                case eValueCompare.UnEqual:
                    return where.Bind + " <> " + where.CompareValueLow;
                //以上
                case eValueCompare.StartsWith:
                    return where.Bind + " >" + (where.IncludeLow ? "= " : " ") + where.CompareValueLow;
                //以下
                case eValueCompare.EndsWith:
                    return where.Bind + " <" + (where.IncludeLow ? "= " : " ") + where.CompareValueLow;
                //介于
                case eValueCompare.Contains:
                    return where.Bind + " >" + (where.IncludeLow ? "= " : " ") + where.CompareValueLow + " and " +
                        where.Bind + " <" + (where.IncludeTop ? "= " : " ") + where.CompareValueTop;
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成Guid编号条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildGuidCodeWhere(WhereAtomGuidCode where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Guid, integer and string codes all follow one pattern: one parameter named after the
            // column, bound to CompareValue unchanged, with only Equal or UnEqual accepted. Any
            // other eCodeCompare value throws before paras is touched.
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName; //参数名
            switch (where.Compare)
            {
                //等于
                case eCodeCompare.Equal:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " = " + para;
                //不等于
                case eCodeCompare.UnEqual:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " <> " + para;
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成整型编号条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildIntCodeWhere(WhereAtomIntCode where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Unlike BuildIntWhere, the integer code here is bound as a parameter instead of being
            // written into the statement text.
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName; //参数名
            switch (where.Compare)
            {
                //等于
                case eCodeCompare.Equal:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " = " + para;
                //不等于
                case eCodeCompare.UnEqual:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " <> " + para;
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成字串型编号条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildStringCodeWhere(WhereAtomStringCode where, IList<SGKeyValuePair<string, object>> paras)
        {
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName; //参数名
            switch (where.Compare)
            {
                //等于
                case eCodeCompare.Equal:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " = " + para;
                //不等于
                case eCodeCompare.UnEqual:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " <> " + para;
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成树型编号条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildTreeCodeWhere(WhereAtomTreeCode where, IList<SGKeyValuePair<string, object>> paras)
        {
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName; //参数名
            switch (where.Compare)
            {
                //等于
                case eTreeCodeCompare.Equal:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, where.CompareValue));
                    return where.Bind + " = " + para;
                //包含
                case eTreeCodeCompare.Include:
                    // Include binds CompareValue followed by %, so code "01" matches "01", "0101"
                    // and "0102", while Equal matches only "01".
                    paras.Add(new SGKeyValuePair<string, object>(paraName, 
                        where.CompareValue + "%"));
                    return where.Bind + " like " + para;
                //不包含
                case eTreeCodeCompare.UnInclude:
                    paras.Add(new SGKeyValuePair<string, object>(paraName, 
                        where.CompareValue + "%"));
                    // UnInclude binds the same "01%" pattern and negates the whole like test, as
                    // in "not t.Code like @t_Code". The not applies to the whole like comparison
                    // because not has lower precedence than like.
                    return "not " + where.Bind + " like " + para;
                default:
                    throw new Exception("程序错误，未知的比较符： " + where.Compare);
            }
        }
        /// <summary>
        /// 生成编号数组条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildIntAtWhere(WhereAtomIntAt where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Values are written into the text and joined with or, with no parameters; Bind "t.Id"
            // with values 3 and 5 gives "t.Id = 3 or t.Id = 5". The caller must wrap the result in
            // parentheses before joining it with and to other conditions.
            string strRes = null;
            foreach (var compareValue in where.CompareValue)
            {
                strRes = (string.IsNullOrEmpty(strRes) ?
                    where.Bind + " = " + compareValue :
                    strRes + " or " + where.Bind + " = " + compareValue);
            }
            // If CompareValue is empty, strRes stays null, so the method returns null instead of a
            // fragment.
            return strRes;
        }
        /// <summary>
        /// 生成字串数组条件语句
        /// </summary>
        /// <param name="where">条件</param>
        /// <param name="paras">输出：条件语句参数</param>
        /// <returns>生成的语句</returns>
        internal string BuildStringAtWhere(WhereAtomStringAt where, IList<SGKeyValuePair<string, object>> paras)
        {
            // Each value gets its own numbered parameter, counting from 0. With Bind "t.Kind",
            // prefix "@" and values "a" and "b", the list gets t_Kind0 and t_Kind1, and the text
            // is "t.Kind = @t_Kind0 or t.Kind = @t_Kind1".
            string paraName = where.Bind.Replace(".", "_");   //语句做参数名
            string para = this.ParaPrefix + paraName; //参数名
            string strRes = null;
            int i=0;
            foreach (var compareValue in where.CompareValue)
            {
                // The counter keeps names unique only within this call. The list entry and the
                // statement text must use the same index, which is why i is increased only after
                // both are built.
                paras.Add(new SGKeyValuePair<string,object>(paraName+i, compareValue));
                strRes = (string.IsNullOrEmpty(strRes) ? 
                    where.Bind + " = " + para + i :
                    strRes + " or " + where.Bind + " = " + para + i);
                i++;
            }
            // As in the integer version, an empty CompareValue returns null and adds nothing to
            // paras, and the or-chain needs parentheses from the caller.
            return strRes;
        }
    }
}
