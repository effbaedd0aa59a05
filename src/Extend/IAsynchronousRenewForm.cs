/*
 * Contract for a form that renews itself from variable arguments and returns an object.
 */
namespace TorsaRen.Extend
{
    public interface IAsynchronousRenewForm
    {
        object AsynchronousRenew(params object[] args);
    }
}
