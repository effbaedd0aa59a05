/*
 * Comparison-mode enums for building where conditions by value kind, plus time-range kinds and
 * content alignment. In each of the five compare enums, Invalid is the implicit zero and so the
 * default.
 */
namespace TorsaRen.Framework.CommWhere
{
    public enum eStringCompare
    {
        Invalid,
        Equal,
        Contains,
        UnEqual,
        StartsWith,
        EndsWith
    }

    public enum eBooleanCompare
    {
        Invalid,
        True,
        False,
    }

    public enum eValueCompare
    {
        Invalid,
        Equal,
        Contains,
        UnEqual,
        StartsWith,
        EndsWith,
    }

    public enum eCodeCompare
    {
        Invalid,
        Equal,
        UnEqual,
    }

    public enum eTreeCodeCompare
    {
        Invalid,
        Equal,
        Include,
        UnInclude,
    }

    public enum eTimeCompareKind
    {
        /// <summary>
        /// Absolute is the zero value, so a field that is never set holds Absolute.
        /// </summary>
        Absolute,
        Today,
        Yesterday,
        ThisWeek,
        LastWeek,
        ThisMonth,
        LastMonth,
        ThisYear,
        LastYear
    }

    /// <summary>
    /// Only two values are defined, 16 and 64; they equal the numbers of
    /// ContentAlignment.MiddleLeft and MiddleRight in System.Drawing.
    /// </summary>
    public enum WhereContentAlignment
        : int
    {
        MiddleLeft = 16,
        MiddleRight = 64
    }
}
