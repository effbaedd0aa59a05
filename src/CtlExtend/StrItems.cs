/*
 * A string collection that reports each Clear, Insert, Remove and Set to an IStrItemsParent. The
 * owning control can then mirror the strings in its own child controls. These CollectionBase hooks
 * run before the inner list changes, so the index the parent receives refers to the list as it was
 * just before the change.
 */
using System;
using System.Collections.Generic;

namespace TorsaRen.CtlExtend
{
	public class StrItems : System.Collections.CollectionBase
	{

		protected IStrItemsParent parent;

		public StrItems(IStrItemsParent parent)
		{
			this.parent = parent;
		}

		public string this[int index]
		{
			get
			{
				return this.List[index] as string;
			}
			set
			{
				this.List[index] = value;
			}
		}

		public int IndexOf(string value)
		{
			return this.List.IndexOf(value);
		}

		public int Add(string item)
		{
			return this.List.Add(item);
		}

		public void Add(IList<string> items)
		{
			// A null or empty list adds nothing. Each string still goes through OnInsert one at a
			// time.
			if (items!=null && items.Count>0)
			{
				foreach (string item in items)
				{
					this.List.Add(item);
				}
			}
		}

		#region IStrItemsParent Item set
		protected override void OnClear()
		{
 			parent.ItemClear();
		}

		protected override void OnInsert(int index, object value)
		{
			parent.ItemInsert(index, value);
		}

		protected override void OnRemove(int index, object value)
		{
			parent.ItemRemove(index, value);
		}

		protected override void OnSet(int index, object oldValue, object newValue)
		{
			parent.ItemSet(index, oldValue, newValue);
		}
		#endregion
	}
}
