namespace LORDEZO.Core.Forms
{
    partial class ELSAVIAHtmlForm
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.WebBrowser wbPage;

        private void InitializeComponent()
        {
            this.wbPage = new System.Windows.Forms.WebBrowser();
            this.SuspendLayout();
            // 
            // wbPage
            // 
            this.wbPage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.wbPage.Location = new System.Drawing.Point(0, 0);
            this.wbPage.MinimumSize = new System.Drawing.Size(20, 20);
            this.wbPage.Name = "wbPage";
            this.wbPage.ScriptErrorsSuppressed = true;
            this.wbPage.Size = new System.Drawing.Size(434, 264);
            this.wbPage.TabIndex = 0;
            // 
            // ELSAVIAHtmlForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(434, 264);
            this.Controls.Add(this.wbPage);
            this.Name = "ELSAVIAHtmlForm";
            this.TabText = "ELSAVIAHtmlForm";
            this.Text = "ELSAVIAHtmlForm";
            this.ResumeLayout(false);
        }
    }
}
