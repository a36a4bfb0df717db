namespace LORDEZO.Core {
	using System.Drawing.Design;
	using LORDEZO.Core.Project;

	/// <summary>
	/// 委托 UITypeEditor 用于动作选择器 
	/// </summary>
	public class UIDelegateEditor : UITypeEditor {

		/// <summary>
		/// Adds nothing to UITypeEditor, so the base behaviour applies unchanged.
		/// </summary>
		public UIDelegateEditor()
			: base() {
		}
	}
}
