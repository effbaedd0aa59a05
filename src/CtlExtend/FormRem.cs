/*
 * Remembers a form's position and size between runs in an IConfig store. Construction settles the
 * section, picks the IFormRem that encodes the state (the form itself if it implements the
 * interface, otherwise this object), reads the stored string and applies it. It also hooks
 * FormClosing so the current state is written back under the same section and key. Subclasses can
 * override GetRemValue and SetRemValue to carry more state in the same string.
 */
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Ctl;
using TorsaRen.Extend;
using TorsaRen.Framework.Config;

namespace TorsaRen.CtlExtend
{
    // 窗体记忆
    public class FormRem : IFormRem
    {
        // 默认 Section
        public const string cDefaultFormRemSection = "FormRem";

        // 窗口
        protected Form RemFm;
        // 用于表示窗口的标识
        protected string RemFmId;
        // IFormRem 的窗口实现
        protected IFormRem IRem;
        // 保存配置文件的配置类
        protected IConfig Cfg;
        // 默认 section
        protected string Section;

        // 构造函数
        public FormRem(Form Fm, IConfig Cfg, string Section)
        {
            // 配置文件没有实例给我们（不做配置处理）
            if (Cfg == null) return;

            this.RemFm = Fm;
            this.Cfg = Cfg;
            // 判断 Section 是否为默认，不是则指定 Section
            Section = Section.SafeTrim();
            // A section that is empty after trimming falls back to cDefaultFormRemSection; the
            // two-argument constructor passes null here.
            if (string.IsNullOrEmpty(Section)) Section = cDefaultFormRemSection;
            this.Section = Section;

            this.initiation();
        }

        // 构造函数
        public FormRem(Form Fm, IConfig Cfg) : this(Fm, Cfg, null) { }
        /// <summary>
        /// Lets subclasses such as FormRemSplitContainer fill the fields themselves and then call
        /// initiation.
        /// </summary>
        protected FormRem() { }


        // 初始化对象
        protected void initiation()
        {
            // 是否实现了 IFormRem - 如果实现了就用实现类，没有实现就用默认类
            if (this.RemFm is IFormRem)
            {
                this.IRem = this.RemFm as IFormRem;
            }
            else
            {
                this.IRem = this;
            }

            // 获取对窗口对象处理的唯一标识
            this.RemFmId = this.IRem.GetIdentify();

            // 注册窗口关闭事件
            this.RemFm.FormClosing += new FormClosingEventHandler(this.FormClosing);

            // 获取调用值
            string remvalue = Cfg.ReadString(Section, this.RemFmId);
            // 无值则退出
            if (string.IsNullOrEmpty(remvalue)) return;
            // 设置值
            this.IRem.SetRemValue(remvalue);
        }

        #region IFormRem

        public virtual string GetIdentify()
        {
            return DefGetFmIdentify(RemFm);
        }

        public virtual string GetRemValue()
        {
            return DefGetFmRemValue(RemFm);
        }

        public virtual void SetRemValue(string RemValue)
        {
            DefSetFmRemValue(RemFm, RemValue);
        }


        public static string DefGetFmIdentify(Form Fm)
        {
            // All instances of the same form type share one settings entry, named by the MD5 of
            // the type name, so it is the same in every run.
            return TorsaRen.Extend.CodeAndSafe.ExSafe.GetMD5(Fm.GetType().FullName);
        }

        public static string DefGetFmRemValue(Form Fm)
        {
            // The stored string is the location text followed by the size text; DefSetFmRemValue
            // reads the pieces back in this same order.
            return ExDrawing.PointToStr(Fm.Location) + ExDrawing.SizeToStr(Fm.Size);
        }

        public static void DefSetFmRemValue(Form Fm, string RemValue)
        {
            // Takes the first 16 characters as the location and the next 16 as the size, matching
            // the order DefGetFmRemValue writes them in.
            Point location = ExDrawing.GetPointFromStr(ExString.Cut(ref RemValue, 16));
            Size Size = ExDrawing.GetSizeFromStr(ExString.Cut(ref RemValue, 16));

            Fm.Location = location;
            // A zero width or height leaves the form's current size in place, so only the location
            // is restored.
            if (Size.Width != 0 && Size.Height != 0)
            {
                Fm.Size = Size;
            }

            // 位置处于不可见区域时复位
            if (Fm.Left < 0 || Fm.Left > Screen.PrimaryScreen.WorkingArea.Width)
            {
                Fm.Left = 0;
            }
            // Top may reach up to 30 pixels short of the working-area height; with a 1040-pixel
            // working area, a stored Top of 1020 exceeds 1010 and is reset to 0.
            if (Fm.Top < 0 || Fm.Top > Screen.PrimaryScreen.WorkingArea.Height - 30)
            {
                Fm.Top = 0;
            }
        }

        #endregion



        // 响应窗口关闭事件
        private void FormClosing(object sender, FormClosingEventArgs e)
        {
            // Restoring the window first means the Location and Size read next belong to the
            // normal window, not a minimized or maximized one.
            this.RemFm.WindowState = FormWindowState.Normal;
            this.Cfg.WriteString(this.Section, this.RemFmId, this.IRem.GetRemValue());
        }


    }
}
