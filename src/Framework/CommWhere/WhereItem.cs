using System;
using TorsaRen.ObneVan.Extend;
using TorsaRen.Extend;
using TorsaRen.DB;

namespace TorsaRen.Framework.CommWhere
{
    /// <summary>
    /// 查询条件原子类
    /// </summary>
    [Serializable]
    public abstract class WhereAtom
    {
        /// <summary> 当前查询条件是否有效 </summary>
        public abstract bool Enabled { get; }

        /// <summary>
        /// 绑定属性
        /// </summary>
        public string Bind { set; get; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Remark { set; get; }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public virtual WhereAtom Clone()
        {
            // Shallow copy: array values in derived types are shared between the copy and the
            // original.
            return this.MemberwiseClone() as WhereAtom;
        }
    }

    /// <summary>
    /// NULL模式
    /// </summary>
    [Serializable]
    public class WhereAtomNull : WhereAtom
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WhereAtomNull()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="value"></param>
        public WhereAtomNull(string bind, bool value)
        {
            this.Bind = bind;
            // true maps to True and false to False, so a condition built this way is always
            // enabled.
            Compare = (value ? eBooleanCompare.True : eBooleanCompare.False);
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // A condition counts only when a comparison other than Invalid is chosen.
                return Compare != eBooleanCompare.Invalid;
            }
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public eBooleanCompare Compare
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 布尔模式
    /// </summary>
    [Serializable]
    public class WhereAtomBoolean : WhereAtom
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WhereAtomBoolean()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="value"></param>
        public WhereAtomBoolean(string bind, bool value)
        {
            this.Bind = bind;
            Compare = (value ? eBooleanCompare.True : eBooleanCompare.False);
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eBooleanCompare.Invalid;
            }
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public eBooleanCompare Compare
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 字符模式
    /// </summary>
    [Serializable]
    public class WhereAtomString : WhereAtom
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WhereAtomString()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="value"></param>
        public WhereAtomString(string bind, string value)
        {
            this.Bind = bind;
            Compare = eStringCompare.Equal;
            // Always compares for equality; the stored Where for saved sets is looked up this way.
            CompareValue = value;
        } 

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eStringCompare.Invalid;
            }
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public eStringCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值
        /// </summary>
        public string CompareValue
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 日期模式
    /// </summary>
    [Serializable]
    public class WhereAtomDate : WhereAtom
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WhereAtomDate()
        {
            // A new date condition defaults to the whole current month, both ends included, though
            // Compare is left at its enum default.
            CompareValueLow = ExDateTime.getFirstDateOfMonth(DateTime.Now);
            CompareValueTop = ExDateTime.getLastDateOfMonth(DateTime.Now);
            IncludeLow = true;
            IncludeTop = true;
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="value"></param>
        public WhereAtomDate(string bind, DateTime value)
        {
            this.Bind = bind;
            Compare = eValueCompare.Equal;
            // Only the low bound is set; the top bound and inclusion flags keep their defaults.
            CompareValueLow = value;
        } 

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // Enabled when either a time pattern or a value comparison is chosen, unlike the
                // other types which check only Compare.
                return CompareKind != eTimeCompareKind.Absolute || Compare != eValueCompare.Invalid;
            }
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public eValueCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较种类
        /// </summary>
        public eTimeCompareKind CompareKind
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值，下限
        /// </summary>
        public DateTime CompareValueLow
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值，上限
        /// </summary>
        public DateTime CompareValueTop
        {
            get;
            set;
        }

        /// <summary>
        /// 包含下限
        /// </summary>
        public bool IncludeLow
        {
            get;
            set;
        }

