/*
 * A Dictionary that can be filled from KeyValue pairs and can optionally return a default value
 * for missing keys.
 */
using System.Collections.Generic;

namespace TorsaRen.Extend
{
	public class ExDict<TKey, TValue>
		: Dictionary<TKey, TValue>
	{
		public struct KeyValue
		{
			/// <summary>
			/// C# 3.0 的聚合类型初始设定器无法使用
			/// 所以必须添加构造函数
			/// </summary>
			/// <param name="Key"></param>
			/// <param name="Value"></param>
			public KeyValue(TKey Key, TValue Value)
			{
				this.Key=Key;
				this.Value=Value;
			}
			public TKey Key;
			public TValue Value;
		}

		public ExDict(params KeyValue[] aKeyValue)
		{
			foreach (KeyValue aKv in aKeyValue)
			{
				// Add throws on a repeated key, so duplicate pairs fail construction.
				this.Add(aKv.Key, aKv.Value);
			}
		}

		public ExDict(TValue aDefValue, params KeyValue[] aKeyValue )
			: this( aKeyValue )
		{
			DefValue = aDefValue;
			hasDefault = true;
		}

		private TValue DefValue;
		private bool hasDefault = false;

		public new TValue this[TKey key]
		{
			get
			{
				// Only the constructor that takes aDefValue enables this. Otherwise the base
				// indexer throws KeyNotFoundException for a missing key.
				if (hasDefault)
				{
					TValue Rtn;
					if (base.TryGetValue(key, out Rtn))
					{
						return Rtn;
					}
					return DefValue;
				}
				else
				{
					return base[key];
				}
			}
			set
			{ 
				// The setter adds a new key or replaces an existing value.
				base[key]=value; 
			}
		}
	}
}
