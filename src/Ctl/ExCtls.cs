/*
 * Extension helpers for WinForms controls: finding a control's form, moving focus to the next tab
 * stop among siblings, renumbering tab order by position, and finding the deepest control under
 * the mouse. GetTopBrotherCtlAtPoint relies on GetControlParentForm, the form overload of
 * ToNextTab forwards to the collection overload, and no state is shared.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace TorsaRen.Ctl
{
    public static class ExCtls
    {
        /// <summary>
        /// 获取控件的所属窗体
        /// </summary>
        /// <param name="ctl"></param>
        /// <returns></returns>
        public static Form GetControlParentForm(this Control ctl)
        {
            // Walks up the Parent chain until a Form is reached; if the chain ends first, ctl
            // becomes null, the loop breaks and null is returned.
            while (!(ctl is Form))
            {
                if (ctl == null)
                {
                    break;
                }
                ctl = ctl.Parent;
            }
            if (ctl != null)
            {
                return ctl as Form;
            }
            return null;
        }
        #region 跳转到下一个Tab控件
        /// <summary>
        /// obj所属与Parent
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="Parent"></param>
        /// <returns></returns>
        public static Boolean ParentOf(Object obj, Control Parent)
        {
            // Climbs from obj, which itself counts, until a control whose direct parent is Parent;
            // running off the top leaves obj null, and a non-Control obj never enters the loop, so
            // both give false.
            while (obj is Control && (obj as Control).Parent != Parent)
                obj = (obj as Control).Parent;
            return obj is Control;
        }

        /// <summary>
        /// 跳转到窗体的下一个Tab控件（触发者所行父控和不隶属于本父控件的集合数不支持本功能）
        /// </summary>
        /// <param name="sender"></param>
        public static void ToNextTab(Object sender, Form form)
        {
            ToNextTab(sender, form.Controls);
        }
        /// <summary>
        /// 跳转到下一个Tab控件（触发者所行父控和不隶属于本父控件的集合数不支持本功能）
        /// </summary>
        /// <param name="sender"></param>
        public static void ToNextTab(Object sender, Control.ControlCollection Controls)
        {
            Control thisControl = sender as Control;
            Control rValue = null;
            Control first = null;
            // One pass keeps two candidates among enabled, visible tab stops other than the
            // sender: the lowest TabIndex overall and the lowest above the sender's. With siblings
            // at 1, 3, 5 and the sender at 3, focus goes to 5; with the sender at 5 it wraps to 1.
            foreach (Control sc in Controls)
            {
                if (sc != thisControl && sc.TabStop && sc.Enabled && sc.Visible)
                {
                    if (first == null || first.TabIndex > sc.TabIndex)
                        first = sc;
                    if (sc.TabIndex > thisControl.TabIndex)
                    {
                        if (rValue == null || rValue.TabIndex > sc.TabIndex)
                            rValue = sc;
                    }
                }
            }
            if (rValue == null)
                rValue = first;
            if (rValue != null)
                rValue.Focus();
        }
        /// <summary>
        /// 重设控件的TAB序列
        /// </summary>
        /// <param name="Controls"></param>
        public static void SetTabIndex(Control.ControlCollection Controls)
        {
            int start = Int32.MaxValue;
            SortedDictionary<Int64, Control> sortedCtls = new SortedDictionary<long, Control>();
            foreach (Control sc in Controls)
            {
                if (sc.TabStop)
                {
                    // Orders controls by Left, then Top: Left 10, Top 5 gives 327675, ahead of
                    // Left 11, Top 0 at 360437; two tab stops at the same spot give the same key
                    // and Add throws.
                    sortedCtls.Add(sc.Left * Int16.MaxValue + sc.Top, sc);
                    start = start > sc.TabIndex ? sc.TabIndex : start;
                }
            }
            // Numbering restarts from the smallest TabIndex the tab stops already had.
            foreach (Control c in sortedCtls.Values)
            {
                c.TabIndex = start;
                start++;
            }
        }
        #endregion

        /// <summary>
        /// 获取鼠标坐标位置点的可视的最大程度的子控件（必须为鼠标坐标点所在的窗体）
        /// </summary>
        /// <param name="ctl"></param>
        /// <returns></returns>
        public static Control GetTopBrotherCtlAtPoint(Control ctl)
        {
            Form parentForm = ExCtls.GetControlParentForm(ctl);
            if (parentForm == null)
            {
                return null;
            }
            Control topCtl = null;
            Point mousePoint = Cursor.Position;
            // Only ctl's form is used; the search repeatedly takes the child under the cursor,
            // converting the screen point into each control's client coordinates, and returns the
            // last hit or null.
            ctl = parentForm.GetChildAtPoint(parentForm.PointToClient(mousePoint));
            while (ctl != null)//显示最前面的一支
            {
                topCtl = ctl;
                ctl = ctl.GetChildAtPoint(ctl.PointToClient(mousePoint));
            }
            return topCtl;
        }
    }
}
