/*
 * Modification tracking contracts: a leaf points to a parent node that has a Modified flag, and a
 * root node adds an OnModified callback.
 */
namespace TorsaRen.Extend.Extend
{
    public delegate void dlgModified(object Value);

    public interface IModifyNode
    {
        bool Modified { get; set; }
    }

    public interface IModifyLeaf
    {
        IModifyNode Parent { get; set; }
    }

    public interface IModifyRoot : IModifyNode
    {
        dlgModified OnModified { get; set; }
    }
}
