namespace TorsaRen.Framework.CommWhere {
    partial class WherePanelUc {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WherePanelUc));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.WhereLabel = new System.Windows.Forms.ToolStripLabel();
            this.WhereCb = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.SaveTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteTs = new System.Windows.Forms.ToolStripButton();
            this.DefaultTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.QueryTs = new System.Windows.Forms.ToolStripButton();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.AutoSize = false;
            this.toolStrip1.BackColor = System.Drawing.Color.Gainsboro;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.WhereLabel,
            this.WhereCb,
            this.toolStripLabel2,
            this.SaveTs,
            this.DeleteTs,
            this.DefaultTs,
            this.toolStripLabel1,
            this.QueryTs});
            this.toolStrip1.Location = new System.Drawing.Point(1, 1);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(664, 30);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            this.toolStrip1.DoubleClick += new System.EventHandler(this.toolStrip1_DoubleClick);
            // 
            // WhereLabel
            // 
            this.WhereLabel.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.WhereLabel.ForeColor = System.Drawing.Color.Indigo;
            this.WhereLabel.Name = "WhereLabel";
            this.WhereLabel.Size = new System.Drawing.Size(77, 27);
            this.WhereLabel.Text = "查询条件：";
            // 
            // WhereCb
            // 
            this.WhereCb.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.WhereCb.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.WhereCb.Name = "WhereCb";
            this.WhereCb.Size = new System.Drawing.Size(180, 30);
            this.WhereCb.SelectedIndexChanged += new System.EventHandler(this.WhereCb_SelectedIndexChanged);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(11, 27);
            this.toolStripLabel2.Text = " ";
            // 
            // SaveTs
            // 
            this.SaveTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SaveTs.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.SaveTs.ForeColor = System.Drawing.Color.Indigo;
            this.SaveTs.Image = ((System.Drawing.Image)(resources.GetObject("SaveTs.Image")));
            this.SaveTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.SaveTs.Name = "SaveTs";
            this.SaveTs.Size = new System.Drawing.Size(39, 27);
            this.SaveTs.Text = "保存";
            this.SaveTs.Click += new System.EventHandler(this.SaveTs_Click);
            // 
            // DeleteTs
            // 
            this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteTs.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.DeleteTs.ForeColor = System.Drawing.Color.Indigo;
            this.DeleteTs.Image = ((System.Drawing.Image)(resources.GetObject("DeleteTs.Image")));
            this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteTs.Name = "DeleteTs";
            this.DeleteTs.Size = new System.Drawing.Size(39, 27);
            this.DeleteTs.Text = "删除";
            this.DeleteTs.Click += new System.EventHandler(this.DeleteTs_Click);
            // 
            // DefaultTs
            // 
            this.DefaultTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DefaultTs.Font = new System.Drawing.Font("SimSun", 10.5F);
            this.DefaultTs.ForeColor = System.Drawing.Color.Indigo;
            this.DefaultTs.Image = ((System.Drawing.Image)(resources.GetObject("DefaultTs.Image")));
            this.DefaultTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DefaultTs.Name = "DefaultTs";
            this.DefaultTs.Size = new System.Drawing.Size(39, 27);
            this.DefaultTs.Text = "缺省";
            this.DefaultTs.Click += new System.EventHandler(this.DefaultTs_Click);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(11, 27);
            this.toolStripLabel1.Text = " ";
            // 
            // QueryTs
            // 
            this.QueryTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.QueryTs.Font = new System.Drawing.Font("SimSun", 10.5F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.QueryTs.ForeColor = System.Drawing.Color.RoyalBlue;
            this.QueryTs.Image = ((System.Drawing.Image)(resources.GetObject("QueryTs.Image")));
            this.QueryTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.QueryTs.Name = "QueryTs";
            this.QueryTs.Size = new System.Drawing.Size(71, 27);
            this.QueryTs.Text = "查询数据";
            this.QueryTs.Click += new System.EventHandler(this.QueryTs_Click);
            // 
            // WherePanelUc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.toolStrip1);
            this.Name = "WherePanelUc";
            this.Padding = new System.Windows.Forms.Padding(1);
            this.Size = new System.Drawing.Size(666, 225);
            this.Load += new System.EventHandler(this.WherePanelUc_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel WhereLabel;
        private System.Windows.Forms.ToolStripComboBox WhereCb;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton SaveTs;
        private System.Windows.Forms.ToolStripButton DeleteTs;
        private System.Windows.Forms.ToolStripButton QueryTs;
        private System.Windows.Forms.ToolStripButton DefaultTs;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
    }
}
