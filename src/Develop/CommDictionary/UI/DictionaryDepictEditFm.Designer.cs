namespace TorsaRen.Develop.CommDictionary.UI
{
    partial class DictionaryDepictEditFm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label5 = new System.Windows.Forms.Label();
            this.StructureCb = new System.Windows.Forms.ComboBox();
            this.KindDescriptionTb = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.KindTb = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.NatureCb = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.OkBtn = new System.Windows.Forms.Button();
            this.ModuleCb = new System.Windows.Forms.ComboBox();
            this.KindBtn = new System.Windows.Forms.Button();
            this.AllowBufferCb = new System.Windows.Forms.CheckBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(75, 177);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 21;
            this.label5.Text = "数据结构：";
            // 
            // StructureCb
            // 
            this.StructureCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.StructureCb.FormattingEnabled = true;
            this.StructureCb.Location = new System.Drawing.Point(149, 174);
            this.StructureCb.Name = "StructureCb";
            this.StructureCb.Size = new System.Drawing.Size(192, 20);
            this.StructureCb.TabIndex = 20;
            this.StructureCb.TextChanged += new System.EventHandler(this.ValueChange);
            // 
            // KindDescriptionTb
            // 
            this.KindDescriptionTb.Location = new System.Drawing.Point(149, 110);
            this.KindDescriptionTb.Name = "KindDescriptionTb";
            this.KindDescriptionTb.Size = new System.Drawing.Size(177, 21);
            this.KindDescriptionTb.TabIndex = 19;
            this.KindDescriptionTb.TextChanged += new System.EventHandler(this.ValueChange);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(75, 113);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 18;
            this.label4.Text = "类别名称：";
            // 
            // KindTb
            // 
            this.KindTb.Location = new System.Drawing.Point(149, 142);
            this.KindTb.Name = "KindTb";
            this.KindTb.Size = new System.Drawing.Size(177, 21);
            this.KindTb.TabIndex = 17;
            this.KindTb.TextChanged += new System.EventHandler(this.ValueChange);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(75, 145);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 16;
            this.label3.Text = "类别标识：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(75, 81);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 14;
            this.label2.Text = "功能模块：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(75, 49);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 13;
            this.label1.Text = "字典性质：";
            // 
            // NatureCb
            // 
            this.NatureCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.NatureCb.FormattingEnabled = true;
            this.NatureCb.Location = new System.Drawing.Point(149, 46);
            this.NatureCb.Name = "NatureCb";
            this.NatureCb.Size = new System.Drawing.Size(192, 20);
            this.NatureCb.TabIndex = 12;
            this.NatureCb.SelectedIndexChanged += new System.EventHandler(this.ValueChange);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 259);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(445, 53);
            this.panel1.TabIndex = 11;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(354, 15);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 1;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(261, 15);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 0;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // ModuleCb
            // 
            this.ModuleCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ModuleCb.FormattingEnabled = true;
            this.ModuleCb.Location = new System.Drawing.Point(149, 78);
            this.ModuleCb.Name = "ModuleCb";
            this.ModuleCb.Size = new System.Drawing.Size(192, 20);
            this.ModuleCb.TabIndex = 22;
            this.ModuleCb.SelectedIndexChanged += new System.EventHandler(this.ValueChange);
            // 
            // KindBtn
            // 
            this.KindBtn.Location = new System.Drawing.Point(342, 140);
            this.KindBtn.Name = "KindBtn";
            this.KindBtn.Size = new System.Drawing.Size(38, 23);
            this.KindBtn.TabIndex = 23;
            this.KindBtn.Text = "...";
            this.KindBtn.UseVisualStyleBackColor = true;
            // 
            // AllowBufferCb
            // 
            this.AllowBufferCb.AutoSize = true;
            this.AllowBufferCb.Checked = true;
            this.AllowBufferCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AllowBufferCb.Location = new System.Drawing.Point(149, 206);
            this.AllowBufferCb.Name = "AllowBufferCb";
            this.AllowBufferCb.Size = new System.Drawing.Size(120, 16);
            this.AllowBufferCb.TabIndex = 24;
            this.AllowBufferCb.Text = "允许系统缓冲数据";
            this.AllowBufferCb.UseVisualStyleBackColor = true;
            // 
            // DictionaryDepictEditFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(445, 312);
            this.Controls.Add(this.AllowBufferCb);
            this.Controls.Add(this.KindBtn);
            this.Controls.Add(this.ModuleCb);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.StructureCb);
            this.Controls.Add(this.KindDescriptionTb);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.KindTb);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.NatureCb);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DictionaryDepictEditFm";
            this.Text = "字典类别维护";
            this.Load += new System.EventHandler(this.DictionaryDepictEditFm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DictionaryDepictEditFm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox StructureCb;
        private System.Windows.Forms.TextBox KindDescriptionTb;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox KindTb;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox NatureCb;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.ComboBox ModuleCb;
        private System.Windows.Forms.Button KindBtn;
        private System.Windows.Forms.CheckBox AllowBufferCb;
    }
}
