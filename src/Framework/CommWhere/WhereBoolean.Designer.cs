namespace TorsaRen.Framework.CommWhere
{
    partial class WhereBoolean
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // cbCompare
            // 
            this.cbCompare.Location = new System.Drawing.Point(88, 2);
            this.cbCompare.Size = new System.Drawing.Size(80, 20);
            // 
            // WhereBoolean
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "WhereBoolean";
            this.Size = new System.Drawing.Size(175, 25);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
