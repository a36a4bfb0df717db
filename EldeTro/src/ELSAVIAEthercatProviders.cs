/*
 * Builds declaration text for the input and output variables of an EtherCAT IO pair, and supplies
 * a default provider with preset settings. IoVar pads whichever side has the smaller Dimension
 * with a char filler array sized to the difference. It then appends one declaration per variable,
 * in reverse order when inversion is requested, and records the first declared element of each
 * list. The default provider presets TAU, list inversion and a temporary prefix, creates new
 * slave, cyclic and IO objects, and hands master configuration to the data object only when the
 * XML document already has content.
 */
using System;
using System.Xml;
using System.Collections.Generic;

namespace EldeTro
{
    namespace Ethercat
    {
        internal class IoVar
        {
            IList<string> InputVar;
            IList<string> OutVar;
            string FirstVarInput;
            string FirstVarOut;
            /// <summary>
            /// Inserts at index 0, so the dummy char declaration comes before any filler and all
            /// variables; the recorded first element is not updated.
            /// </summary>
            public void _AddInput(int _Index)
            {
                InputVar.Insert(0, "_Dummy_Input_Var_" + _Index.ToString() + " As char");
            }
            public void _AddOut(int _Index)
            {
                OutVar.Insert(0, "_Dummy_Output_Var_" + _Index.ToString() + " As char");
            }
            /// <summary>
            /// The order of steps matters: filler padding is added before any variables, so the
            /// empty-string checks below keep the filler as the first element. For example, input
            /// Dimension 10 and output 6 give OutVar starting with "_CFG_ETH_FREE_(4) as char" and
            /// FirstVarOut "_CFG_ETH_FREE_()". Equal dimensions add no filler on either side.
            /// </summary>
            public IoVar(ELSAVIAEthercatIO VarInput, ELSAVIAEthercatIO VarOut, bool invertVariableList)
            {
                InputVar = new List<string>();
                OutVar = new List<string>();
                FirstVarInput = "";
                FirstVarOut = "";
                //--------------------------------------------------
                bool InvertList = invertVariableList;
                int i, j, b;
                //--------------------------------------------------
                if (VarInput.Dimension > VarOut.Dimension)
                {
                    b = VarInput.Dimension - VarOut.Dimension;
                    OutVar.Add("_CFG_ETH_FREE_(" + b.ToString() + ") as char");
                    FirstVarOut = "_CFG_ETH_FREE_()";
                }
                else if (VarOut.Dimension > VarInput.Dimension)
                {
                    b = VarOut.Dimension - VarInput.Dimension;
                    InputVar.Add("_CFG_ETH_FREE_(" + b.ToString() + ") as char");
                    FirstVarInput = "_CFG_ETH_FREE_()";
                }
                if (InvertList)
                {
                    for (i = VarInput.Variables.Count - 1; i >= 0; i--)
                    {
                        // In inverted mode the first declaration written is the last variable, at
                        // index Count-1, so that variable's name plus "()" becomes the first
                        // element. If there is no filler and the list is empty, FirstVarInput
                        // stays "".
                        if ((i == VarInput.Variables.Count - 1) && (FirstVarInput == ""))
                            FirstVarInput = VarInput.Variables[i].Name + "()";
                        InputVar.Add(GetVariableDeclaration(VarInput.Variables[i]));
                    }
                    for (j = VarOut.Variables.Count - 1; j >= 0; j--)
                    {
                        if ((j == VarOut.Variables.Count - 1) && (FirstVarOut == ""))
                            FirstVarOut = VarOut.Variables[j].Name + "()";
                        OutVar.Add(GetVariableDeclaration(VarOut.Variables[j]));
                    }
                }
                else
                {
                    // Without inversion, variables are declared in list order and index 0 supplies
                    // the first element.
                    for (i = 0; i < VarInput.Variables.Count; i++)
                    {
                        if ((i == 0) && (FirstVarInput == ""))
                            FirstVarInput = VarInput.Variables[i].Name + "()";
                        InputVar.Add(GetVariableDeclaration(VarInput.Variables[i]));
                    }
                    for (j = 0; j < VarOut.Variables.Count; j++)
                    {
                        if ((j == 0) && (FirstVarOut == ""))
                            FirstVarOut = VarOut.Variables[j].Name + "()";
                        OutVar.Add(GetVariableDeclaration(VarOut.Variables[j]));
                    }
                }
            }
            /// <summary>
            /// Maps the data type names to declaration types by exact, case-sensitive comparison.
            /// Both UINT and WORD become uint, and DINT becomes long.
            /// </summary>
            protected string GetVariableDeclaration(ELSAVIAEthercatVariable variable)
            {
                string TempVar = "";
                if (variable.DataType == "SINT")
                {
                    TempVar = variable.Name + " As char";
                }
                else if (variable.DataType == "USINT")
                {
                    TempVar = variable.Name + " As uchar";
                }
                else if (variable.DataType == "INT")
                {
                    TempVar = variable.Name + " As int";
                }
                else if (variable.DataType == "UINT")
                {
                    TempVar = variable.Name + " As uint";
                }
                else if (variable.DataType == "DINT")
                {
                    TempVar = variable.Name + " As long";
                }
                else if (variable.DataType == "WORD")
                {
                    TempVar = variable.Name + " As uint";
                }
                else
                {
                    // Any other type throws an exception that names the type and the variable, so
                    // one unsupported variable aborts the whole IoVar construction.
                    throw (new Exception("Type " + variable.DataType + " Not supported\n" +
                                                "Variable " + variable.Name));
                }
                return TempVar;
            }
            public IList<string> GetVarInput { get { return InputVar; } }
            public IList<string> GetVarOut { get { return OutVar; } }
            /// <summary>
            /// Holds the first element reference, the filler name or a variable name followed by
            /// "()". It is "" when the input side has neither filler nor variables.
            /// </summary>
            public string PuntInput { get { return FirstVarInput; } }
            public string PuntOut { get { return FirstVarOut; } }

        }

