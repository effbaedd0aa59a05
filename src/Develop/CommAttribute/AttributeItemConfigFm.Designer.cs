namespace TorsaRen.Develop.CommAttribute
{
    partial class AttributeItemConfigFm
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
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
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeItemConfigFm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.OkBtn = new System.Windows.Forms.Button();
            this.CancelBtn = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.AllowAppendCb = new System.Windows.Forms.CheckBox();
            this.IsCheckBoxCb = new System.Windows.Forms.CheckBox();
            this.label1 = new System.Windows.Forms.Label();
            this.NameTb = new System.Windows.Forms.TextBox();
            this.IsActiveCb = new System.Windows.Forms.CheckBox();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.UpTs = new System.Windows.Forms.ToolStripButton();
            this.DownTs = new System.Windows.Forms.ToolStripButton();
            this.MainGrid = new System.Windows.Forms.DataGridView();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.OkBtn);
            this.panel1.Controls.Add(this.CancelBtn);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 287);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(446, 46);
            this.panel1.TabIndex = 0;
            // 
            // OkBtn
            // 
            this.OkBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.OkBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.OkBtn.Location = new System.Drawing.Point(205, 11);
            this.OkBtn.Name = "OkBtn";
            this.OkBtn.Size = new System.Drawing.Size(75, 23);
            this.OkBtn.TabIndex = 1;
            this.OkBtn.Text = "确定";
            this.OkBtn.UseVisualStyleBackColor = true;
            // 
            // CancelBtn
            // 
            this.CancelBtn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.CancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.CancelBtn.Location = new System.Drawing.Point(322, 11);
            this.CancelBtn.Name = "CancelBtn";
            this.CancelBtn.Size = new System.Drawing.Size(75, 23);
            this.CancelBtn.TabIndex = 0;
            this.CancelBtn.Text = "取消";
            this.CancelBtn.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.AllowAppendCb);
            this.panel2.Controls.Add(this.IsCheckBoxCb);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.NameTb);
            this.panel2.Controls.Add(this.IsActiveCb);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(446, 69);
            this.panel2.TabIndex = 1;
            // 
            // AllowAppendCb
            // 
            this.AllowAppendCb.AutoSize = true;
            this.AllowAppendCb.Checked = true;
            this.AllowAppendCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.AllowAppendCb.Location = new System.Drawing.Point(278, 39);
            this.AllowAppendCb.Name = "AllowAppendCb";
            this.AllowAppendCb.Size = new System.Drawing.Size(132, 16);
            this.AllowAppendCb.TabIndex = 4;
            this.AllowAppendCb.Text = "允许用户填其它内容";
            this.AllowAppendCb.UseVisualStyleBackColor = true;
            // 
            // IsCheckBoxCb
            // 
            this.IsCheckBoxCb.AutoSize = true;
            this.IsCheckBoxCb.Checked = true;
            this.IsCheckBoxCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IsCheckBoxCb.Location = new System.Drawing.Point(180, 39);
            this.IsCheckBoxCb.Name = "IsCheckBoxCb";
            this.IsCheckBoxCb.Size = new System.Drawing.Size(72, 16);
            this.IsCheckBoxCb.TabIndex = 3;
            this.IsCheckBoxCb.Text = "允许多选";
            this.IsCheckBoxCb.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(8, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(77, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "调查项目名：";
            // 
            // NameTb
            // 
            this.NameTb.Location = new System.Drawing.Point(91, 12);
            this.NameTb.Name = "NameTb";
            this.NameTb.Size = new System.Drawing.Size(328, 21);
            this.NameTb.TabIndex = 1;
            this.NameTb.TextChanged += new System.EventHandler(this.NameTb_TextChanged);
            // 
            // IsActiveCb
            // 
            this.IsActiveCb.AutoSize = true;
            this.IsActiveCb.Checked = true;
            this.IsActiveCb.CheckState = System.Windows.Forms.CheckState.Checked;
            this.IsActiveCb.Location = new System.Drawing.Point(91, 39);
            this.IsActiveCb.Name = "IsActiveCb";
            this.IsActiveCb.Size = new System.Drawing.Size(72, 16);
            this.IsActiveCb.TabIndex = 0;
            this.IsActiveCb.Text = "在使用中";
            this.IsActiveCb.UseVisualStyleBackColor = true;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTs,
            this.DeleteTs,
            this.toolStripSeparator1,
            this.UpTs,
            this.DownTs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 69);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(446, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // AddTs
            // 
            this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddTs.Image = ((System.Drawing.Image)(resources.GetObject("AddTs.Image")));
            this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddTs.Name = "AddTs";
            this.AddTs.Size = new System.Drawing.Size(81, 22);
            this.AddTs.Text = "新增待选条目";
            this.AddTs.Click += new System.EventHandler(this.AddTs_Click);
            // 
            // DeleteTs
            // 
            this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteTs.Image = ((System.Drawing.Image)(resources.GetObject("DeleteTs.Image")));
            this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteTs.Name = "DeleteTs";
            this.DeleteTs.Size = new System.Drawing.Size(57, 22);
            this.DeleteTs.Text = "删除条目";
            this.DeleteTs.Click += new System.EventHandler(this.DeleteTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            this.toolStripSeparator1.Visible = false;
            // 
            // UpTs
            // 
            this.UpTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UpTs.Image = ((System.Drawing.Image)(resources.GetObject("UpTs.Image")));
            this.UpTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UpTs.Name = "UpTs";
            this.UpTs.Size = new System.Drawing.Size(33, 22);
            this.UpTs.Text = "上移";
            this.UpTs.Visible = false;
            // 
            // DownTs
            // 
            this.DownTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DownTs.Image = ((System.Drawing.Image)(resources.GetObject("DownTs.Image")));
            this.DownTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownTs.Name = "DownTs";
            this.DownTs.Size = new System.Drawing.Size(33, 22);
            this.DownTs.Text = "下移";
            this.DownTs.Visible = false;
            // 
            // MainGrid
            // 
            this.MainGrid.AllowUserToOrderColumns = true;
            this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainGrid.Location = new System.Drawing.Point(0, 94);
            this.MainGrid.MultiSelect = false;
            this.MainGrid.Name = "MainGrid";
            this.MainGrid.RowTemplate.Height = 23;
            this.MainGrid.Size = new System.Drawing.Size(446, 193);
            this.MainGrid.TabIndex = 3;
            this.MainGrid.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.MainGrid_UserDeletingRow);
            this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
            // 
            // AttributeItemConfigFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(446, 333);
            this.Controls.Add(this.MainGrid);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.MinimumSize = new System.Drawing.Size(454, 360);
            this.Name = "AttributeItemConfigFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "调查条目编辑";
            this.Load += new System.EventHandler(this.AttributeItemConfigFm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AttributeItemConfigFm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button OkBtn;
        private System.Windows.Forms.Button CancelBtn;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox NameTb;
        private System.Windows.Forms.CheckBox IsActiveCb;
        private System.Windows.Forms.CheckBox AllowAppendCb;
        private System.Windows.Forms.CheckBox IsCheckBoxCb;
        private System.Windows.Forms.ToolStripButton AddTs;
        private System.Windows.Forms.ToolStripButton DeleteTs;
        private System.Windows.Forms.DataGridView MainGrid;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton UpTs;
        private System.Windows.Forms.ToolStripButton DownTs;
        public ICommAttributeBizFacade BizFacade;//业务逻辑层门面对象
        public TorsaRen.Framework.Config.IConfig Config;     //配置对象
        protected TorsaRen.Framework.GridBind.IGridViewBind<AttributeItem> Bind;
        public AttributeDepict Value;
    }
}
