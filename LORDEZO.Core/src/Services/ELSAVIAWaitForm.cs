/*
 * A fixed-size dialog without a control box that shows a message label above a progress bar. Its
 * properties pass straight through to the label and the bar. Show and Hide only switch Visible,
 * and Hide also sets the flag that ends the polling loop in UpdateBar.
 */
namespace LORDEZO.Core.Services {
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Threading;

	/// <summary>
	/// ELSAVIAWaitForm 的摘要说明。
	/// </summary>
	public class ELSAVIAWaitForm : System.Windows.Forms.Form {
		private System.ComponentModel.IContainer components;
		private Label lbText;
		private ProgressBar pbWaitTime;
		/// <summary>
		/// Starts true, so no polling loop runs until StartUpdateThread clears it.
		/// </summary>
		bool _stopUpd = true;

		public ELSAVIAWaitForm() {
			InitializeComponent();
		}

		/// <summary>
		/// Until InitializeComponent creates the label, Text falls back to the form caption; after
		/// that it reads and writes the label.
		/// </summary>
		public override string Text {
			get {
				if (lbText != null) {
					return lbText.Text;
				}

				return base.Text;
			}
			set {
				if (lbText != null) {
					lbText.Text = value;
				} else {
					base.Text = value;
				}
			}
		}

		public ProgressBarStyle BarStyle {
			get {
				return pbWaitTime.Style;
			}
			set {
				pbWaitTime.Style = value;
			}
		}

		public int Minimum {
			get {
				return pbWaitTime.Minimum;
			}
			set {
				pbWaitTime.Minimum = value;
			}
		}

		public int Maximum {
			get {
				return pbWaitTime.Maximum;
			}
			set {
				pbWaitTime.Maximum = value;
			}
		}

		public int Step {
			get {
				return pbWaitTime.Step;
			}
			set {
				pbWaitTime.Step = value;
			}
		}

		public int Value {
			get {
				return pbWaitTime.Value;
			}
			set {
				// Calls from threads other than the form's are dropped silently. On the form's
				// thread the bar is set, and DoEvents lets it repaint while that thread is busy. A
				// value outside Minimum to Maximum makes the ProgressBar throw.
				if (!this.InvokeRequired) {
					pbWaitTime.Value = value;
					Application.DoEvents();
				}
			}
		}

		public new void Show() {
			this.Visible = true;
		}

		public new void Hide() {
			StopUpdateThread();
			this.Visible = false;
		}

		private void StartUpdateThread() {
			_stopUpd = false;
			ThreadPool.QueueUserWorkItem(
				o => UpdateBar(null)
			);
		}

		private void StopUpdateThread() {
			_stopUpd = true;
		}

		/// <summary>
		/// Checks the flag every 100 ms and pumps messages each time, until StopUpdateThread or
		/// Hide sets it.
		/// </summary>
		private void UpdateBar(object state) {
			while (_stopUpd != true) {
				Application.DoEvents();

				System.Threading.Thread.Sleep(100);
			}
		}
		#region 组件设计器生成的代码
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.lbText = new System.Windows.Forms.Label();
			this.pbWaitTime = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// lbText
			// 
			this.lbText.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left)
						| AnchorStyles.Right)));
			this.lbText.Location = new System.Drawing.Point(12, 18);
			this.lbText.Name = "lbText";
			this.lbText.Size = new System.Drawing.Size(358, 23);
			this.lbText.TabIndex = 0;
			this.lbText.Text = "label1";
			this.lbText.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// pbWaitTime
			// 
			this.pbWaitTime.Location = new System.Drawing.Point(15, 55);
			this.pbWaitTime.Name = "pbWaitTime";
			this.pbWaitTime.Size = new System.Drawing.Size(355, 23);
			this.pbWaitTime.Style = ProgressBarStyle.Continuous;
			this.pbWaitTime.TabIndex = 1;
			// 
			// ELSAVIAWaitForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(382, 94);
			this.ControlBox = false;
			this.Controls.Add(this.pbWaitTime);
			this.Controls.Add(this.lbText);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ELSAVIAWaitForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
