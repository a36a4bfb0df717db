/*
 * Builds the variables section of the generated ELSAVIA source as a fixed sequence of BEGIN/END
 * blocks, each filled by a helper that reads the project manager. Most helpers join fixed
 * declarations, project-level variable lists, hardware-manager text and the text each enabled
 * object contributes. The VCB block also sizes padding: it subtracts the fieldbus variable sizes
 * from the target's VCB byte count and fills address gaps between fixed variables with CHAR
 * arrays. Every BEGIN/END pair is written whatever its content, so an empty section still appears
 * as a bare pair, and the last STATIC block is always empty.
 */
using System.Text;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services;

namespace LORDEZO.CodeGenerator
{
    public class VariablesToELSAVIAConverter
    {
        public VariablesToELSAVIAConverter()
        {

        }

        public string GetVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("BEGIN DEFINE\n");
            sb.Append(GetDefineVariablesCode(prj));
            // Configuration compile defines go inside the DEFINE block, after the project and
            // object defines.
            sb.Append(prj.Configurations.GetCompileDefines());
            sb.Append("END DEFINE\n");
            sb.Append("BEGIN VAR OBJ\n");
            sb.Append(GetObjVars(prj));
            sb.Append("END VAR OBJ\n");
            sb.Append("BEGIN STRUCT\n");
            sb.Append(GetStructDefs(prj));
            sb.Append("END STRUCT\n");
            sb.Append("BEGIN VAR SDO\n");
            sb.Append(GetSDOVariablesCode(prj));
            sb.Append("END VAR SDO\n");
            sb.Append("BEGIN VAR GEN\n");
            sb.Append(GetGlobalVariablesCode(prj));
            sb.Append("END VAR GEN\n");
            sb.Append("BEGIN VAR VSD\n");
            sb.Append(GetVsdVariablesCode(prj));
            sb.Append("END VAR VSD\n");
            sb.Append("BEGIN VAR VCB\n");
            sb.Append(GetVcbVariablesCode(prj));
            sb.Append("END VAR VCB\n");
            sb.Append("BEGIN VAR STATIC_NEW\n");
            sb.Append(GetStaticVariablesCode(prj));
            sb.Append("END VAR STATIC_NEW\n");
            sb.Append("BEGIN VAR BIT\n");
            sb.Append(GetBitVariablesCode(prj));
            sb.Append("END VAR BIT\n");
            sb.Append("BEGIN VAR SYSTEM\n");
            sb.Append(GetTargetVariablesCode(prj.CurrentTarget));
            sb.Append("END VAR SYSTEM\n");
            sb.Append("BEGIN VAR STATIC\n");
            sb.Append("END VAR STATIC\n");
            return sb.ToString();
        }

        protected string GetDefineVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            // The boolean constants are declared in three casings so source written with any of
            // them resolves to 0 or 1.
            sb.AppendLine("FALSE as 0");
            sb.AppendLine("TRUE as 1");
            sb.AppendLine("False as 0");
            sb.AppendLine("True as 1");
            sb.AppendLine("false as 0");
            sb.AppendLine("true as 1");

            // Trimming before AppendLine leaves exactly one line break after the target defines,
            // even when that text ends with its own.
            string targetDef = prj.TargetManager.GetDefineCode().Trim();
            sb.AppendLine(targetDef);

            // An explicit '.' decimal separator keeps the numeric defines the same under any
            // thread culture, e.g. a Tau of 2.5 prints as 2.5, not 2,5.
            System.Globalization.NumberFormatInfo numFormat = new System.Globalization.NumberFormatInfo();
            numFormat.NumberDecimalSeparator = ".";

