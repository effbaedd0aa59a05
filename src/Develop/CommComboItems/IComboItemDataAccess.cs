/*
 * Storage contract for combo items in which every add, update, delete and query call is scoped by
 * a module string.
 */
namespace TorsaRen.Develop.CommComboItems
{
    public interface IComboItemDataAccess
    {
        ComboItem Add(string module, ComboItem value);
        void Update(string module, ComboItem value);
        void Delete(string module, ComboItem value);
        System.Collections.Generic.IList<ComboItem> Query(string module, System.Collections.Generic.IList<TorsaRen.Framework.CommWhere.WhereAtom> where);
    }
}
