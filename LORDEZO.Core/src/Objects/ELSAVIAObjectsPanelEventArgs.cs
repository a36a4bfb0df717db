/*
 * Carries the object, and whether a change to it is asked for, from the objects panel to its
 * request event handlers.
 */
using System;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Forms.Panels {
	public class ELSAVIAObjectsPanelEventArgs : EventArgs {
		public ELSAVIAObjectsPanelEventArgs():base() {
		}
		public LORDEZO.Core.Services.Objects.ELSAVIAObject Object {
			get;
			set;
		}
		public bool ModifyRequest {
			get;
			set;
		}
	}
}
