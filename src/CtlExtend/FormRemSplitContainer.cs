/*
 * Extends form memory to also remember a SplitContainer's splitter position. The position is
 * stored as a hex prefix in front of the parent form's location and size, under the same key and
 * section FormRem uses.
 */
using System.Windows.Forms;

using TorsaRen.Extend;
using TorsaRen.Framework.Config;
using TorsaRen.Ctl;


namespace TorsaRen.CtlExtend
{
    // 分割面板布局
    public class FormRemSplitContainer : FormRem
    {
        protected SplitContainer splitContainer;

        public FormRemSplitContainer(SplitContainer splitContainer, IConfig Cfg, string Section)
        {
            if (Cfg == null) return;

            // The settings belong to the container's parent form, which also supplies the closing
            // event that saves them.
            this.RemFm = splitContainer.GetControlParentForm();
            this.Cfg = Cfg;
            // 判断 Section 是否为默认，不是则指定 Section
            Section = Section.SafeTrim();
            if (string.IsNullOrEmpty(Section)) Section = cDefaultFormRemSection;
            this.Section = Section;

            this.splitContainer = splitContainer;

            this.initiation();
        }

        public override string GetRemValue()
        {
            return this.splitContainer.SplitterDistance.GetHexStr()+ FormRem.DefGetFmRemValue(this.RemFm);
        }

        public override void SetRemValue(string RemValue)
        {
            // Fixed width of the hex prefix written by GetRemValue; a stored string shorter than
            // this restores nothing, not even the form bounds.
            int SplitterDistance = 0.GetHexLen();
            // 保存注册表中分割条的位置
            string value = RemValue.SafeSubstring(0, SplitterDistance);
            // 去除分割条信息的字符串
            RemValue = RemValue.SafeSubstring(SplitterDistance, RemValue.Length);

            // 判读分割条信息字符长度
            if (value.Length == SplitterDistance)// 有分割条
            {
                // Form bounds are applied first, so the splitter distance is set on the restored
                // size; a bad hex value or a distance the container rejects is ignored.
                DefSetFmRemValue(this.RemFm, RemValue);
                try
                {
                    this.splitContainer.SplitterDistance = ExConvertHex.HexStrToInt32(value);
                }
                catch { ;}
            }
        }

    }
}
