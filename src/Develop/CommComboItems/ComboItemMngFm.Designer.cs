using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TorsaRen.Framework.CommWhere;

namespace TorsaRen.Develop.CommComboItems
{
    partial class ComboItemMngFm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ComboItemMngFm));
            this.CrmDictGrid = new System.Windows.Forms.DataGridView();
            this.CrmDictTs = new System.Windows.Forms.ToolStrip();
            this.CrmDictAddTs = new System.Windows.Forms.ToolStripButton();
            this.CrmDictEditTs = new System.Windows.Forms.ToolStripButton();
            this.CrmDictDeleteTs = new System.Windows.Forms.ToolStripButton();
            this.CrmDictWherePanel = new TorsaRen.Framework.CommWhere.WherePanelUc();
            this.CrmDictKindWcb = new TorsaRen.Framework.CommWhere.WhereStringCb();
            ((System.ComponentModel.ISupportInitialize)(this.CrmDictGrid)).BeginInit();
            this.CrmDictTs.SuspendLayout();
            this.CrmDictWherePanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // CrmDictGrid
            // 
            this.CrmDictGrid.AllowUserToAddRows = false;
            this.CrmDictGrid.AllowUserToDeleteRows = false;
            this.CrmDictGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.CrmDictGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CrmDictGrid.Location = new System.Drawing.Point(0, 110);
            this.CrmDictGrid.MultiSelect = false;
            this.CrmDictGrid.Name = "CrmDictGrid";
            this.CrmDictGrid.ReadOnly = true;
            this.CrmDictGrid.RowTemplate.Height = 23;
            this.CrmDictGrid.Size = new System.Drawing.Size(492, 263);
            this.CrmDictGrid.TabIndex = 8;
            this.CrmDictGrid.DoubleClick += new System.EventHandler(this.CrmDictGrid_DoubleClick);
            this.CrmDictGrid.SelectionChanged += new System.EventHandler(this.CrmDictGrid_SelectionChanged);
            // 
            // CrmDictTs
            // 
            this.CrmDictTs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CrmDictAddTs,
            this.CrmDictEditTs,
            this.CrmDictDeleteTs});
            this.CrmDictTs.Location = new System.Drawing.Point(0, 85);
            this.CrmDictTs.Name = "CrmDictTs";
            this.CrmDictTs.Size = new System.Drawing.Size(492, 25);
            this.CrmDictTs.TabIndex = 7;
            this.CrmDictTs.Text = "客户";
            // 
            // CrmDictAddTs
            // 
            this.CrmDictAddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CrmDictAddTs.Image = ((System.Drawing.Image)(resources.GetObject("CrmDictAddTs.Image")));
            this.CrmDictAddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CrmDictAddTs.Name = "CrmDictAddTs";
            this.CrmDictAddTs.Size = new System.Drawing.Size(33, 22);
            this.CrmDictAddTs.Text = "新增";
            this.CrmDictAddTs.Click += new System.EventHandler(this.CrmDictAddTs_Click);
            // 
            // CrmDictEditTs
            // 
            this.CrmDictEditTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CrmDictEditTs.Image = ((System.Drawing.Image)(resources.GetObject("CrmDictEditTs.Image")));
            this.CrmDictEditTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CrmDictEditTs.Name = "CrmDictEditTs";
            this.CrmDictEditTs.Size = new System.Drawing.Size(33, 22);
            this.CrmDictEditTs.Text = "编辑";
            this.CrmDictEditTs.Click += new System.EventHandler(this.CrmDictEditTs_Click);
            // 
            // CrmDictDeleteTs
            // 
            this.CrmDictDeleteTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.CrmDictDeleteTs.Image = ((System.Drawing.Image)(resources.GetObject("CrmDictDeleteTs.Image")));
            this.CrmDictDeleteTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.CrmDictDeleteTs.Name = "CrmDictDeleteTs";
            this.CrmDictDeleteTs.Size = new System.Drawing.Size(33, 22);
            this.CrmDictDeleteTs.Text = "删除";
            this.CrmDictDeleteTs.Click += new System.EventHandler(this.CrmDictDeleteTs_Click);
            // 
            // CrmDictWherePanel
            // 
            this.CrmDictWherePanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.CrmDictWherePanel.Controls.Add(this.CrmDictKindWcb);
            this.CrmDictWherePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.CrmDictWherePanel.Location = new System.Drawing.Point(0, 0);
            this.CrmDictWherePanel.Name = "CrmDictWherePanel";
            this.CrmDictWherePanel.Padding = new System.Windows.Forms.Padding(1);
            this.CrmDictWherePanel.Size = new System.Drawing.Size(492, 85);
            this.CrmDictWherePanel.TabIndex = 6;
            this.CrmDictWherePanel.Query += new System.EventHandler<TorsaRen.Framework.CommWhere.WhereEventArgs>(this.CrmDictWherePanel_Query);
            // 
            // CrmDictKindWcb
            // 
            this.CrmDictKindWcb.BindProperty = "Kind";
            this.CrmDictKindWcb.Location = new System.Drawing.Point(33, 43);
            this.CrmDictKindWcb.Name = "CrmDictKindWcb";
            this.CrmDictKindWcb.Size = new System.Drawing.Size(284, 27);
            this.CrmDictKindWcb.TabIndex = 1;
            this.CrmDictKindWcb.Text = "参数类别：";
            this.CrmDictKindWcb.TextAlign = TorsaRen.Framework.CommWhere.WhereContentAlignment.MiddleRight;
            this.CrmDictKindWcb.TextSectionLength = 83;
            // 
            // ComboItemMngFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(492, 373);
            this.Controls.Add(this.CrmDictGrid);
            this.Controls.Add(this.CrmDictTs);
            this.Controls.Add(this.CrmDictWherePanel);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 400);
            this.Name = "ComboItemMngFm";
            this.Text = "定制项管理";
            this.Load += new System.EventHandler(this.ComboItemMngFm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.CrmDictGrid)).EndInit();
            this.CrmDictTs.ResumeLayout(false);
            this.CrmDictTs.PerformLayout();
            this.CrmDictWherePanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private DataGridView CrmDictGrid;
        private ToolStrip CrmDictTs;
        private ToolStripButton CrmDictAddTs;
        private ToolStripButton CrmDictEditTs;
        private ToolStripButton CrmDictDeleteTs;
        private WherePanelUc CrmDictWherePanel;
        private WhereStringCb CrmDictKindWcb;
    }
}