        /// <summary>
        /// 包含上限
        /// </summary>
        public bool IncludeTop
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 整数模式
    /// </summary>
    [Serializable]
    public class WhereAtomInt : WhereAtom
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WhereAtomInt()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="value"></param>
        public WhereAtomInt(string bind, long value)
        {
            this.Bind = bind;
            Compare = eValueCompare.Equal;
            // For Equal only the low value is set; the top value matters for range comparisons.
            CompareValueLow = value;
        } 

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eValueCompare.Invalid;
            }
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public eValueCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值，下限
        /// </summary>
        public long CompareValueLow
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值，上限
        /// </summary>
        public long CompareValueTop
        {
            get;
            set;
        }

        /// <summary>
        /// 包含下限
        /// </summary>
        public bool IncludeLow
        {
            get;
            set;
        }

        /// <summary>
        /// 包含上限
        /// </summary>
        public bool IncludeTop
        {
            get;
            set;
        }
    }

    /// <summary>
    /// 小数模式
    /// </summary>
    [Serializable]
    public class WhereAtomDecimal : WhereAtom
    {
        /// <summary>
        /// 构造
        /// </summary>
        public WhereAtomDecimal()
        {
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="bind"></param>
        /// <param name="value"></param>
        public WhereAtomDecimal(string bind, decimal value)
        {
            this.Bind = bind;
            Compare = eValueCompare.Equal;
            CompareValueLow = value;
        } 

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eValueCompare.Invalid;
            }
        }

        /// <summary>
        /// 比较模式
        /// </summary>
        public eValueCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值，下限
        /// </summary>
        public decimal CompareValueLow
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值，上限
        /// </summary>
        public decimal CompareValueTop
        {
            get;
            set;
        }

        /// <summary>
        /// 包含下限
        /// </summary>
        public bool IncludeLow
        {
            get;
            set;
        }

        /// <summary>
        /// 包含上限
        /// </summary>
        public bool IncludeTop
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Guid编码模式
    /// </summary>
    [Serializable]
    public class WhereAtomGuidCode : WhereAtom
    {
        /// <summary>
        /// 比较模式
        /// </summary>
        public eCodeCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值
        /// </summary>
        public Guid CompareValue
        {
            get;
            set;
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eCodeCompare.Invalid;
            }
        }
    }

    /// <summary>
    /// 字符编码模式
    /// </summary>
    [Serializable]
    public class WhereAtomStringCode : WhereAtom
    {
        /// <summary>
        /// 比较模式
        /// </summary>
        public eCodeCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值
        /// </summary>
        public string CompareValue
        {
            get;
            set;
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eCodeCompare.Invalid;
            }
        }
    }

    /// <summary>
    /// 整数编码模式
    /// </summary>
    [Serializable]
    public class WhereAtomIntCode : WhereAtom
    {
        /// <summary>
        /// 比较模式
        /// </summary>
        public eCodeCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值
        /// </summary>
        public long CompareValue
        {
            get;
            set;
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eCodeCompare.Invalid;
            }
        }
    }

    /// <summary>
    /// 树编码模式
    /// </summary>
    [Serializable]
    public class WhereAtomTreeCode : WhereAtom
    {
        /// <summary>
        /// 比较模式
        /// </summary>
        public eTreeCodeCompare Compare
        {
            get;
            set;
        }

        /// <summary>
        /// 比较值
        /// </summary>
        public string CompareValue
        {
            get;
            set;
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                return Compare != eTreeCodeCompare.Invalid;
            }
        }
    }

    /// <summary>
    /// 整数属于模式
    /// </summary>
    [Serializable]
    public class WhereAtomIntAt : WhereAtom
    {
        /// <summary>
        /// 比较值
        /// </summary>
        public long[] CompareValue
        {
            get;
            set;
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // A null or empty list counts as no condition.
                return CompareValue != null && CompareValue.Length > 0;
            }
        }
    }

    /// <summary>
    /// 字符属于模式
    /// </summary>
    [Serializable]
    public class WhereAtomStringAt : WhereAtom
    {
        /// <summary>
        /// 比较值
        /// </summary>
        public string[] CompareValue
        {
            get;
            set;
        }

        /// <summary>
        /// 当前查询条件是否有效
        /// </summary>
        public override bool Enabled
        {
            get
            {
                // A null or empty list counts as no condition.
                return CompareValue != null && CompareValue.Length > 0;
            }
        }
    }
}
