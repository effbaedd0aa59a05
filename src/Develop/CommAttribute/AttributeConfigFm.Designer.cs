namespace TorsaRen.Develop.CommAttribute
{
    partial class AttributeConfigFm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AttributeConfigFm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddTs = new System.Windows.Forms.ToolStripButton();
            this.EditTs = new System.Windows.Forms.ToolStripButton();
            this.DeleteTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.UpTs = new System.Windows.Forms.ToolStripButton();
            this.DownTs = new System.Windows.Forms.ToolStripButton();
            this.MainGrid = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTs,
            this.EditTs,
            this.DeleteTs,
            this.toolStripSeparator1,
            this.UpTs,
            this.DownTs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(557, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // AddTs
            // 
            this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddTs.Image = ((System.Drawing.Image)(resources.GetObject("AddTs.Image")));
            this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddTs.Name = "AddTs";
            this.AddTs.Size = new System.Drawing.Size(33, 22);
            this.AddTs.Text = "新建";
            this.AddTs.Click += new System.EventHandler(this.AddTs_Click);
            // 
            // EditTs
            // 
            this.EditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.EditTs.Image = ((System.Drawing.Image)(resources.GetObject("EditTs.Image")));
            this.EditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.EditTs.Name = "EditTs";
            this.EditTs.Size = new System.Drawing.Size(33, 22);
            this.EditTs.Text = "编辑";
            this.EditTs.Click += new System.EventHandler(this.EditTs_Click);
            // 
            // DeleteTs
            // 
            this.DeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DeleteTs.Image = ((System.Drawing.Image)(resources.GetObject("DeleteTs.Image")));
            this.DeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DeleteTs.Name = "DeleteTs";
            this.DeleteTs.Size = new System.Drawing.Size(33, 22);
            this.DeleteTs.Text = "删除";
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
            this.MainGrid.AllowUserToAddRows = false;
            this.MainGrid.AllowUserToDeleteRows = false;
            this.MainGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.MainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.MainGrid.Location = new System.Drawing.Point(0, 25);
            this.MainGrid.MultiSelect = false;
            this.MainGrid.Name = "MainGrid";
            this.MainGrid.ReadOnly = true;
            this.MainGrid.RowTemplate.Height = 23;
            this.MainGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.MainGrid.Size = new System.Drawing.Size(557, 365);
            this.MainGrid.TabIndex = 3;
            this.MainGrid.DoubleClick += new System.EventHandler(this.MainGrid_DoubleClick);
            this.MainGrid.SelectionChanged += new System.EventHandler(this.MainGrid_SelectionChanged);
            // 
            // AttributeConfigFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(557, 390);
            this.Controls.Add(this.MainGrid);
            this.Controls.Add(this.toolStrip1);
            this.MinimumSize = new System.Drawing.Size(565, 417);
            this.Name = "AttributeConfigFm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "调查表调查条目管理";
            this.Load += new System.EventHandler(this.AttributeConfigFm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.MainGrid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton AddTs;
        private System.Windows.Forms.ToolStripButton EditTs;
        private System.Windows.Forms.DataGridView MainGrid;
        private System.Windows.Forms.ToolStripButton DeleteTs;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton UpTs;
        private System.Windows.Forms.ToolStripButton DownTs;
    }
}
