/*
 * Two enums classify a dictionary by nature and by structure, and in both of them zero is Invalid.
 */
using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommDictionary
{
    public enum eDictNature
    {
        Invalid = 0,
        Fixed = 1,
        System = 2,
        User = 3
    }

    public enum eDictStructure
    {
        Invalid = 0,
        Small = 1,
        Abundance = 2,
        Tree = 3,
    }
}
