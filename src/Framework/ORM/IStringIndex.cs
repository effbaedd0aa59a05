/*
 * A read-only string indexer, and an enum of ORM value kinds in which Common is zero.
 */
namespace TorsaRen.Framework.ORM
{
    public interface IStringIndex
    {
        string this[string idx] { get; }
    }

    public enum eOrmValueKind
    {
        Common = 0,
        OnlyDate = 1,
        Money = 2,
        Memo = 3,
        ByteArray = 4,
        AllowCutStr = 5,
    }
}
