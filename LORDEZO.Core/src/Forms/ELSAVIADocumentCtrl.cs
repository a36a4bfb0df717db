#region Using directives

using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using WeifenLuo.WinFormsUI.Docking;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Settings;

#endregion

namespace LORDEZO.Core.Forms {
	/// <summary>
	/// Base class for editor objects.
	/// </summary>
	public class ELSAVIADocumentCtrl : DockContent {
		/// <summary>
		/// Document element.
		/// </summary>
		protected ELSAVIADocument _document;
		/// <summary>
		/// Project element.
		/// </summary>
		protected ELSAVIAProjectManager _project;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Locale manager of the form.
		/// </summary>
		private Velrazo.Globalization.LocaleMng localeMng;

		/// <summary>
		/// Default constructor
		/// </summary>
		public ELSAVIADocumentCtrl() {
			InitializeComponent();
			// The designer sets HideOnClose to true; this sets it back to false so that closing
			// ends the editor instead of hiding it, which lets Disposed run.
			this.HideOnClose = false;
			this.Disposed += new EventHandler(This_Disposed);
			this.HelpRequested += new HelpEventHandler(This_HelpRequested);
			// A failed save cancels the close, so content is never lost by closing the tab.
			this.FormClosing += new FormClosingEventHandler(This_FormClosing);
		}

		/// <summary>
		/// Handler of the Disposed event
		/// </summary>
		private void This_Disposed(object sender, EventArgs e) {
			// Setting Document to null runs Initialize once more, so subclasses must handle a null
			// document there.
			if (this.Document != null)
				this.Document = null;
		}

		/// <summary>
		/// Gets or sets the document to edit and initializes the view.
		/// </summary>
		public virtual ELSAVIADocument Document {
			get { return _document; }
			set {
				_document = value;
				// Initialize runs on every assignment, including the same document or null, and
				// its result is ignored.
				Initialize();
			}
		}

		/// <summary>
		/// Gets or sets the project associated with this editor.
		/// </summary>
		public virtual ELSAVIAProjectManager Project {
			get { return _project; }
			set {
				// Old project handlers are removed before the field changes, so they are unhooked
				// from the previous project and not from the new one.
				ResetProjectDelegates();
				_project = value;
				SetProjectDelegates();
			}
		}

		#region Virtual methods

		/// <summary>
		/// Initializes the object managed by this editor.
		/// </summary>
		/// <returns>True if the object has been correctly initialized.</returns>
		public virtual bool Initialize() {
			// The base class has nothing to initialize and reports false.
			return false;
		}

		/// <summary>
		/// Initializes the read-only code blocks of the object.
		/// </summary>
		public virtual void InitializeReadOnlyBlocks() {
		}

		/// <summary>
		/// Updates the object managed by the editor.
		/// </summary>
		public virtual void UpdateDocument() {
		}

		/// <summary>
		/// Resets the project's delegates.
		/// </summary>
		public virtual void ResetProjectDelegates() {
		}

		/// <summary>
		/// Sets the project's delegates.
		/// </summary>
		public virtual void SetProjectDelegates() {
		}
		#endregion

		/// <summary>
		/// Saves the content being edited.
		/// </summary>
		/// <returns>True if the content has been correctly saved.</returns>
		public virtual bool SaveContent() {
			// The base always permits closing; overrides that return false keep the editor open.
			return true;
		}

		/// <summary>
		/// Updates the text of the tab.
		/// </summary>
		public virtual void UpdateText(string text) {
			this.TabText = text;
			this.Text = text;
		}

		/// <summary>
		/// Gets the help text for this panel
		/// </summary>
		/// <returns>The requested help reference</returns>
		public virtual ELSAVIAHelpReference GetRequestedHelpText() {
			return new ELSAVIAHelpReference("doc_form");
		}

		/// <summary>
		/// Handles the forms closing event
		/// </summary>
		private void This_FormClosing(object sender, FormClosingEventArgs e) {
			// Runs for every close reason, including application shutdown, so a failing save also
			// blocks exit.
			e.Cancel = !SaveContent();
		}

		/// <summary>
		/// Handles the help event
		/// </summary>
		private void This_HelpRequested(object sender, HelpEventArgs hlpevent) {
			ELSAVIASettings settings = ELSAVIAServiceManager.SettingsService;
			if (settings.HelpManager != null) {
				settings.HelpManager.ShowApplicationHelp(GetRequestedHelpText());
			}
		}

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
			// ELSAVIADocumentCtrl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 264);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.HideOnClose = true;
			this.Name = "ELSAVIADocumentForm";
			this.TabText = "ELSAVIADocumentForm";
			this.Text = "ELSAVIADocumentForm";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
