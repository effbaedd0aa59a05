/*
 * Shows a list of C, a class derived from P, as both IList<P> and non-generic IList. Every value
 * written or looked up goes through Ex.To<C>, which throws when a non-null value is not a C. This
 * means Contains, IndexOf and Remove throw for a P of another subtype instead of returning false
 * or −1. Reads return the stored C as P.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Extend.Extend
{
	public class ExUpcastList<P, C> : IList<P>, IList
		where P : class
		where C : class, P
    {
		private IList<C> Items;
		/// <summary>
		/// SyncRoot returns this private lock object. The list itself takes no lock.
		/// </summary>
		private object Sync = new object();

		public ExUpcastList()
		{
			Items = new List<C>();
		}

		#region IEnumerable<P> 成员

		public IEnumerator<P> GetEnumerator()
		{
			foreach (C item in Items)
			{
				yield return item;
			}
		}

		#endregion

		#region IList<P> 成员

		public int IndexOf(P item)
		{
			return Items.IndexOf(Ex.To<C>(item));
		}

		public void Insert(int index, P item)
		{
			Items.Insert(index, Ex.To<C>(item));
		}

		public void RemoveAt(int index)
		{
			Items.RemoveAt(index);
		}

		public P this[int index]
		{
			get
			{
				return Items[index];
			}
			set
			{
				Items[index] = Ex.To<C>(value);
			}
		}

		#endregion

		#region ICollection<P> 成员

		public void Add(P item)
		{
			Items.Add(Ex.To<C>(item));
		}

		public void Clear()
		{
			Items.Clear();
		}

		public bool Contains(P item)
		{
			return Items.Contains(Ex.To<C>(item));
		}

		public void CopyTo(P[] array, int arrayIndex)
		{
			// Elements go to array[arrayIndex], array[arrayIndex+1] and so on.
			for (int i = 0; i < Count; i++)
			{
				array[i + arrayIndex] = this[i];
			}
		}

		public int Count
		{
			get
			{
				return Items.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return Items.IsReadOnly;
			}
		}

		public bool Remove(P item)
		{
			return Items.Remove(Ex.To<C>(item));
		}

		#endregion

		#region IEnumerable 成员

		IEnumerator IEnumerable.GetEnumerator()
		{
			return Items.GetEnumerator();
		}

		#endregion

		#region IList 成员

		/// <summary>
		/// Returns the index of the slot just added, even for a duplicate.
		/// </summary>
		public int Add(object value)
		{
			Items.Add(Ex.To<C>(value));
			// The list always appends, so the new item's index is the last one, Count−1.
			return Items.Count - 1;
		}

		public bool Contains(object value)
		{
			return Items.Contains(Ex.To<C>(value));
		}

		public int IndexOf(object value)
		{
			return Items.IndexOf(Ex.To<C>(value));
		}

		public void Insert(int index, object value)
		{
			Items.Insert(index, Ex.To<C>(value));
		}

		/// <summary>
		/// Add, Insert and Remove change the count, so the size is not fixed.
		/// </summary>
		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public void Remove(object value)
		{
			// Only the first matching item is removed, and a missing value is ignored.
			Items.Remove(Ex.To<C>(value));
		}

		object IList.this[int index]
		{
			get
			{
				return Items[index];
			}
			set
			{
				Items[index] = Ex.To<C>(value);
			}
		}

		#endregion

		#region ICollection 成员

		public void CopyTo(Array array, int index)
		{
			for (int i = 0; i < Count; i++)
			{
				array.SetValue(this[i], i + index);
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public object SyncRoot
		{
			get
			{
				return Sync;
			}
		}

		#endregion
	}
}
