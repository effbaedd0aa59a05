/*
 * List helpers for conversion, sorting, appending, membership, equality and copying. Each helper
 * treats a null or empty source as a no-op or as an empty result. Equality and membership use
 * CompareTo rather than Equals.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TorsaRen.Extend;

namespace TorsaRen.Extend.Extend
{
	public static class ExIList
	{
		/// <summary>
		/// 将类型IEnumerable<T>转为List<T>，
		/// 如果为null，则返回null
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="Value"></param>
		/// <returns></returns>
		public static List<T> ToList<T>(IEnumerable<T> Value)
		{
			if (Value == null)
			{
				return null;
			}
			// An input that is already a List is returned as is, so changes to the result also
			// change the input.
			if (Value is List<T>)
			{
				return Value as List<T>;
			}
			List<T> Rtn = new List<T>(Value);

			return Rtn;
		}

		public static void Sort<T>(this IList<T> Value, Comparison<T> comparison)
			where T : class
		{
			if (Value == null || Value.Count == 0)
			{
				return;
			}
			if (Value is List<T>)
			{
				(Value as List<T>).Sort(comparison);
				return;
			}
			// Other IList implementations are sorted in a copy, and the result is written back in
			// place element by element.
			List<T> list = new List<T>(Value);
			list.Sort(comparison);
			for (int i = 0; i < Value.Count; i++)
			{
				Value[i] = list[i];
			}
		}

		/// <summary>
		/// 转为数组，如果输入为NULL，则返回长度为0的数组
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="SValue"></param>
		/// <returns></returns>
		public static T[] ToArray<T>(this IList<T> SValue)
		{
			if (SValue == null)
			{
				return new T[0];
			}
			T[] Rtn = new T[SValue.Count];
			for (int i = 0; i < SValue.Count; i++)
			{
				Rtn[i] = SValue[i];
			}
			return Rtn;
		}
		/// <summary>
		/// Each Append overload takes the source first and the target second, and adds to the
		/// target's existing contents.
		/// </summary>
		public static void Append<T>(IList SValue, IList TValue)
			where T : class
		{
			if (SValue == null || SValue.Count == 0)
			{
				return;
			}
			foreach (object item in SValue)
			{
				TValue.Add(item);
			}
		}

		public static void Append<T>(IList SValue, IList<T> TValue)
			where T : class
		{
			if (SValue == null || SValue.Count == 0)
			{
				return;
			}
			foreach (object item in SValue)
			{
				// Ex.To throws when an item is not a T, so a mixed source can stop partway,
				// leaving earlier items already appended.
				TValue.Add(Ex.To<T>(item));
			}
		}

		public static void Append<T>(IList<T> SValue, IList TValue)
		{
			if (SValue == null || SValue.Count == 0)
			{
				return;
			}
			foreach (T item in SValue)
			{
				TValue.Add(item);
			}
		}

		public static void Append<T>(this IList<T> SValue, IList<T> TValue)
		{
			if (SValue == null || SValue.Count == 0)
			{
				return;
			}
			foreach (T item in SValue)
			{
				TValue.Add(item);
			}
		}


		public static void Append<S, T>(IList<S> SValue, IList<T> TValue)
			where T:class
		{
			if (SValue == null || SValue.Count == 0)
			{
				return;
			}
			foreach (S item in SValue)
			{
				TValue.Add(Ex.To<T>(item));
			}
		}

		/// <summary>
		/// 查找数值是否在列表内
		/// </summary>
		/// <param name="v">数值</param>
		/// <param name="list">列表</param>
		/// <returns>在列表内，返回true；不在列表内，返回false</returns>
		public static bool InList<T>(T v, IList<T> list)
			where T : IComparable
		{
			if(list==null)
			{
				return false;
			}
			foreach (T item in list)
			{
				// CompareTo is called on the list item with v as the argument.
				if (item.CompareTo(v) == 0)
				{
					return true;
				}
			}
			return false;
		}

		public static bool ListEquals<T>(IList<T> v1, IList<T> v2)
			where T : IComparable
		{
			if (v1 == null && v2 == null)
			{
				return true;
			}
			// Here exactly one side is null, so the lists differ.
			if (v1 == null ^ v2 == null)
			{
				return false;
			}
			if (v1.Count != v2.Count)
			{
				return false;
			}
			// The comparison is order-sensitive. For example, [1,2] and [2,1] are not equal.
			for (int i = 0; i < v1.Count; i++)
			{
				if (v1[i].CompareTo(v2[i]) != 0)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 列表之间赋值，
		/// 1 数量必须一致，否则返回false
		/// 2 源列表可空，这时返回true,不进行任何操作
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="sv"></param>
		/// <param name="tv"></param>
		/// <returns></returns>
		public static bool ListCopy<T>(IList<T> sv, IList<T> tv)
		{
			if (sv == null)
			{
				return true;
			}
			// Only existing slots are overwritten, so the target must already have the same count.
			if (sv.Count != tv.Count)
			{
				return false;
			}
			for (int i = 0; i < sv.Count; i++)
			{
				tv[i] = sv[i];
			}
			return true;
		}

		public static IList<T> GetCopy<T>(this IList<T> s)
		{
			IList<T> rtn = new List<T>();
			// This is a shallow copy into a new List. A null source gives an empty list.
			Append<T>(s, rtn);
			return rtn;
		}
	}
}
