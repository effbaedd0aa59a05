using System;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.Extend;
using TorsaRen.Extend.CodeAndSafe;
using TorsaRen.Framework.Config;

namespace TorsaRen.CtlExtend
{
    public static class ControlRem
    {

        /// <summary>
        /// Joins the control's name and each ancestor's name, innermost first, each followed by
        /// "_". For example, cbo inside panel1 on Form1 gives "cbo_panel1_Form1_".
        /// </summary>
        public static string GetControlHashCode(Control ctl)
        {
            string Identify = "";
            while (ctl != null)
            {
                Identify = Identify + ctl.Name + "_";
                ctl = ctl.Parent;
            }
            // Past 50 characters, the first 32 are kept and the rest is replaced by the first 16
            // hex digits of its MD5, so the key is the same in every run.
            if (Identify.Length > 50)
            {
                Identify = Identify.Substring(0, 32) + ExSafe.GetMD5(Identify.Substring(32)).Substring(0, 16);
            }
            return Identify;
        }


        /// <summary>
        /// 保存ComboBox的SelectedIndex值到配置文件
        /// </summary>
        /// <param name="config"></param>
        /// <param name="comboBox"></param>
        public static void SaveComboBoxSelectedIndex(IConfig config,ComboBox comboBox)
        {
            config.WriteInt32("ComboBoxSelectedIndex",GetControlHashCode(comboBox), comboBox.SelectedIndex);
        }

        /// <summary>
        /// 读取配置文件，并呈现到ComboBox的SelectedIndex值
        /// </summary>
        /// <param name="config"></param>
        /// <param name="comboBox"></param>
        public static void LoadComboBoxSelectedIndex(IConfig config, ComboBox comboBox)
        {
            // With no stored value, -1 clears the selection.
            LoadComboBoxSelectedIndex(config, comboBox, -1);
        }

        /// <summary>
        /// 读取配置文件，并呈现到ComboBox的SelectedIndex值
        /// </summary>
        /// <param name="config"></param>
        /// <param name="comboBox"></param>
        public static void LoadComboBoxSelectedIndex(IConfig config, ComboBox comboBox, int defIdx)
        {
            int v = config.ReadInt32("ComboBoxSelectedIndex", GetControlHashCode(comboBox), defIdx);
            // A stored index outside -1 to Count-1 is ignored, so a value saved before the items
            // changed does not throw. -1 clears the selection.
            if (v >= -1 && v < comboBox.Items.Count)
            {
                comboBox.SelectedIndex = v;
            }
        }
    }
}
