/*
 * Contracts for condition controls. A control holds a WhereAtom and can be cleared, and a control
 * may raise an Enter-key event. Code-item parents are told about a clear, an insert, a remove or a
 * set, together with the index and the values.
 */
namespace TorsaRen.Framework.CommWhere
{
    using System;

    public interface IWhereControl
    {
        WhereAtom Value { get; set; }

        void Clear();
    }

    public interface IEnterKeyDown
    {
        event EventHandler EnterKeyDown;
    }

    public interface IStringCodeItemsParent
    {
        void ItemClear();
        void ItemInsert(int index, object value);
        void ItemRemove(int index, object value);
        void ItemSet(int index, object oldValue, object newValue);
    }

    /// <summary>
    /// This has the same members as IStringCodeItemsParent but is a separate type for integer code
    /// items.
    /// </summary>
    public interface IIntegerCodeItemsParent
    {
        void ItemClear();
        void ItemInsert(int index, object value);
        void ItemRemove(int index, object value);
        void ItemSet(int index, object oldValue, object newValue);
    }
}
