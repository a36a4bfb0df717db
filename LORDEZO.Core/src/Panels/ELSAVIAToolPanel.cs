#region Using directives

using System.Collections.Generic;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using Velrazo.Core.Globalization;
using WeifenLuo.WinFormsUI.Docking;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;

#endregion

namespace LORDEZO.Core.Panels {
	/// <summary>
	/// Implements general tasks for a tool panel
	/// </summary>
	public class ELSAVIAToolPanel : DockContent {
		#region Protected attributes.
		/// <summary>
		/// ELSAVIA 2.0 locale handler
		/// </summary>
		protected Locale _locale;
		#endregion

		#region Private attributes.
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Locale manager of the form.
		/// </summary>
		private Velrazo.Globalization.LocaleMng localeMng;
		#endregion

		#region Constructors

		/// <summary>
		/// Default constructor
		/// </summary>
		public ELSAVIAToolPanel() {
			InitializeComponent();
			// Help goes through the settings service rather than the Windows default help.
			HelpRequested += new HelpEventHandler(This_HelpRequested);
			_locale = Locale.Instance;
			// Locale is a singleton; this subscription keeps the panel referenced by the locale,
			// and it is never removed in the shown code.
			_locale.CultureChanged += new CultureChanged(Locale_CultureChanged);
		}

		#endregion

		#region Events
		/// <summary>
		/// Handles the help event
		/// </summary>
		private void This_HelpRequested(object sender, HelpEventArgs hlpevent) {
			ELSAVIASettings settings = ELSAVIAServiceManager.SettingsService;
			// With no help manager configured, the request is ignored.
			if (settings.HelpManager != null) {
				settings.HelpManager.ShowApplicationHelp(GetRequestedHelpText());
			}
		}
		/// <summary>
		/// Handles the change of a culture
		/// </summary>
		/// <param name="sender">The object sender</param>
		/// <param name="e">The culture event parameters</param>
		private void Locale_CultureChanged(object sender, LocaleEventArgs e) {
			// Subclasses must override UpdateTitle for titles to follow the language; the base
			// version does nothing.
			UpdateTitle();
		}
		#endregion

		#region Public methods
		/// <summary>
		/// Virtual method used to execute a command
		/// </summary>
		/// <param name="cmd">Number of the operation</param>
		/// <param name="pars">List of the input parameters</param>
		/// <returns>True if the command has been executed, false otherwise</returns>
		public virtual bool ExecCommand(int cmd, object[] pars) {
			// Returning false means the command was not handled; subclasses return true only for
			// commands they execute.
			return false;
		}
		#endregion

		#region Protected and internal methods
		/// <summary>
		/// Updates the Title with the current locale setting.
		/// </summary>
		protected virtual void UpdateTitle() {
		}
		#endregion

		#region Abstract members
		/// <summary>
		/// Gets the help text for this panel
		/// </summary>
		/// <returns>The requested help reference</returns>
		public virtual ELSAVIAHelpReference GetRequestedHelpText() {
			// Subclasses override this to open their own help topic instead of the generic one.
			return new ELSAVIAHelpReference("doc_panel");
		}
		#endregion

		#region Windows Form Designer generated code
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

		/// <summary>
		/// Required method for Designer support.
		/// </summary>
		private void InitializeComponent() {
			this.localeMng = new Velrazo.Globalization.LocaleMng();
			this.SuspendLayout();
			// 
			// localeMng
			// 
			this.localeMng.Form = this;
			// 
			// ELSAVIAToolPanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 367);
			this.HideOnClose = true;
			this.Name = "ELSAVIAToolPanel";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockLeft;
			this.TabText = "ELSAVIAToolPanel";
			this.Text = "ELSAVIAToolPanel";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
