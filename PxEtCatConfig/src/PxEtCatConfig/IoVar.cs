/*
 * Builds the input and output declaration lists for an I/O image pair. If one side's Dimension is
 * smaller, a single filler entry of the missing size is put first on that side, so both sides
 * cover the same size. The variables follow, in forward order or in reverse order when the
 * provider asks for an inverted list. Each side also records a pointer name: the filler's name if
 * there is one, otherwise the first variable written. GetVariableDeclaration turns each variable
 * into a "Name As type" string and throws on any unsupported data type.
 */
namespace PxEtCatConfig
{
    using System;
    using System.Collections.Generic;
    using  EldeTro.Ethercat;
    using EldeTro;

    class IoVar
	{

		/// <summary>
		/// Lista delle variabili di input
		/// </summary>
		private IList<String> InputVar;

		/// <summary>
		/// Lista delle variabili di output
		/// </summary>
		private IList<String> OutVar;

		/// <summary>
		/// Variabile di punzionamento di ingresso
		/// </summary>
		private String FirstVarInput;


		/// <summary>
		/// Variabile di punzionamento di uscita
		/// </summary>
		private String FirstVarOut;

		/// <summary>
		/// Returns the list itself, so entries later inserted by _AddInput show through it.
		/// </summary>
		public IList<String> GetVarInput
		{
			get
			{
				return InputVar;
			}
		}
		public IList<String> GetVarOut
		{
			get
			{
				return OutVar;
			}
		}
		public String PuntInput
		{
			get
			{
				return FirstVarInput;
			}
		}
		public String PuntOut
		{
			get
			{
				return FirstVarOut;
			}
		}





	//************************************************

		public void _AddInput(int _Index)
		{
			// Inserts at index 0, ahead of the filler and variables; PuntInput is left unchanged.
			InputVar.Insert (0, "_Dummy_Input_Var_" + _Index.ToString() + " As char");
		}

		public void _AddOut(int _Index)
		{
			OutVar.Insert (0, "_Dummy_Output_Var_" + _Index.ToString() + " As char");
		}


		public IoVar(IOcs VarInput, IOcs VarOut, IPxEtCatProvider provider)
		{
			InputVar = new List<String>();
			OutVar = new List<String>();
			FirstVarInput = "";
			FirstVarOut = "";
			// With no provider, the lists keep forward order.
			Boolean InvertVar = false;

			if (provider != null)
				InvertVar = provider.InvertVariableList;

			// Example: input Dimension 10 and output 6 gives Fill 4, so output starts with
			// "_CFG_ETH_FREE_(4) as char" and its pointer becomes "_CFG_ETH_FREE_()". Equal sizes
			// add no filler.
			if (VarInput.Dimension > VarOut.Dimension)
			{
				int Fill = VarInput.Dimension - VarOut.Dimension;
				OutVar.Add ("_CFG_ETH_FREE_(" + Fill.ToString () + ") as char");
				FirstVarOut = "_CFG_ETH_FREE_()";
			}
			else if (VarOut.Dimension > VarInput.Dimension)
			{
				int Fill = VarOut.Dimension - VarInput.Dimension;
				InputVar.Add("_CFG_ETH_FREE_(" + Fill.ToString() + ") as char");
				FirstVarInput = "_CFG_ETH_FREE_()";
			}

			if (InvertVar == true)
			{
				// In reverse order the first entry written is the last variable, so the pointer is
				// taken at i == Count-1, and only when no filler already set it.
				for (int i = VarInput.Variables.Count - 1 ; i >= 0  ; i--)
				{
					if (i == VarInput.Variables.Count -1)
					{
						if (FirstVarInput == "")
							FirstVarInput = VarInput.Variables[i].Name + "()";
					}
					InputVar.Add (this.GetVariableDeclaration (VarInput.Variables[i]));
				}

				for (int i = VarOut.Variables.Count - 1 ; i >= 0 ; i--)
				{
					if (i == VarOut.Variables.Count -1)
					{
						if (FirstVarOut == "")
							FirstVarOut = VarOut.Variables[i].Name + "()";

					}
                    OutVar.Add(this.GetVariableDeclaration(VarOut.Variables[i]));
				}
			}
			else
			{
				// In forward order index 0 is written first and supplies the pointer, unless a
				// filler set it.
				for (int i = 0; i < VarInput.Variables.Count ; i ++)
				{
					if (i == 0)
					{
						if (FirstVarInput == "")
							FirstVarInput = VarInput.Variables[i].Name + "()";
					}
					InputVar.Add (this.GetVariableDeclaration (VarInput.Variables[i]));
				}

				for (int i = 0; i < VarOut.Variables.Count ; i ++)
				{
					if (i == 0)
					{
						if (FirstVarOut == "")
							FirstVarOut = VarOut.Variables[i].Name + "()";
					}
                    OutVar.Add(this.GetVariableDeclaration(VarOut.Variables[i]));
				}
			}
		}


		//
		//  Funzione per valutare il tipo dati della variabile
		//





		protected string GetVariableDeclaration(ELSAVIAEthercatVariable variable)
		{
			String ris = "";
			// Matching is exact and case-sensitive. WORD maps to uint just like UINT. Any other
			// type throws, which aborts the IoVar constructor.
			if (variable.DataType == "SINT")
			{
				ris = variable.Name + " As char";
			}
			else if (variable.DataType == "USINT")
			{
				ris = variable.Name + " As uchar";
			}
			else if (variable.DataType == "INT")
			{
				ris = variable.Name + " As int";
			}
			else if (variable.DataType == "UINT")
			{
				ris = variable.Name + " As uint";
			}
			else if (variable.DataType == "DINT")
			{
				ris = variable.Name + " As long";
			}
			else if (variable.DataType == "WORD")
            {
				ris = variable.Name + " As uint";
			}
			else
				throw (new Exception("Type " + variable.DataType + " Not supported\n" +
					"Variable " + variable.Name));

			return ris;
		}

	}
}
