/*
 * General helpers for null-tolerant strings, casts, default-value checks, type names and ordering
 * of arbitrary objects.
 */
using System;

namespace TorsaRen.Extend
{
	public static class Ex
	{
		public const string cEntter = "\r\n";
		public static string ToStr(this Object obj)
		{
			if (obj == null)
			{
				return "is Null";
			}
			else
			{
				return obj.ToString();
			}
		}

		public static T As<T>(object obj)
			where T : class
		{
			if (obj != null)
			{
				return obj as T;
			}
			else
			{
				return null;
			}
		}

		public static T To<T>(object obj)
			where T : class
		{
			if (obj == null)
			{
				return null;
			}
			else if (obj is T)
			{
				return obj as T;
			}
			// Non-null objects of the wrong type throw, unlike As, which returns null.
			throw new Exception("类型不相容，对象："
				+ obj.ToString() + "(" + obj.GetType().FullName + "), "
				+ "目标类型：" + typeof(T).FullName);
		}

		public static bool IsDefault(this object obj)
		{
			if (obj == null)
			{
				return true;
			}
			// Reference types other than string never count as default. Strings count only when
			// empty.
			if (obj is String)
			{
				return ((String)obj == "");
			}
			Type type = obj.GetType();
			if (!type.IsValueType)
			{
				return false;
			}
			if (type == typeof(DateTime))
			{
				return ((DateTime)obj == DateTime.MinValue);
			}
			if (type == typeof(Guid))
			{
				return ((Guid)obj == Guid.Empty);
			}
			// Other value types are handed to ExConvert.TryToUInt64 with a second argument of 1,
			// and they count as default only when it returns 0.
			if (TorsaRen.Extend.Extend.ExConvert.TryToUInt64(obj, 1) == 0)
			{
				return true;
			}
			return false;
		}

		public static string GetTypeName(this Object value)
		{
			if (value == null)
			{
				return "";
			}
			string typeName;
			if (value is Type)
			{
				typeName = (value as Type).Name;
			}
			else
			{
				typeName = value.GetType().Name;
			}
			if (typeName.StartsWith("System."))
			{
				typeName = typeName.Substring("System.".Length);
			}
			return typeName;
		}

		public static int CompareValue(object x1, object x2)
		{
			// null sorts before any value. For example, CompareValue(null, 5) is −1 and
			// CompareValue(null, null) is 0.
			if (x1 == null)
			{
				if (x2 != null)
				{
					return -1;
				}
				return 0;
			}
			if (x2 == null)
			{
				return 1;
			}
			if (x1 is IComparable)
			{
				return ((IComparable)x1).CompareTo(x2);
			}
			// When only x2 is comparable the result comes from x2's side, so its sign is turned
			// back to x1 versus x2.
			if (x2 is IComparable)
			{
				return -((IComparable)x2).CompareTo(x1);
			}
			// When neither side is IComparable, the values are ordered by their ToString text.
			return x1.ToString().CompareTo(x2.ToString());
		}
	}
}
