using System;
using System.Windows.Forms;
using System.Collections.Generic;
using TorsaRen.CtlExtend;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.Framework.GridBind
{
    /// <summary>
    /// 列配置管理器
    /// </summary>
    public class ColumnCfgMng : List<ColumnCfg>
    {
        /// <summary>
        /// Separates column entries in the saved string. Every entry is followed by one, including
        /// the last.
        /// </summary>
        protected const char cColumnCfgSplitChar = '/';
        /// <summary>
        /// 前几列冻结
        /// </summary>
        public short Frozen { get; set; }

        /// <summary>
        /// 构造函数
        /// </summary>
        public ColumnCfgMng()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="columnCfgStr"></param>
        public ColumnCfgMng(string columnCfgStr)
        {

            if (string.IsNullOrEmpty(columnCfgStr))
            {
                // Null or empty input leaves Frozen at 0 and the list empty.
                return;
            }
             
            string fstr = ExString.Cut(ref columnCfgStr, Frozen.Length());
            // A frozen prefix that does not parse falls back to 0 frozen columns.
            Frozen = fstr.TryToInt16(0);

            string[] ColumnCfgArray = columnCfgStr.Trim().Split(new string[] { cColumnCfgSplitChar + "" }, StringSplitOptions.RemoveEmptyEntries);
            ColumnCfg cc;
            foreach (string c in ColumnCfgArray)
            {
                cc = new ColumnCfg(c);
                // Entries without a DataPropertyName are dropped, so the list only holds bound
                // columns.
                if (!string.IsNullOrEmpty(cc.DataPropertyName))
                {
                    Add(cc);
                }
            }
        }

        /// <summary>
        /// 取得值字符串
        /// </summary>
        public string ValueStr
        {
            get
            {
                // Frozen is written first, then each column with a trailing '/'. For example, two
                // columns a and b give the prefix, then "a/b/". The trailing separator is removed
                // again by RemoveEmptyEntries when parsing.
                string S = ExTrimnessIntStr.ToString(Frozen);
                foreach (ColumnCfg cc in this)
                {
                    S += cc.ValueStr + cColumnCfgSplitChar;
                }
                return S;
            }
        }

        /// <summary>
        /// 复制 
        /// </summary>
        /// <returns></returns>
        public ColumnCfgMng Clone()
        {
            // Shallow copy: the ColumnCfg items are shared, not duplicated, but the clone has a list
            // of its own, so changing it leaves this one as it was.
            ColumnCfgMng clone = new ColumnCfgMng();
            clone.Frozen = Frozen;
            clone.AddRange(this);
            return clone;
        }

    }
}
