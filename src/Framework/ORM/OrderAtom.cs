/*
 * Holds one sort key, made of a property name and a descending flag. The one-argument constructor
 * makes it ascending.
 */
namespace TorsaRen.Framework.ORM
{
    public class OrderAtom
    {
        public OrderAtom(string orderProperty) : this(orderProperty, false)
        {
        }

        public OrderAtom(string orderProperty, bool isDesc)
        {
            OrderProperty = orderProperty;
            IsDesc = isDesc;
        }

        public string OrderProperty { get; set; }
        public bool IsDesc { get; set; }
    }
}
