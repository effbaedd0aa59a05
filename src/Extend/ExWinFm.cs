/*
 * Win32 helpers for driving WinForms windows from code. They import user32 functions and message
 * constants, fake clicks, key presses and close requests by posting messages, and read an edit
 * control's line count. They also find or create a single MDI child of a given type under the
 * nearest MDI container, and start an external program. Posted messages are queued and take effect
 * only when the target's message loop handles them.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TorsaRen.Extend
{
    public static class ExWinFm
    {
        #region Window 信息使用常量

        //
        //Hex		Dec	Constant
        //0x0100	256	WM_KEYDOWN
        //0x0101	257	WM_KEYUP
        //0x0102	258	WM_CHAR
        //0x10	    16  WM_CLOSE
        //WM_LBUTTONDOWN = 513
        //WM_LBUTTONUP = 514
        //EM_GETLINECOUNT = 186
        //WM_PAINT = 15
        //WM_MOUSEMOVE = 512
        //WM_USER = 1280

        #region WIN32API信息使用

        //- WIN32API信息使用	

        /// <summary> 
        ///     用API函数寻找窗体
        ///             应用实例：FindWindow(‘TEditer’,’Editer’) 
        /// </summary> 
        [DllImport("User32.dll")]
        private static extern int FindWindow(string lpClassName, string lpWindowName);

        /// <summary> 
        ///     用API函数发信息给窗体
        ///               应用实例：PostMessage(Handle,WM_CLOSE,0,0); 
        /// </summary> 
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr PostMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);


        /// <summary> 
        ///     用API函数发信息给窗体
        /// </summary> 
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern IntPtr SendMessage(IntPtr hWnd, UInt32 Msg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// 在目标窗体任务栏里爆闪
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern Boolean FlashWindow(IntPtr hWnd, Boolean flash);

        #region Windows 信息

        public const int WM_KEYDOWN = 0x0100;
        public const int WM_KEYUP = 0x0101;
        public const int WM_CHAR = 0x0102;
        public const int WM_CLOSE = 0x10;
        public const int WM_LBUTTONDOWN = 0x0201;
        public const int WM_LBUTTONUP = 0x0202;
        public const int EM_GETLINECOUNT = 0xBA;
        public const int WM_PAINT = 15;
        public const int WM_MOUSEMOVE = 0x0200;
        public const int USERMESSAGE = 1280;

        #endregion

        #endregion

        #endregion


        #region 按键 OR 按钮 操作

        public static void ControlClick(this ToolStripItem toolStrip)
        {
            // A disabled item is ignored. PerformClick raises Click directly, without posting a
            // message.
            if (toolStrip.Enabled)
            {
                toolStrip.PerformClick();
            }
        }

        public static void ControlClick(Control ctl)
        {
            if (ctl.Enabled)
            {
                // lParam zero places both button messages at client point (0,0). Reading Handle
                // creates the window handle if it does not exist yet.
                PostMessage(ctl.Handle, WM_LBUTTONDOWN, IntPtr.Zero, IntPtr.Zero);
                PostMessage(ctl.Handle, WM_LBUTTONUP, IntPtr.Zero, IntPtr.Zero);
            }
        }

        public static void FormClose(Form fm)
        {
            // Returns before the form closes. Its closing events run when the queued WM_CLOSE is
            // handled, and they may still cancel the close.
            PostMessage(fm.Handle, WM_CLOSE, IntPtr.Zero, IntPtr.Zero);
        }

        #endregion

        #region 键盘 操作

        public static void KeyPress(Control ctl, string keys)
        {
            // Characters are posted one by one in string order, and an empty string posts nothing.
            foreach (char c in keys)
            {
                KeyPress(ctl, c);
            }
        }

        public static void KeyPress(Control ctl, char value)
        {
            // The cast keeps the character code, so 'a' is posted as 97.
            KeyPress(ctl, (Keys) value);
        }

        public static void KeyPress(Control ctl, Keys value)
        {
            // wParam carries the character code, and lParam zero gives a repeat count and scan
            // code of zero.
            PostMessage(ctl.Handle, WM_CHAR, new IntPtr((int) value), IntPtr.Zero);
        }

        #endregion


        #region 信息-文字 操作

        public static int GetTextCount(IntPtr hWnd)
        {
            // SendMessage waits for the window to answer. For an edit control the answer is its
            // line count.
            return (int) SendMessage(hWnd, EM_GETLINECOUNT, IntPtr.Zero, IntPtr.Zero);
        }

        #endregion


        #region 窗口相关操作

        /// <returns>可能为空</returns>
        public static Form FindShowMdiChild(Form sender, Type mdiChildType)
        {
            // Walks up from sender through MdiParent until it meets a container, then searches
            // that container's children for an exact type match, so subclasses of mdiChildType are
            // not found. Starting from child B of container A, B is skipped and A's children are
            // searched.
            while (sender != null)
            {
                if (sender.IsMdiContainer)
                {
                    foreach (Form fm in sender.MdiChildren)
                    {
                        if (fm.GetType() == mdiChildType)
                        {
                            return fm;
                        }
                    }
                }
                sender = sender.MdiParent;
            }
            return null;
        }

        public static T FindShowMdiChild<T>(Form sender) where T : Form
        {
            while (sender != null)
            {
                if (sender.IsMdiContainer)
                {
                    foreach (Form fm in sender.MdiChildren)
                    {
                        // Same walk as the non-generic overload, with T as the exact type.
                        if (fm.GetType() == typeof (T))
                        {
                            return fm as T;
                        }
                    }
                }
                sender = sender.MdiParent;
            }
            return null;
        }

        /// <returns>可能为空</returns>
        public static Form FindMdiParent(Form sender)
        {
            while (sender != null)
            {
                // sender itself is returned when it is a container.
                if (sender.IsMdiContainer)
                {
                    return sender;
                }
                sender = sender.MdiParent;
            }
            return null;
        }

        public static T GetSinglerMdiChildFm<T>(Form sender) where T : Form, new()
        {
            Form fm;
            fm = FindShowMdiChild<T>(sender);
            // Only one child of type T is kept. An existing one is activated and restored from
            // Minimized, while a maximized one stays maximized. Otherwise a new T is created and
            // shown.
            if (fm == null)
            {
                fm = new T();
                // When no container is found, MdiParent is null and the new form shows as a
                // standalone window.
                fm.MdiParent = FindMdiParent(sender);
                fm.Show();
            }
            else
            {
                fm.Activate();
                if (fm.WindowState == FormWindowState.Minimized)
                {
                    fm.WindowState = FormWindowState.Normal;
                }
            }
            return fm as T;
        }

        public static Form GetSinglerMdiChildFm(Form sender, Type mdiChildType)
        {
            Form fm;
            fm = FindShowMdiChild(sender, mdiChildType);
            if (fm == null)
            {
                // new MdiChildren
                ConstructorInfo cst = null;
                // GetConstructors lists public instance constructors, so a type whose only
                // parameterless constructor is non-public is rejected before
                // Activator.CreateInstance is called.
                foreach (ConstructorInfo c in mdiChildType.GetConstructors())
                {
                    if (c.GetParameters().Length == 0)
                    {
                        cst = c;
                        break;
                    }
                }
                if (cst == null)
                {
                    throw new Exception("必须有无参构造函数才能使用GetSinglerMdiChildFm方法！");
                }
                fm = Activator.CreateInstance(mdiChildType) as Form;
                fm.MdiParent = FindMdiParent(sender);
                fm.Show();
            }
            else
            {
                fm.Activate();
                if (fm.WindowState == FormWindowState.Minimized)
                {
                    fm.WindowState = FormWindowState.Normal;
                }
            }
            return fm;
        }

        #endregion

        #region Os 程序调用

        /// <param name="processName">进程名称
        /// 使用实例 ：process.StartInfo.FileName = @"TS.IM.exe";
        /// process.StartInfo.FileName = System.Environment.CurrentDirectory + "\\"+@"TS.IM.exe";
        /// </param>
        public static void StartProcess(string processName)
        {
            var process = new Process();
            process.StartInfo.FileName = processName;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
            process.Start();
            // Dispose frees only the Process component; the started program keeps running.
            process.Dispose();
        }

        #endregion
    }
}