            sb.AppendFormat("CPU_TYPE as {0}\n", prj.CurrentTarget.CompileTypeId.ToString());
            // The integer cycle time is truncated and then clamped to at least 1, e.g. Tau 0.5
            // gives 0 and then 1, Tau 2.7 gives 2; TAUFLOAT below keeps the unrounded value.
            int tau = (int)prj.ProjectSettings.Tau;
            if (tau < 1) tau = 1;
            sb.AppendFormat("TAU as {0}\n", tau.ToString(numFormat));
            sb.AppendFormat("TAUMICRO as {0}\n", prj.ProjectSettings.TauMicro.ToString(numFormat));
            sb.AppendFormat("TAUFLOAT as {0}\n", prj.ProjectSettings.Tau.ToString(numFormat));
            sb.AppendLine("__pc20_off_qx as 160");
            sb.AppendLine("__pc20_off_qy as 32");
            sb.AppendFormat("_DEF_MEM_BL as {0}\n", prj.ProjectSettings.NumBlockMem.ToString());
            sb.AppendFormat("_DEF_MEM_PR as {0}\n", prj.ProjectSettings.NumProgMem.ToString());
            sb.AppendLine("LPC40_FT_PICCOLI as 0");
            sb.AppendLine("LPC40_FT_MEDI as 2");
            sb.AppendLine("LPC40_FT_GRANDI as 1");
            sb.AppendLine("FT_DEFAULT AS 0");

            string targethw = prj.HWManager.GetDefineVars();
            // Empty hardware defines are skipped so no blank line enters the block.
            if (!string.IsNullOrEmpty(targethw)) sb.AppendLine(targethw);

            foreach(ELSAVIADefineVariable var in prj.VariablesManager.DefineVariables)
            {
                // A define needs both a name and a value; an entry missing either is left out.
                if (!string.IsNullOrEmpty(var.Name) && !string.IsNullOrEmpty(var.Val))
                {
                    sb.AppendFormat("{0} as {1}\n", var.Name, var.Val);
                }
            }

            foreach(ELSAVIAObject obj in prj.EnabledObjects)
            {
                targethw = obj.GetCompileDefs();
                // Object defines are appended without an added line break, unlike the hardware
                // defines above.
                if (!string.IsNullOrEmpty(targethw)) sb.Append(targethw);
            }

