/*
 * Internal empty class with only a parameterless constructor.
 */
namespace TorsaRen.Develop.Sample
{
    internal class TransactionNode
    {
        public TransactionNode()
        {
        }
    }
}
