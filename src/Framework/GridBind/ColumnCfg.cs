/*
 * Settings of one grid column that round-trip through one string: ValueStr writes a T or F
 * visibility flag, the width in ExTrimnessIntStr's fixed-length form, then DataPropertyName, and
 * the string constructor reads them back in that order. HeaderText is not in the string.
 */
using System;
using TorsaRen.Extend;

namespace TorsaRen.Framework.GridBind
{
    public class ColumnCfg
    {
        public ColumnCfg()
        {

        }
        public ColumnCfg(string value)
        {
            if (!String.IsNullOrEmpty(value) && value.Length >= ExTrimnessIntStr.Length(this.Width) + 1)
            {
                this.Visible = ExString.Cut(ref value, 1) == "T";
                string wstr = ExString.Cut(ref value, ExTrimnessIntStr.Length(this.Width));
                // An unparsable width falls back to 100, and one of zero or less is replaced by
                // 100.
                this.Width = ExTrimnessIntStr.TryToInt16(wstr, 100);
                if (this.Width <= 0)
                {
                    this.Width = 100;
                }
                this.DataPropertyName = ExString.SafeTrim(value);
            }
        }

        public String ValueStr
        {
            get
            {
                return (Visible ? "T" : "F") + ExTrimnessIntStr.ToString(this.Width) + this.DataPropertyName;
            }
        }

        [ColumnProperty(Title = "是否显示", Width = 60)]
        public bool Visible { get; set; }
        [ColumnProperty(Title = "表格的列名", Width = 240, ReadOnly = true)]
        public String HeaderText { get; set; }
        public short Width { get; set; }
        public string DataPropertyName { get; set; }
    }
}
