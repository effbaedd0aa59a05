/*
 * Interface with one read-only string property and one method that takes five objects and returns
 * a string.
 */
namespace TorsaRen.ObneVan.Framework.DynamicProxy
{
    public interface TInterface
    {
        string A { get; }
        string B(object a,object b,object c,object d,object e);
    }
}
