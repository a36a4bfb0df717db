namespace PxEtCatConfig
{
    partial class PxPage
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

        #region Codice generato da Progettazione componenti

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // PxPage
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "PxPage";
            this.Size = new System.Drawing.Size(451, 426);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
