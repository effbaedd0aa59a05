/*
 * Static helpers that show Windows Forms message boxes for exceptions, errors, information and
 * confirmations. Each call blocks until the user closes the box, and the confirm helpers turn the
 * pressed button into a result.
 */
using System;
using System.Linq;

using System.Windows.Forms;
using TorsaRen.Extend.Collections;
 

namespace TorsaRen.Extend
{
    public static class ExUI
    {
        public static void showExceptioInfo(string title, Exception e)
        {
            // The inner exception's message is added on a second line only when there is one; the
            // null branch adds nothing to the text.
            string ms = "Message: " + e.Message + (e.InnerException != null ? "\r\n     InnerException : " + e.InnerException.Message : null);

            // Null and empty titles are treated alike and leave the message without a prefix.
            if (title != null && title != "")
            {
                ms = title + " " + ms;
            }
            MessageBox.Show(ms,"异常信息",MessageBoxButtons.OK , MessageBoxIcon.Error);
        }

        public static void showExceptioInfo(Exception e)
        {
 
            showExceptioInfo(null, e);
             
        }

        /// <summary>
        /// 表示出错信息
        /// </summary>
        /// <param name="info"></param>
        public static void showErrInfo(string info)
        {
            MessageBox.Show(info, "错误信息", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// 显示消息
        /// </summary>
        /// <param name="info"></param>
        public static void showInfo(string info)
        {
            MessageBox.Show(info);
        }

        public static void showInfo(object obj)
        {
            MessageBox.Show(obj==null?"null":obj.ToString());
        }

        public static bool confirm(string info)
        {
            // Text containing 是否 gets Yes/No buttons and any other text gets OK/Cancel; the result
            // is true only for Yes or OK.
            if (info.Contains("是否"))
            {
                return MessageBox.Show(info, "要求确认", MessageBoxButtons.YesNo) == DialogResult.Yes;
            }
            else
            {
                return MessageBox.Show(info, "要求确认", MessageBoxButtons.OKCancel) == DialogResult.OK;
            }
        }

        public static DialogResult confirmYesNoCancel(string info)
        {
            return MessageBox.Show(info, "要求确认", MessageBoxButtons.YesNoCancel);
        }
 
    }
}
