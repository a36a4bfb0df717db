namespace LORDEZO.Forms.Panels {
	partial class ELSAVIAOutputPanel {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Output control.
		/// </summary>
		private LORDEZO.Core.Controls.ELSAVIAOutputBase outputCtrl;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">True if managed resources should be disposed.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ELSAVIAOutputPanel));
			this.outputCtrl = new LORDEZO.Core.Controls.ELSAVIAOutputBase();
			this.SuspendLayout();
			// 
			// outputCtrl
			// 
			this.outputCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.outputCtrl.Location = new System.Drawing.Point(0, 0);
			this.outputCtrl.Name = "outputCtrl";
			this.outputCtrl.SelectEntireLine = true;
			this.outputCtrl.Size = new System.Drawing.Size(503, 264);
			this.outputCtrl.TabIndex = 0;
			this.outputCtrl.OutputSelectedText += new LORDEZO.Core.Controls.OutputEvent(this.outputCtrl_OutputSelectedText);
			// 
			// ELSAVIAOutputPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(503, 264);
			this.Controls.Add(this.outputCtrl);
			this.HideOnClose = true;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ELSAVIAOutputPanel";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockBottomAutoHide;
			this.TabText = "@_Uscita";
			this.Text = "@_Uscita";
			this.ResumeLayout(false);
		}

		#endregion
	}
}
