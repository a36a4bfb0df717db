using System.Collections.Generic;

namespace LORDEZO.Core.Project.Variables
{
	/// <summary>Definizione della collezione delle variabili definite nel vettore delle variabili al CB</summary>
	public class VTBVCBVariablesCollection : List<VTBVCBVariable>
	{
		#region Helpers
		/// <summary>Ricerca nella collezione una variabile al CB a partire dal suo nome</summary>
		public VTBVCBVariable FindVariable(string name)
		{
			foreach (VTBVCBVariable var in this)
				if (var.Name == name)
					return var;
			return null;
		}
		#endregion
		#region Interface
		/// <summary>Restituisce la lunghezza totale del vettore delle variabili utilizzate</summary>
		public int TotalSize
		{
			get
			{
				// A scalar counts VarDim; a vector counts VarDim times VectorDimension, so VarDim
				// 2 with 10 elements adds 20.
				int totalSize = 0;
				foreach (VTBVCBVariable var in this)
				{
					if (var.IsVector == false)
						totalSize += var.VarDim;
					else
						totalSize += var.VarDim * var.VectorDimension;
				}
				return totalSize;
			}
		} 
		#endregion
	}
}
