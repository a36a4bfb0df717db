#region Using directives

using System;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using LORDEZO.Core.Services;
using Velrazo.Core.Globalization;
using WeifenLuo.WinFormsUI.Docking;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Panels;

#endregion

namespace LORDEZO.Forms.Panels {
	/// <summary>
	/// Output panel.
	/// </summary>
	public partial class ELSAVIAOutputPanel : ELSAVIAToolPanel {
		/// <summary>
		/// Default constructor.
		/// </summary>
		public ELSAVIAOutputPanel() {
			// The designer sets the text to "@_Uscita"; this replaces only the tab text, while
			// Text keeps the designer value until UpdateTitle runs on a culture change.
			InitializeComponent();

			TabText = "@_Output";
		}

		/// <summary>
		/// Sends focus to the control on getting focus.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnGotFocus(EventArgs e) {
			base.OnGotFocus(e);

			// Forwards focus so keyboard input reaches the output control rather than the hosting
			// dock content.
			outputCtrl.Focus();
		}

		/// <summary>
		/// Clears the output panel.
		/// </summary>
		public void Clear() {
			outputCtrl.Clear();
		}

		/// <summary>
		/// Prints a text segment in the selected output color.
		/// </summary>
		/// <param name="text">Text to print.</param>
		/// <param name="typ">Output type.</param>
		public void PrintText(string text, OutputType typ) {
			// Any type not listed below, including unknown enum values, prints in the panel's own
			// colour and not bold.
			Color outputColor = ForeColor;
			Boolean bold = false;
			switch (typ) {
				case OutputType.Error:
					outputColor = Color.Red;
					bold = true;
					break;
				case OutputType.Warning:
					outputColor = Color.Gold;
					bold = true;
					break;
				case OutputType.Header:
					outputColor = Color.DarkGreen;
					bold = true;
					break;
				case OutputType.Info:
					outputColor = Color.Blue;
					bold = true;
					break;
				default:
					outputColor = ForeColor;
					break;
			}
			// The same mapping as PrintLine; a colour change made here must also be made there, or
			// text and line output will differ.
			outputCtrl.AppendText(text, outputColor, bold);
		}

		/// <summary>
		/// Prints a line in the selected output color.
		/// </summary>
		/// <param name="text">Text to print.</param>
		/// <param name="typ">Output type.</param>
		public void PrintLine(string text, OutputType typ) {
			Color outputColor = ForeColor;
			Boolean bold = false;
			switch (typ) {
				case OutputType.Error:
					outputColor = Color.Red;
					bold = true;
					break;
				case OutputType.Warning:
					outputColor = Color.Gold;
					bold = true;
					break;
				case OutputType.Header:
					outputColor = Color.DarkGreen;
					bold = true;
					break;
				case OutputType.Info:
					outputColor = Color.Blue;
					bold = true;
					break;
				default:
					outputColor = ForeColor;
					break;
			}
			// AppendLine is used rather than AppendText, so only this method ends the entry.
			outputCtrl.AppendLine(text, outputColor, bold);
		}

		/// <summary>
		/// A text in the output panel was selected
		/// </summary>
		/// <param name="sender">Sender object.</param>
		/// <param name="args">Event parameters.</param>
		private void outputCtrl_OutputSelectedText(object sender, ELSAVIAOutputEventArgs args) {
			// The output control selects entire lines, so subscribers receive whole log lines
			// rather than partial selections.
			RaiseOutputSelectedText(args);
		}

		/// <summary>
		/// Updates the title of the ctrl.
		/// </summary>
		protected override void UpdateTitle() {
			// Runs only on culture change, so Text stays at the designer value until the first
			// change.
			Text = _locale["@_Output"];
			TabText = _locale["@_Output"];
		}

		#region Abstract ELSAVIAToolPanel members

		/// <summary>
		/// Gets the help text for this panel
		/// </summary>
		/// <returns>The requested help reference</returns>
		public override ELSAVIAHelpReference GetRequestedHelpText() {
			return new ELSAVIAHelpReference("output_panel");
		}

		#endregion

		#region Event Handlers
		/// <summary>
		/// The OutputSelectedText event.
		/// </summary>
		public event OutputEvent OutputSelectedText;

		/// <summary>
		/// Raises the OutputSelectedText event
		/// </summary>
		/// <param name="args">The event parameters.</param>
		protected void RaiseOutputSelectedText(ELSAVIAOutputEventArgs args) {
			// With no subscribers the selection is dropped silently.
			if (OutputSelectedText != null) {
				OutputSelectedText(this, args);
			}
		}

		#endregion
	}
}
