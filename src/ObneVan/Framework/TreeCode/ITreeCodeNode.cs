/*
 * Tree-code node contract with a long id and a string code that collects items of T.
 */
using System.Collections.Generic;

namespace TorsaRen.ObneVan.Framework.TreeCode
{
    public interface ITreeCodeNode<T>
    {
        long Id { get; }
        string Code{ get; }

        void AddItem(T item);

        IEnumerable<T> EachItem();
    }
}
