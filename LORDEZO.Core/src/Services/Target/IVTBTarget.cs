using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Services.Target
{
    /// <summary>
    /// Hardware module kinds; hwtNULL is -1 so that the CPU takes 0 and the remaining kinds number
    /// on from it.
    /// </summary>
    public enum ELSAVIATargetHWType
    {
        hwtNULL = -1,
        hwtCPU = 0,
        hwtEXP = 1,
        hwtCANOPEN = 2,
        hwtETHERCAT = 3
    }


    /// <summary>
    /// Code width of the target; tbcDefault is 0, so an unset value means default width.
    /// </summary>
    public enum ELSAVIATargetBitCode
    {
        tbcDefault = 0,
        tbc32Bit = 1
    }


    /// <summary>
    /// Description of one target controller: its types, memory layout, support files, tasks and
    /// debug data.
    /// </summary>
    public interface IVTBTarget
    {
        int TypeId { get; }
        int CompileTypeId { get; }
        string Name { get; }
        string TargetType { get; }
        string CPUName { get; }

        /// <summary>
        /// Tipi variabili supportati dal target (array dei tipi supportati
        /// </summary>
        ELSAVIATargetVariablesTypes TargetTypes { get; }

        /// <summary>
        /// Byte occupati dalle variabili fisse
        /// </summary>
        int FixedVariablesByteCount { get; }

        /// <summary>
        /// Memory layout data for the target, kept apart from the fixed and VCB byte counts.
        /// </summary>
        ELSAVIAMemDataManager MemDataManager { get; }

        string KeywordsFile { get; }
        string IfsCallFile { get; }
        string ConfigurationFile { get; }
        string FunctionsFile { get; }
        string VariablesFile { get; }
        string DebugAllarmsFile { get; }
        string ExportTemplateFile { get; }
        ELSAVIAGlobalFunctionsCollection TargetFunctions { get; }
        ELSAVIAGlobalVariablesCollection TargetVariables { get; }

        /// <summary>
        /// Indica se la lista delle variabili VCB e' inverita per la gestione esp
        /// </summary>
        bool InvertVCBList { get; }

        /// <summary>
        /// Escursione delle variabili VCB in byte
        /// </summary>
        int VCBVariablesByteCount { get; }

        /// <summary>
        /// Indica se il target ha riservata una grossa area di memoria per variabili statiche
        /// </summary>
        bool HasStaticVariables { get; }

        bool HasEthercat { get; }
        bool EnableExpansion { get; }
        bool EnableSetImsMemory { get; }
        /// <summary>
        /// Byte order of the controller, which matters wherever multi-byte values are laid out for
        /// it.
        /// </summary>
        bool IsBigEndian { get; }
        bool OddAddressCall { get; }
        bool ModifyMem { get; }
        bool EnableCodeUpload { get; }
        List<string> ObjectsList { get; }
        bool BreakpointsEnabled { get; }
        string CodeDefineName { get; }
        ELSAVIATargetBitCode BitCode { get; }
        ELSAVIATargetHWManager HWManager { get; }
        string KeyGestCode { get; }
        int Bin2SrecCode { get; }
        uint StartDataAddr { get; }
        

        /// <summary>
        /// Both ParamSize and StartDataAddr are unsigned, so neither can hold a negative value.
        /// </summary>
        uint ParamSize { get; }

        /// <summary>
        /// Syntax text for variables and functions is the only settable state here, so callers can
        /// replace it after loading.
        /// </summary>
        string SyntaxVarsData { get; set; }
        string SyntaxFunctionsData { get; set; }
        

        string InitObject { get; }

        ELSAVIATargetTasksCollection Tasks { get; }
        ELSAVIATargetDebugData DebugData { get; }


        /// <summary>
        /// Takes a path to load target data from; the other members depend on what it loads.
        /// </summary>
        void Initialize(string path);
        /// <summary>
        /// GetByteTypeDimension and GetTypeFromBytesDimension map between a type name and its size
        /// in bytes, in opposite directions.
        /// </summary>
        int GetByteTypeDimension(string typName);
        string GetTypeFromBytesDimension(int dim);
        /// <summary>
        /// Table and dynamic sizes are passed as unsigned byte counts.
        /// </summary>
        string GetMemFileData(uint tableSize, uint dynSize);

        void CopyFunctionsFileTo(string path);

        string GetTemplateCode(int taskId, int sectionId);       
    }
}
