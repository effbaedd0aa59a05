using System;
using System.Windows.Forms;

using TorsaRen.Extend;

namespace TorsaRen.CtlExtend
{
    /// <summary>
    /// 委托，提供了测试功能
    /// </summary>
    /// <param name="pUrl"></param>
    /// <returns></returns>
    public delegate bool TestValue(string pUrl);

    public partial class SetUrlForm : Form
    {
        /// <summary>
        /// Stays null until a caller assigns Test, and the Test button stays disabled while it is
        /// null.
        /// </summary>
        private TestValue test = null;
        private string setObject;

        public SetUrlForm()
        {
            InitializeComponent();
}

        /// <summary>
        /// 测试委托，当赋值后，测试按钮有效
        /// </summary>
        public TestValue Test
        {
            get { return test; }
            set
            {
                // Assigning null disables the Test button, so btTest_Click never invokes a null
                // delegate.
                test = value;
                btTest.Enabled = (test != null);
            }
        }
       
        /// <summary>
        /// 设置的是什么，设定提示
        /// </summary>
        public string SetObject
        {
            get
            {
                return setObject;
            }
            set
            {
                // Also updates the caption and the label. A null value leaves "设置 " and ": ".
                setObject = value;
                this.Text = "设置 " + setObject;
                label1.Text = setObject + ": ";
            }
        }

        /// <summary>
        /// 供调用的值
        /// </summary>
        public string Value
        {
            get { return textBox1.Text; }
            set { textBox1.Text = value; }
        }

        /// <summary>
        /// 点击 测试 按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btTest_Click(object sender, EventArgs e)
        {
            // The delegate runs synchronously on the UI thread, so a slow check freezes the dialog
            // until it returns.
            ExUI.showInfo("测试" + (Test(textBox1.Text)?"成功":"失败"));
        }


        /// <summary>
        /// 文本变更后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_TextChanged(object sender, EventArgs e)
        {
            // Any change enables OK, including the caller assigning Value in code before the
            // dialog is shown.
            btOk.Enabled = true;
        }

        /// <summary>
        /// 文本离开后重新赋值文本
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBox1_Leave(object sender, EventArgs e)
        {
            textBox1.Text = textBox1.Text;
        }

        /// <summary>
        /// 显示完成后，取消 Ok 按钮有效性
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetUrlForm_Shown(object sender, EventArgs e)
        {
            // Shown fires after the caller has set Value, so this undoes the enable that
            // assignment caused. OK then turns on only after the user edits the text.
            btOk.Enabled = false;
        }
    }
}
