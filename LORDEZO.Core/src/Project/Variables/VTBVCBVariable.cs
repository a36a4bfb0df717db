namespace LORDEZO.Core.Project.Variables
{
	/// <summary>Definizione delle variabili al CB</summary>
	public class VTBVCBVariable : ELSAVIAVariable
	{
		#region Interface

		#endregion
	}
}