            return sb.ToString();
        }

        protected string GetObjVars(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            // Output follows the order of EnabledObjects, one contribution per object.
            foreach( ELSAVIAObject obj in prj.EnabledObjects)
            {
                sb.Append(obj.GetCompileObjVars());
            }
            return sb.ToString();
        }

        protected string GetStructDefs(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            // Project structure definitions come first, followed by those of each enabled object.
            sb.Append(prj.StructuresManager.GetCompilerstring());

            foreach (ELSAVIAObject obj in prj.EnabledObjects)
            {
                sb.Append(obj.GetCompileStructures());
            }
            return sb.ToString();
        }

        protected string GetSDOVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ELSAVIAObject obj in prj.EnabledObjects)
            {
                sb.Append(obj.GetCompileSDOProperties());
            }
            return sb.ToString();
        }

        protected string GetGlobalVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            // These system globals are declared before anything project-specific.
            sb.AppendLine("_input_pad as long");
            sb.AppendLine("_key_stdinp as int");
            sb.AppendLine("_key_stdinp_up as int");
            sb.AppendLine("_key_stdinp_dn as int");
            sb.AppendLine("_task_scan_time as uint");
            sb.AppendLine("_who_is_logged as char");
            sb.AppendLine("_fl_init_load as char");
            sb.AppendLine("_on_paint as char");
            sb.AppendLine("_can_status as int");

            // Hardware globals are placed before the project variables for every target except
            // NGQ, which gets them after the project variables; exactly one of the two blocks runs
            // per call.
            if(prj.CurrentTarget.Name != "NGQ")
            {
                string targetvars = prj.HWManager.GetGlobalVars();
                if (!string.IsNullOrEmpty(targetvars)) sb.AppendLine(targetvars);
            }


            foreach (ELSAVIAInternalVariable var in prj.VariablesManager.Variables)
            {
                // An export class adds a suffix, e.g. variable Speed of type int with class A
                // becomes "Speed as int $_EXPORT_$ A"; without one the line ends after the type.
                sb.AppendFormat("{0} as {1}", var.Name, var.VarType);
                if (!string.IsNullOrEmpty(var.ExportClass))
                {
                    sb.AppendFormat(" $_EXPORT_$ {0}\n", var.ExportClass);
                }
                else
                {
                    sb.Append("\n");
                }
            }

            if (prj.CurrentTarget.Name == "NGQ")
            {
                string targetvars = prj.HWManager.GetGlobalVars();
                if (!string.IsNullOrEmpty(targetvars)) sb.AppendLine(targetvars);
            }

            // Object variables always come last in the GEN block.
            foreach (ELSAVIAObject obj in prj.EnabledObjects)
            {
                sb.Append(obj.GetCompileVars());
            }
            return sb.ToString();
        }

        protected string GetVsdVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("_VETT_VSD() as uchar");

            return sb.ToString();
        }

        protected string GetVcbVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            // vcsDim starts at the target's VCB byte count and loses each enabled fieldbus's
            // TotalSize, e.g. 1024 minus 100 for CANopen and 200 for EtherCAT leaves 724 for
            // ?void999; if the collections exceed the count, the negative remainder is written as
            // it is.
            int vcsDim = prj.CurrentTarget.VCBVariablesByteCount;

            VTBVCBVariablesCollection collection = null;
            // Debug logging is switched on for the calculation and set back to its earlier value
            // after the sizes are logged.
            bool oldLogDebug = ELSAVIAServiceManager.LoggingService.IsDebugEnabled;
            ELSAVIAServiceManager.LoggingService.IsDebugEnabled = true;
            ELSAVIAServiceManager.LoggingService.Info("Start VCB variable calculation");

            if (prj.HWManager.CanOpenManager.Enable)
            {
                ELSAVIAServiceManager.LoggingService.Info("----------------------------------------");
                ELSAVIAServiceManager.LoggingService.Info("Add CANOpen data");
                collection = prj.HWManager.CanOpenVariables;
                vcsDim -= collection.TotalSize;
                ELSAVIAServiceManager.LoggingService.Info("CANOpen variables dim :" + collection.TotalSize.ToString());
                foreach (VTBVCBVariable var in collection)
                {
                    ELSAVIAServiceManager.LoggingService.Info("Add var (" + var.Name + "," + var.VarType + "," + var.VarDim.ToString() + ")");
                    sb.AppendFormat("{0} as {1}\n", var.Name, var.VarType);
                }
                ELSAVIAServiceManager.LoggingService.Info("End CANOpen data");
                ELSAVIAServiceManager.LoggingService.Info("----------------------------------------");
            }

            if (prj.HWManager.EthercatManager.Enable)
            {
                ELSAVIAServiceManager.LoggingService.Info("----------------------------------------");
                ELSAVIAServiceManager.LoggingService.Info("Add Ethercat data");
                collection = prj.HWManager.EthercatVariables;
                // An empty EtherCAT collection subtracts nothing and declares nothing, though its
                // start and end log lines are still written.
                if(collection.Count > 0)
                {
                    vcsDim -= collection.TotalSize;
                    ELSAVIAServiceManager.LoggingService.Info("Ethercat variables dim :" + collection.TotalSize.ToString());
                    foreach (VTBVCBVariable var in collection)
                    {
                        // Vector variables are logged with their total size, VarDim times
                        // VectorDimension, but are declared with the same line as scalars.
                        if(!var.IsVector)
                            ELSAVIAServiceManager.LoggingService.Info("Add var (" + var.Name + "," + var.VarType + "," + var.VarDim.ToString() + ")");
                        else
                            ELSAVIAServiceManager.LoggingService.Info("Add var (" + var.Name + "," + var.VarType + "," + (var.VarDim * var.VectorDimension).ToString() + ")");
                        sb.AppendFormat("{0} as {1}\n", var.Name, var.VarType);
                    }
                }
                ELSAVIAServiceManager.LoggingService.Info("End Ethercat data");
                ELSAVIAServiceManager.LoggingService.Info("----------------------------------------");
            }

            ELSAVIAServiceManager.LoggingService.Info("VCB variables dim : " + vcsDim.ToString());
            ELSAVIAServiceManager.LoggingService.IsDebugEnabled = oldLogDebug;

            // The free-space array is declared before the fixed variables, so it sits ahead of
            // them in the VCB block.
            sb.AppendFormat("?void999({0}) as CHAR\n", vcsDim);
            // actAddr tracks the address where the next fixed variable should start, and each gap
            // gets its own padding array numbered from 100. E.g. a variable at 0 of size 4, then
            // one at 10 of size 2, produce no gap, then "?void100(6) as CHAR", leaving actAddr at
            // 12.
            int actAddr = 0;
            int lastVoid = 100;
            int dim;
            foreach(ELSAVIAFixedVariable var in prj.VariablesManager.FixedVariables)
            {
                if(actAddr != var.StartAddr)
                {
                    // A variable starting below actAddr makes dim negative, and that value is
                    // written as it is.
                    dim = var .StartAddr - actAddr;
                    sb.AppendFormat("?void{0}({1}) as CHAR\n", lastVoid, dim);
                    ++lastVoid;
                    actAddr = var.StartAddr + var.VarDim;
                }
                else
                {
                    actAddr = var.StartAddr + var.VarDim;
                }
                sb.AppendFormat("{0} as {1}", var.Name, var.VarType);
                if (!string.IsNullOrEmpty(var.ExportClass))
                {
                    sb.AppendFormat(" $_EXPORT_$ {0}\n", var.ExportClass);
                }
                else
                {
                    sb.Append("\n");
                }
            }
            return sb.ToString();
        }

        public string GetStaticVariablesCode(ELSAVIAProjectManager prj)
        {
            // With no target, or a target without static variables, the block gets just a line
            // break.
            if (prj.CurrentTarget == null) return "\n";
            if (!prj.CurrentTarget.HasStaticVariables) return "\n";
            StringBuilder sb = new StringBuilder();
            foreach (ELSAVIAStaticVariable var in prj.VariablesManager.StaticVariables)
            {
                // Project static variables come first, then each enabled object's static text when
                // it is non-empty.
                sb.AppendFormat("{0} as {1}\n", var.Name, var.VarType);
            }
            foreach (ELSAVIAObject obj in prj.EnabledObjects)
            {
                string tmp = obj.GetCompileStatic();
                if (!string.IsNullOrEmpty(tmp)) sb.Append(tmp);
            }
            return sb.ToString();
        }
        public string GetBitVariablesCode(ELSAVIAProjectManager prj)
        {
            StringBuilder sb = new StringBuilder();
            foreach (ELSAVIABitVariablesCollection bts in prj.VariablesManager.BitVariables.Values)
            {
                foreach (ELSAVIABitVariable var in bts)
                {
                    // Unnamed bits are skipped; a named one maps to a bit of its base variable,
                    // e.g. Run on bit 3 of Flags becomes "Run as Flags.3".
                    if (!string.IsNullOrEmpty(var.Name))
                    {
                        sb.AppendFormat("{0} as {1}.{2}\n", var.Name, var.BaseVariable.Name, var.BitIndex);
                    }
                }
            }
            foreach (ELSAVIAObject obj in prj.EnabledObjects)
            {
                sb.Append(obj.GetCompileBits());
            }
            // Hardware bit definitions come after the object bits and are added only when
            // non-empty.
            string targethw = prj.HWManager.GetBitVars();
            if (!string.IsNullOrEmpty(targethw)) sb.AppendLine(targethw);
            return sb.ToString();
        }
        public string GetTargetVariablesCode(IVTBTarget trg)
        {
            StringBuilder sb = new StringBuilder();
            // A null target yields empty text, leaving the SYSTEM block with only its markers.
            if (trg != null) sb.Append(trg.TargetVariables.ToString());
            return sb.ToString();
        }


    }
}
