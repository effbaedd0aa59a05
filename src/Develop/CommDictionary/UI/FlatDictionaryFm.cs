/*
 * Shows the nodes from NodeMng in a read-only grid, sorted by Order, and lets the user add, edit,
 * delete, move up or down, and deactivate or activate the selected node. Each action first goes
 * through NodeMng, then puts the node NodeMng returns into the grid binding Bind.
 * SetControlEnabled re-evaluates the buttons after load, after each selection change, after a move
 * and after an activation change. NodeMng must be set before the form loads, because Load calls
 * NodeMng.GetCollect() and every action uses it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorsaRen.Framework.GridBind;
using TorsaRen.Framework.Config;
using TorsaRen.CtlExtend;

namespace TorsaRen.Develop.CommDictionary.UI
{
    /// <summary>
    /// 扁平字典的维护窗口 本来包含上级财务事项 但是由于现在根据功能需要的消去 也就成了简单的树形字典的维护窗口
    /// </summary>
    public class FlatDictionaryFm : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.DataGridView grid;

        private ToolStripButton AddTs;
        private ToolStripButton DeleteTs;
        private ToolStripButton EditTs;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton UpTs;
        private ToolStripButton DownTs;
        private ToolStripSeparator toolStripSeparator2;
        /// <summary>
        /// toolStripButton1 is the "停用" button and toolStripButton2 the "启用" button; both go
        /// through SetActive.
        /// </summary>
        private ToolStripButton toolStripButton1;
        private ToolStripButton toolStripButton2;

        /// <summary>
        /// 设置或获取 便于修改的节点管理内容
        /// </summary>
        public IDictionaryNodeMng NodeMng { get; set; }

        /// <summary>
        /// 配置选项
        /// </summary>
        public TorsaRen.Framework.Config.IConfig Config { get; set; }

        /// <summary>
        /// 界面元素与树结构的链接
        /// </summary>
        protected IGridViewBind<DictionaryNode> Bind;


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Builds the toolbar in this order: add, edit, up, down, deactivate, activate, delete.
        /// Below it sits a read-only grid, and its SelectionChanged event drives the button states.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FlatDictionaryFm));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.AddTs = new System.Windows.Forms.ToolStripButton();
            this.EditTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.UpTs = new System.Windows.Forms.ToolStripButton();
            this.DownTs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.DeleteTs = new System.Windows.Forms.ToolStripButton();
            this.grid = new System.Windows.Forms.DataGridView();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.AddTs,
            this.EditTs,
            this.toolStripSeparator2,
            this.UpTs,
            this.DownTs,
            this.toolStripSeparator1,
            this.toolStripButton1,
            this.toolStripButton2,
            this.DeleteTs});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(710, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // AddTs
            // 
            this.AddTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.AddTs.Image = ((System.Drawing.Image)(resources.GetObject("AddTs.Image")));
            this.AddTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.AddTs.Name = "AddTs";
            this.AddTs.Size = new System.Drawing.Size(33, 22);
            this.AddTs.Text = "新增";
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
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // UpTs
            // 
            this.UpTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.UpTs.Image = ((System.Drawing.Image)(resources.GetObject("UpTs.Image")));
            this.UpTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.UpTs.Name = "UpTs";
            this.UpTs.Size = new System.Drawing.Size(33, 22);
            this.UpTs.Text = "上移";
            this.UpTs.Click += new System.EventHandler(this.UpTs_Click);
            // 
            // DownTs
            // 
            this.DownTs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.DownTs.Image = ((System.Drawing.Image)(resources.GetObject("DownTs.Image")));
            this.DownTs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.DownTs.Name = "DownTs";
            this.DownTs.Size = new System.Drawing.Size(33, 22);
            this.DownTs.Text = "下移";
            this.DownTs.Click += new System.EventHandler(this.DownTs_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton1.Image")));
            this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Size = new System.Drawing.Size(33, 22);
            this.toolStripButton1.Text = "停用";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // toolStripButton2
            // 
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripButton2.Image = ((System.Drawing.Image)(resources.GetObject("toolStripButton2.Image")));
            this.toolStripButton2.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripButton2.Name = "toolStripButton2";
            this.toolStripButton2.Size = new System.Drawing.Size(33, 22);
            this.toolStripButton2.Text = "启用";
            this.toolStripButton2.Click += new System.EventHandler(this.toolStripButton2_Click);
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
            // grid
            // 
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(0, 25);
            this.grid.Name = "grid";
            this.grid.ReadOnly = true;
            this.grid.RowTemplate.Height = 23;
            this.grid.Size = new System.Drawing.Size(710, 417);
            this.grid.TabIndex = 2;
            this.grid.SelectionChanged += new System.EventHandler(this.grid_SelectionChanged);
            // 
            // FlatDictionaryFm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(710, 442);
            this.Controls.Add(this.grid);
            this.Controls.Add(this.toolStrip1);
            this.Name = "FlatDictionaryFm";
            this.Text = "字典维护";
            this.Load += new System.EventHandler(this.FlatDictionaryFm_Load);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }


        public FlatDictionaryFm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Bind exists only from here on, so every handler that uses Bind depends on Load having
        /// run.
        /// </summary>
        private void FlatDictionaryFm_Load(object sender, EventArgs e)
        {
            // The FormRem instance is created only when a Config is supplied.
            if (Config != null)
                new FormRem(this, Config);

            Bind = new ExGridViewBind<DictionaryNode>(grid, Config, new ColumnPropertyMng<DictionaryNode>().GetColumnProperties());
            // Rows are bound in ascending Order, so neighbouring rows are neighbouring Orders;
            // MoveCurrent relies on that.
            Bind.Binding(NodeMng.GetCollect().OrderBy(node => node.Order).ToList());

            SetControlEnabled();
        }


        private void AddTs_Click(object sender, EventArgs e)
        {
            FlatDictionaryEditFm frm = new FlatDictionaryEditFm();
            frm.Config = Config;
            frm.NodeMng = NodeMng;
            // A cancelled dialog leaves both the store and the grid unchanged.
            if (frm.ShowDialog() != DialogResult.OK) return;
            // A new node's Order puts it after the others, whatever Orders Up and Down gave them.
            frm.Value.Order = Bind.DataSource.Select(node => node.Order + 1).DefaultIfEmpty(0).Max();
            // With Orders 0, 3 and 1 the new node gets max(1, 4, 2) = 4; an empty grid gives 0
            // through DefaultIfEmpty. The grid shows the node that NodeMng.Add returns, not
            // frm.Value.
            Bind.Add(NodeMng.Add(frm.Value));
        }

        private void EditTs_Click(object sender, EventArgs e)
        {
            FlatDictionaryEditFm frm = new FlatDictionaryEditFm();
            frm.Config = Config;
            frm.NodeMng = NodeMng;
            frm.Value = Bind.Current;
            if (frm.ShowDialog() != DialogResult.OK) return;
            // The current row is replaced with what NodeMng.Update returns, so the grid shows the
            // stored state.
            Bind.Current = NodeMng.Update(frm.Value);
        }

        private void DeleteTs_Click(object sender, EventArgs e)
        {
            // NodeMng.Delete reads Bind.Current, so it runs before Bind.Remove changes the grid.
            NodeMng.Delete(Bind.Current);
            Bind.Remove();
        }

        private void grid_SelectionChanged(object sender, EventArgs e)
        {
            SetControlEnabled();
        }


        /// <summary>
        /// Edit, delete, move and toggle all need exactly one selected row. Up is off at the top
        /// and Down at the end, which keeps MoveCurrent's neighbour index in range. With one row
        /// selected, exactly one of deactivate and activate is on, depending on IsActive.
        /// </summary>
        private void SetControlEnabled()
        {
            // SelectionChanged can fire before Load creates Bind; the null check, with &&
            // short-circuiting, keeps IsTop, IsEnd and Current from being read then.
            bool one = Bind != null && Bind.IsOnlyOneSelect;
            EditTs.Enabled = one;
            DeleteTs.Enabled = one;
            UpTs.Enabled = one && !Bind.IsTop;
            DownTs.Enabled = one && !Bind.IsEnd;
            toolStripButton1.Enabled = one && Bind.Current.IsActive;
            toolStripButton2.Enabled = one && !Bind.Current.IsActive;
        }


        private void UpTs_Click(object sender, EventArgs e)
        {
            MoveCurrent(-1);
        }

        private void DownTs_Click(object sender, EventArgs e)
        {
            MoveCurrent(1);
        }

        /// <summary>
        /// Swaps the current node's Order with its neighbour's and the two rows with each other;
        /// when both Orders are equal, the rows' positions become their Orders.
        /// </summary>
        private void MoveCurrent(int step)
        {
            int position = Bind.Position;
            // Clones are edited, so the bound rows change only through the values NodeMng.Update
            // returns.
            DictionaryNode node = Bind.Current.Clone();
            DictionaryNode other = Bind.DataSource[position + step].Clone();
            int order = node.Order;
            node.Order = other.Order;
            other.Order = order;
            // Moving down (step 1) from position 2 with Orders 5 and 9 swaps them to 9 and 5. If
            // both Orders were 0, the swap leaves them equal, so node gets 3 and other gets 2.
            if (node.Order == other.Order)
            {
                node.Order = position + step;
                other.Order = position;
            }
            // other takes node's old slot and node takes the neighbour's slot, so the two rows
            // trade places.
            Bind.DataSource[position] = NodeMng.Update(other);
            Bind.DataSource[position + step] = NodeMng.Update(node);
            Bind.Refresh();
            // The moved node stays selected, so repeated clicks keep moving the same row.
            Bind.Position = position + step;
            SetControlEnabled();
        }

        // 停用
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            SetActive(false);
        }

        // 启用
        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            SetActive(true);
        }

        /// <summary>
        /// After the update the buttons are re-evaluated, so the opposite toggle becomes the
        /// enabled one.
        /// </summary>
        private void SetActive(bool isActive)
        {
            DictionaryNode node = Bind.Current.Clone();
            node.IsActive = isActive;
            Bind.Current = NodeMng.Update(node);
            SetControlEnabled();
        }
        
    }
}
