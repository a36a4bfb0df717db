/*
 * Hosts a text editor area that shows one file and maps numeric command codes to editor actions.
 * LoadFile sets the file name, reads the text and only then subscribes to text changes. Because of
 * that order, the initial load does not mark the project modified, but any later edit sets its
 * Modified flag. Command 10 writes the text back to the stored file name.
 */
using FastColoredTextBoxNS;
using System;
using System.Text;
using System.Windows.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Forms.Controls;
using LORDEZO.Core.Controls;
using LORDEZO.Core.Services;
using System.ComponentModel;
using System.Drawing;
using LORDEZO.DocumentViews.Commons;

namespace LORDEZO.DocumentViews.Defualt
{
	public class ELSAVIADefaultDocViewControl : UserControl
	{
		protected ELSAVIAProjectManager _project;
		public ELSAVIADefaultDocViewControl() : base()
		{
			InitializeComponent();
		}

		public ELSAVIADefaultDocViewControl(ELSAVIAProjectManager project) : this()
		{
			this._project = project;


		}

		public void MenageCommand(int cmd, object[] par)
		{
			// Codes are 1 undo, 2 redo, 3 cut, 4 copy, 5 paste, 7 select all and 10 save; any
			// other code, such as 6, is ignored.
			switch (cmd)
			{
				case 10:
					// Saved as UTF-8, matching how UpdateFile reads the file.
					this.teData.SaveToFile(this.teData.FileName, new UTF8Encoding(false));
					break;
				case 2:
					this.teData.Redo();
					break;
				case 1:
					this.teData.Undo();
					break;
				case 3:
					this.teData.Cut();
					break;
				case 4:
					this.teData.Copy();
					break;
				case 5:
					this.teData.Paste();
					break;
				case 7:
					this.teData.SelectAll();
					break;
				default:
					break;
			}
		}




		public void LoadFile(string path)
		{
			this.teData.FileName = path;
			UpdateFile(path);
			// Subscribed after the text is set, so filling the editor does not count as an edit.
			this.teData.TextChanged += new EventHandler<TextChangedEventArgs>(TeData_TextChanged);
		}

		private void TeData_TextChanged(object sender, TextChangedEventArgs e)
		{
			// The parameterless constructor leaves _project null, and edits are then not tracked.
			if (this._project == null)
			{
				return;
			}
			this._project.Modified = true;

		}


		public void UpdateFile(string path)
		{
			try
			{
				// StreamReader without an encoding argument defaults to UTF-8 and honours a
				// byte-order mark.
				var stream = new System.IO.StreamReader(path);
				var content = stream.ReadToEnd();
				this.teData.Text = content;
				stream.Close();
			}
			catch
			{
				// On a read failure the editor shows a localized message instead of file content,
				// and the same message is logged.
				this.teData.FileName = path;
				string s = string.Format(ELSAVIAServiceManager.LocaleService["@_Impossibile aprire il file :{0}"], path);
				this.teData.Text = s;
				ELSAVIAServiceManager.LoggingService.ErrorFormatted(s);
			}
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.teData = new ELSAVIATextArea();
			((System.ComponentModel.ISupportInitialize)(this.teData)).BeginInit();
			this.SuspendLayout();
			// 
			// teData
			// 
			this.teData.AutocompleteProvider = null;
			this.teData.AutoScrollMinSize = new System.Drawing.Size(27, 14);
			this.teData.BackBrush = null;
			this.teData.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.teData.CharHeight = 14;
			this.teData.CharWidth = 8;
			this.teData.CommentPrefix = "\'";
			this.teData.Cursor = System.Windows.Forms.Cursors.IBeam;
			this.teData.DescriptionName = "";
			this.teData.DisabledColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))), ((int)(((byte)(180)))));
			this.teData.Dock = System.Windows.Forms.DockStyle.Fill;
			this.teData.FileName = "";
			this.teData.Font = new System.Drawing.Font("Courier New", 9.75F);
			this.teData.HelpToolTiProvider = null;
			this.teData.IsReplaceMode = false;
			this.teData.LeftBracket = '(';
			this.teData.Location = new System.Drawing.Point(0, 0);
			this.teData.Name = "teData";
			this.teData.Paddings = new System.Windows.Forms.Padding(0);
			this.teData.RightBracket = ')';
			this.teData.SelectionColor = System.Drawing.Color.FromArgb(((int)(((byte)(60)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(255)))));
			this.teData.Size = new System.Drawing.Size(485, 365);
			this.teData.TabIndex = 0;
			this.teData.Zoom = 100;
			// 
			// ELSAVIADefaultDocViewControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.teData);
			this.Name = "ELSAVIADefaultDocViewControl";
			this.Size = new System.Drawing.Size(485, 365);
			((System.ComponentModel.ISupportInitialize)(this.teData)).EndInit();
			this.ResumeLayout(false);

		}

		private IContainer components;
        private ELSAVIATextArea teData;
    }
}
