namespace LORDEZO.Core.Project.Variables
{
	/// <summary>Definizione di una variabile codice</summary>
	public class ELSAVIACodeVariable
	{
		#region Interface
		/// <summary>Codice della variabile nella ELSAVIA</summary>
		public string Code
		{
			get;
			set;
		} 
		#endregion
		#region Constructors
		/// <summary>Default constructor</summary>
		public ELSAVIACodeVariable()
		{
		}
		/// <summary>Pulisce il codice della variabile</summary>
		public void Clear()
		{
			// Clear sets the code to an empty string, not to null.
			Code = string.Empty;
		}
		#endregion
	}
}
