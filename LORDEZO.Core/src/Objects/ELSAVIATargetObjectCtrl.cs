using System;
using System.Collections.Generic;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Core.Objects
{
	/// <summary>
	/// ELSAVIATargetObjectCtrl class.
	/// </summary>
	public class ELSAVIATargetObjectCtrl
	{
		/// <summary>
		/// Related project object.
		/// </summary>
		protected ELSAVIAObject _object;
		/// <summary>
		/// Selection state.
		/// </summary>
		protected bool _selected;
		/// <summary>
		/// Gets o sets the related project object.
		/// </summary>
		public ELSAVIAObject Object
		{
			// Plain holder that pairs a project object with a selection flag; neither value is
			// checked.
			get { return _object; }
			set { _object = value; }
		}
		/// <summary>
		/// Gets wheter is selected or not.
		/// </summary>
		public bool Selected
		{
			get { return _selected; }
			set { _selected = value; }
		}
	}
	/// <summary>
	/// Lisa di <see cref="ELSAVIATargetObjectCtrl"/>.
	/// </summary>
	public class ELSAVIATargetObjectCtrlsCollection : List<ELSAVIATargetObjectCtrl>
	{
	}
}
