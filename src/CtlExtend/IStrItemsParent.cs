/*
 * Declares callbacks for clearing the items and for inserting, replacing or removing one item at a
 * given index.
 */
namespace TorsaRen.CtlExtend
{
    /// <summary>
    /// 字符项目父控件
    /// </summary>
    public interface IStrItemsParent
    {
        void ItemClear();
        void ItemInsert(int index, object value);
        void ItemSet(int index, object oldValue, object newValue);
        void ItemRemove(int index, object value);
    }
}
