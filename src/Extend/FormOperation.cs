/*
 * Enums for list-form modes, edit-form modes and a test enum; every member has an explicit value,
 * with zero first.
 */
namespace TorsaRen.Extend
{
    public enum ListFormOperation
    {
        Query = 0,
        SingleSelect = 1,
        MultiSelect = 2,
        Manage = 3,
    }

    public enum EditFormOperation
    {
        New = 0,
        Edit = 1,
        View = 2,
        Confirm = 3
    }

    public enum TestEnum
    {
        Invalid = 0,
        test1 = 1,
        test2 = 2,
        test3 = 3
    }
  
}
