/*
 * Shows the plugins of a PluginsManager in an owner-drawn list box beside a read-only rich text
 * box. Assigning the PluginsManager property fills the list through UpdateList with one PluginItem
 * per plugin. DrawItem and MeasureItem paint each entry as a 50-pixel block, with the name on top
 * and the short description near the bottom. Selecting an entry replaces the text box contents
 * with that plugin's full description, and clicking a link in it starts the link text through
 * Process.Start.
 */
using System;
using System.Windows.Forms;
using Velrazo.Core.Globalization;

namespace LORDEZO.Core.Plugins {
	//********************************************************************
	//* PluginsManagerForm : form per la gestione dei plugins
	//********************************************************************
	public class PluginsManagerForm : Form {
		
		//********************************************************************
		//* PluginsManagerForm : COSTRUTTORE
		//* 
		//* PARAMETRI
		//* nessuno
		//********************************************************************
		public PluginsManagerForm() {
			
			// Builds lbPlugins and tbDescriptions and hooks their handlers; this must happen
			// before PluginsManager is assigned, because UpdateList adds to lbPlugins.
			this.InitializeComponent();
			
		}
		
		//********************************************************************
		//* PluginsManager
		//********************************************************************
		public PluginsManager PluginsManager {
			
			// The backing field is public, and assigning it directly skips the list refresh that
			// this property's setter performs.
			get { 
				
				return this._pluginsManager;
				
			}
			
			set { 
				
				// The field is stored before UpdateList runs, since UpdateList reads it; a null
				// value leaves the list as it is. UpdateList does not clear lbPlugins, so each
				// assignment adds its items after any already present.
				this._pluginsManager = value;
				
				//Aggiorna la lista
				this.UpdateList();
				
			}
			
		}
		
		//********************************************************************
		//* UpdateList : aggiorna la lista
		//********************************************************************
		protected void UpdateList() {
			
			//Non fare nulla se non ci sono plugins
			if (this._pluginsManager == null)
				return;
			
			//Scorri tutti i plugins
			foreach (PluginData pd in this._pluginsManager.Plugins)
				this.lbPlugins.Items.Add(new PluginItem(pd));
			
		}
		
		//********************************************************************
		//* lbPlugins_DrawItem
		//********************************************************************
		private void lbPlugins_DrawItem(object sender, DrawItemEventArgs e) {
			
			//Esci se non c'è un elemento da disegnare
			if (e.Index < 0)
				return;
			
			//Restituisce l'oggetto
			PluginItem pi = this.lbPlugins.Items[e.Index] as PluginItem;
			
			//Disegna lo sfondo
			e.DrawBackground();
			
			//Disegna il riquadro attorno
			e.DrawFocusRectangle();
			
			//Disegna il nome sulla prima riga
			e.Graphics.DrawString(pi.Data.Name, 
								  new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12, System.Drawing.FontStyle.Bold),
								  System.Drawing.SystemBrushes.WindowText,
								  e.Bounds);
			
