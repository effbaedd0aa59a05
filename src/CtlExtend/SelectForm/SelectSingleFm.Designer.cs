using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace TorsaRen.CtlExtend.SelectForm {
    partial class SelectSingleFm<T> {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // btOK
            // 
            this.btOK.Location = new System.Drawing.Point(367, 25);
            // 
            // SelectSingleFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.ClientSize = new System.Drawing.Size(573, 397);
            this.Name = "SelectSingleFm";
            this.Text = "多项选择";
            this.Load += new System.EventHandler(this.SelectSingleFm_Load);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
