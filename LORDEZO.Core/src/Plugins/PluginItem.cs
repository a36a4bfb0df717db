/*
 * Wraps one PluginData so a list control can hold it and show its name as the item text; ToString
 * returns an empty string when no data was given, so a null PluginData shows as a blank entry
 * instead of throwing.
 */
using System.Windows.Forms;

namespace LORDEZO.Core.Plugins {
	//********************************************************************
	//* PluginItem : elemento della lista plugins
	//********************************************************************
	public class PluginItem {
		
		//********************************************************************
		//* PluginItem : COSTRUTTORE
		//* 
		//* PARAMETRI
		//* pd : dati
		//********************************************************************
		public PluginItem(PluginData pd) {
			
			// Stored as given, null included; nothing here checks or copies it.
			this._pd = pd;
			
		}
		
		//********************************************************************
		//* Data
		//********************************************************************
		public PluginData Data {
			
			get { 
				
				return this._pd;
				
			}
			
		}
		
		//********************************************************************
		//* ToString : mostra il nome
		//********************************************************************
		public override string ToString() {
			
			// This guard is what lets an item built from null still be listed.
			if (this._pd == null)
				return string.Empty;
			
			return this._pd.Name;
			
		}
		
		//********************************************************************
		//* PROPRIETA' PRIVATE
		//********************************************************************
		private PluginData _pd;
	}
	
}