        /// <summary>
/// The default implementation of IVTBEthercatProvider
/// </summary>
        public class ELSAVIAEthercatDefaultProvider : IVTBEthercatProvider
        {
            public ELSAVIAEthercatDefaultProvider()
            {
                // Default settings: TAU of 2.0, inverted variable lists, and the
                // "_TempAr_ETH_Var_" prefix. All can be changed through the setters, and TAU can
                // also be overridden.
                TAU = 2.0;
                InvertVariableList = true;
                TempFitt = "_TempAr_ETH_Var_";
            }
            public virtual double TAU { get; set; }

            #region IVTBEthercatProvider Members
            public bool InvertVariableList { get; set; }
            public string TempFitt { get; set; }


            /// <summary>
            /// Each factory call returns a new instance, and derived providers can override these
            /// to supply their own types.
            /// </summary>
            public virtual ELSAVIAEthercatSlave CreateSlave()
            {
                return new ELSAVIAEthercatSlave();
            }

            public virtual ELSAVIAEthercatCyclic CreateCyclic()
            {
                return new ELSAVIAEthercatCyclic();
            }
            public virtual ELSAVIAEthercatIO CreateIO()
            {
                return new ELSAVIAEthercatIO();
            }

            /// <summary>
            /// Called when the IVTBEthercatProvider mast save the master configuration.
            /// </summary>
            /// <param name="doc">The XML document that will contains the configuration data</param>
            /// <param name="data">The data to put inside the configuration document</param>
            public virtual void AddMasterConfig(XmlDocument doc, ELSAVIAEthercatMasterCfgData data)
            {
                // A null document, or one with no first child, is silently skipped. Saving then
                // runs only if data is non-null.
                if (doc == null) return;
                if (doc.FirstChild == null) return;
                if (data != null)
                    data.SaveToxml(doc);
            }
            #endregion
        }
    }
}