			//Disegna la descrizione sull'ultima riga
			e.Graphics.DrawString(pi.Data.Description,
			                      new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 8),
			                      System.Drawing.SystemBrushes.WindowText,
			                      e.Bounds.Left,
			                      e.Bounds.Bottom - 20);
			
		}
		
		//********************************************************************
		//* lbPlugins_MeasureItem
		//********************************************************************
		private void lbPlugins_MeasureItem(object sender, MeasureItemEventArgs e) {
			
			//Imposta l'altezza
			e.ItemHeight = 50;
			
		}
		
		//********************************************************************
		//* lbPlugins_SelectedIndexChanged
		//********************************************************************
		private void lbPlugins_SelectedIndexChanged(object sender, EventArgs e) {
			
			//Svuota il textbox
			this.tbDescriptions.Text = string.Empty;
			
			//Restituisce l'elemento selezionato
			object ob = this.lbPlugins.SelectedItem;
			// Nothing is selected, so the text box stays empty after the clear above.
			if (ob == null)
				return;
			
			//Restituisce l'oggetto
			PluginItem pi = ob as PluginItem;
			// Only PluginItem entries carry plugin data; any other object leaves the text box
			// empty.
			if (pi == null)
				return;
			
			//Non fare nulla se i dati non esistono
			if (pi.Data == null)
				return;
			
			//Aggiorna la descrizione
			this.tbDescriptions.Text = pi.Data.GetDescription();
			
		}
		
		//********************************************************************
		//* tbDescriptions_LinkClicked
		//********************************************************************
		private void tbDescriptions_LinkClicked(object sender, LinkClickedEventArgs e) {
			
			//Apre il link
			System.Diagnostics.Process.Start(e.LinkText);
			
		}

		//*****************************************************************
		//* Clean up any resources being used.
		//*****************************************************************
		protected override void Dispose(bool disposing) {
			
			// InitializeComponent never assigns components, so the null check is what keeps this
			// from dereferencing null.
			if (disposing && components != null) {
				components.Dispose();
			}
			
			// Always reached, so the base form releases its own resources whether or not disposing
			// is true.
			base.Dispose(disposing);
			
		}
		
		#region Windows Form Designer generated code
		
		//*****************************************************************
		//* Required method for Designer support - do not modify
		//* the contents of this method with the code editor.
		//*****************************************************************
		private void InitializeComponent() {
			this.lbPlugins = new System.Windows.Forms.ListBox();
			this.tbDescriptions = new System.Windows.Forms.RichTextBox();
			this.SuspendLayout();
			// 
			// lbPlugins
			// 
			this.lbPlugins.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left)));
			this.lbPlugins.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
			this.lbPlugins.FormattingEnabled = true;
			this.lbPlugins.IntegralHeight = false;
			this.lbPlugins.Location = new System.Drawing.Point(12, 12);
			this.lbPlugins.Name = "lbPlugins";
			this.lbPlugins.Size = new System.Drawing.Size(306, 317);
			this.lbPlugins.TabIndex = 0;
			this.lbPlugins.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.lbPlugins_DrawItem);
			this.lbPlugins.MeasureItem += new System.Windows.Forms.MeasureItemEventHandler(this.lbPlugins_MeasureItem);
			this.lbPlugins.SelectedIndexChanged += new System.EventHandler(this.lbPlugins_SelectedIndexChanged);
			// 
			// tbDescriptions
			// 
			this.tbDescriptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
			            | System.Windows.Forms.AnchorStyles.Left) 
			            | System.Windows.Forms.AnchorStyles.Right)));
			this.tbDescriptions.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.tbDescriptions.Location = new System.Drawing.Point(324, 12);
			this.tbDescriptions.Name = "tbDescriptions";
			this.tbDescriptions.ReadOnly = true;
			this.tbDescriptions.Size = new System.Drawing.Size(461, 317);
			this.tbDescriptions.TabIndex = 1;
			this.tbDescriptions.Text = "";
			this.tbDescriptions.WordWrap = false;
			this.tbDescriptions.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.tbDescriptions_LinkClicked);
			// 
			// PluginsManagerForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(797, 341);
			this.Controls.Add(this.tbDescriptions);
			this.Controls.Add(this.lbPlugins);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "PluginsManagerForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "PluginsManagerForm";
			this.ResumeLayout(false);
		}
		#endregion

		//*****************************************************************
		//* PROPRIETA' PRIVATE
		//*****************************************************************
		public PluginsManager _pluginsManager;
		
		//Componenti
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Uses OwnerDrawVariable, so MeasureItem fixes each row at 50 pixels. DrawItem writes the
		/// description 20 pixels above the row's bottom; for a row with Bounds.Top 100, Bottom is
		/// 150 and the description starts at y 130.
		/// </summary>
		private System.Windows.Forms.ListBox lbPlugins;
		/// <summary>
		/// Read-only; filled by the selection handler, and its LinkClicked handler opens the
		/// clicked link text.
		/// </summary>
		private System.Windows.Forms.RichTextBox tbDescriptions;
		 
	}
	
	
}
