/*
 * Runs the ELSAVIA compiler for one build. fnVtbcomp takes the configuration, resolves the
 * application and system paths, and picks a default board type. It then clears the shared error
 * and warning lists and calls Compila. ResetStreams runs in a finally block, so open files are
 * closed even when compilation throws. Initialize allocates the per-instance work arrays and
 * builds the static type, operator, precedence and message tables once per process; InitVar resets
 * per-task counters. LoadCfgDbgIni may override the board type, and LoadMemCfg sets the VSD area
 * length. Errors and warnings go into the same two lists that the caller receives.
 */
using System;
using System.IO;
using EvvaTo.Utility;

namespace EvvaTo.Compilers.ELSAVIA
{
    /// <summary>
    /// Entry of the ELSAVIA compiler: state, tables, the project files it reads first (cfgdbg.ini,
    /// mem.cfg) and the error lists handed to ELSAVIACompiler.
    /// </summary>
    public partial class ElsaviaCompNet
    {
        public const string NAME_LIST_CMD = "list.cmd";
        public const string NAME_IFS_CALL = "ifs_call.ini";
        public const string NAME_IFS_CALL_WE = "ifs_callwe.ini";
        public const string NAME_IFS_CALL_35 = "ifs_call35.ini";
        public const string NAME_IFS_CALL_13 = "ifs_call13.ini";

        // Indici dei messaggi di errore usati dal driver
        public const int ISTR_PLC_RES = 44;
        /// <summary>
        /// Both values also index SyntaxError: InitTables stores "Function not closed" at 44 and
        /// "File list.cmd not found" at 48.
        /// </summary>
        public const int ISTR_PLC_NE = 48;

        /// <summary>
        /// These are the capacities of the fixed arrays that Initialize allocates. MAX_STACK sizes
        /// every expression stack and the FOR stack; MAX_PAR_FUNC sizes each function's
        /// parameter-type array.
        /// </summary>
        public const int MAX_STRU_FUNC = 2000;
        public const int MAX_VAR = 20000;
        public const int MAX_DEFINE = 5000;
        public const int MAX_STACK = 1000;
        public const int MAX_PAR_FUNC = 32;

        private PxBuildFileManager _cfgFile;
        private IPxVerbose _verb;
        private string ApplicationPath = string.Empty;
        private string ElsaViaSystemPath = string.Empty;

        private StreamWriter Stream101;
        private StreamWriter _dbg;
        private StreamWriter ExpFunc;
        private StreamWriter ExpVar;
        private StreamReader StreamTemp1;

        private int VersListCmd;
        private int TipoNg;
        /// <summary>
        /// Starts at 8, the size InitTables gives FLOAT; SetFloatLen changes the table entries but
        /// not this field.
        /// </summary>
        private int LenFloat = 8;
        private bool Is32Bit;
        private bool UseDebug;
        private bool IsPlcFile;
        private int CountTask;
        private string TempNomeVarStru = string.Empty;
        private int LivelloCompila;
        private bool PcastFloat;
        private bool EnableProperty;
        private int LineC;
        private bool NormalFile = true;
        private int CompFunc;
        private int UltimaNlinea;
        private string UltimaFunc = string.Empty;
        private int AddrListVar;
        private int LenAreaVSD;
        private int TotalVar;
        private int TotalVarVcb;
        private int TotalVarStatic;
        private int TotalVarSystem;
        private int TotalVarSdo;
        private int TotalVarVSD;
        private int Nerrori;
        private int NumLabel;
        private string LineaSorgente = string.Empty;

        private ElsaviaCompNetStruDefine[] DefineArea;

        /// <summary>
        /// These list objects are cleared, never replaced, at each build, so the references handed
        /// out through fnVtbcomp's out parameters and the properties always show the latest build.
        /// </summary>
        private readonly PxBuildErrorList _errors = new PxBuildErrorList();
        private readonly PxBuildErrorList _warnings = new PxBuildErrorList();

        public PxBuildErrorList MyErrors
        {
            get { return _errors; }
        }

        public PxBuildErrorList MyWarnings
        {
            get { return _warnings; }
        }

        /// <summary>
        /// Compiles every task that list.cmd names into its .obj, ._db and .dbg files. True when
        /// no error was raised and every file the compiler needs was found.
        /// </summary>
        public bool fnVtbcomp(PxBuildFileManager cfg, IPxVerbose verb, out PxBuildErrorList errors, out PxBuildErrorList warnings, ref int nCountSource)
        {
            _cfgFile = cfg;
            // A null verb is replaced with a PxBuildVerbose, so _verb is never null after this
            // line.
            _verb = verb ?? new PxBuildVerbose();
            ApplicationPath = BuilderUtils.NormalizzaPath(cfg.ApplicationPath);
            // An empty SystemPath falls back to ApplicationPath.
            ElsaViaSystemPath = BuilderUtils.NormalizzaPath(string.IsNullOrEmpty(cfg.SystemPath) ? cfg.ApplicationPath : cfg.SystemPath);
            // NG35 maps to 1 and any other board type to 2; a #TIPOH line read by LoadCfgDbgIni
            // replaces this value.
            TipoNg = cfg.TipoScheda == PxBuildFileManager.NG35 ? 1 : 2;
            LastError = 0;
            Nerrori = 0;
            _errors.Clear();
            _warnings.Clear();
            errors = _errors;
            warnings = _warnings;
            try
            {
                Compila();
            }
            finally
            {
                // The finally block closes the streams even when Compila throws, and the exception
                // still reaches the caller.
                ResetStreams();
            }
            nCountSource = PrimaMain;
            // Both checks are needed. A missing mem.cfg adds only a warning but sets LastError to
            // 1, so the build fails even though _errors is empty.
            return _errors.Count == 0 && LastError == 0;
        }

        /// <summary>
        /// Closes every file the compiler may still hold open.
        /// </summary>
        public void ResetStreams()
        {
            // Each stream is nulled after closing, so a second call does nothing.
            if (Stream1 != null) { Stream1.Close(); Stream1 = null; }
            if (StreamTemp1 != null) { StreamTemp1.Close(); StreamTemp1 = null; }
            if (Stream101 != null) { Stream101.Close(); Stream101 = null; }
            if (_dbg != null) { _dbg.Close(); _dbg = null; }
            if (ExpFunc != null) { ExpFunc.Close(); ExpFunc = null; }
            if (ExpVar != null) { ExpVar.Close(); ExpVar = null; }
        }

        /// <summary>
        /// Allocates the work areas and, once per process, the static tables of the language.
        /// </summary>
        private void Initialize()
        {
            ListVar = new ElsaviaCompNetSvar[MAX_VAR];
            TabFunc = new ElsaviaCompNetStruFunc[MAX_STRU_FUNC];
            DefineArea = new ElsaviaCompNetStruDefine[MAX_DEFINE];
            ListFor = new ElsaviaCompNetStruFor[MAX_STACK];
            SaveVarMain = new string[MAX_VAR];
            operator_stack = new string[MAX_STACK];
            unary_stack = new sbyte[MAX_STACK];
            value_stack = new double[MAX_STACK];
            StruEpunt = new string[MAX_STACK];
            Stream1 = null;
            // TipiVar and the other tables are static, so every instance shares them; a float
            // length set by SetFloatLen stays for later builds.
            if (TipiVar == null)
            {
                InitTables();
            }
        }

        private static void InitTables()
        {
            // Tipi per area: il Code e' l'area di memoria che il linker somma all'indirizzo
            // (1 dati, 3 VCB, 4 VSD, 6 sistema, 7 SDO, 8 statiche, 9 locali).
            string[] nomi = { "CHAR", "INT", "LONG", "UCHAR", "UINT", "FLOAT", "ULONG" };
            int[] len = { 1, 2, 4, 1, 2, 8, 4 };
            // The 54 slots are laid out like this: 0 is unused, 1 to 10 hold the base types, 11 to
            // 52 hold seven types for each of six areas, and 53 holds the local PUNT.
            ElsaviaCompNetSvar1[] t = new ElsaviaCompNetSvar1[54];
            string[] base1 = { "CHAR", "INT", "LONG", "UCHAR", "UINT", "FLOAT", "STRUCT", "BIT", "PUNT", "ULONG" };
            int[] len1 = { 1, 2, 4, 1, 2, 8, 0, 0, 4, 4 };
            for (int i = 0; i < base1.Length; i++)
            {
                t[i + 1].Tipo = base1[i];
                // BIT gets class code 2 and every other base type gets 1; STRUCT and BIT have size
                // 0.
                t[i + 1].Code = base1[i] == "BIT" ? 2 : 1;
                t[i + 1].Nbyte = len1[i];
            }
            int[] aree = { 3, 4, 6, 7, 8, 9 };
            for (int a = 0; a < aree.Length; a++)
            {
                for (int i = 0; i < nomi.Length; i++)
                {
                    // Area a takes slots 11+7a to 17+7a. For example, area 9 (a=5) puts CHAR at 46
                    // and ULONG at 52; in the VSD block (18 to 24), UINT and ULONG exchange slots
                    // 22 and 24.
                    int k = 11 + a * 7 + i;
                    // The VSD word of _VETT_VSD is entry 24: UINT and ULONG swap places there.
                    if (aree[a] == 4 && i == 4) k = 24;
                    else if (aree[a] == 4 && i == 6) k = 22;
                    t[k].Tipo = nomi[i];
                    t[k].Code = aree[a];
                    t[k].Nbyte = len[i];
                }
            }
            t[53].Tipo = "PUNT";
            t[53].Code = 9;
            t[53].Nbyte = 4;
            TipiVar = t;

            // Index i means the same operator in simboli, operator_property, prec and both axes of
            // priority_matrix, so these four must stay in step.
            operator_property = new string[24];
            string[] simboli = { "", "+", ")", "=", "-", "*", "/", "<>", "(", "<", ">", "<=", ">=", "&&", "||", "!", "&", "|", "^", "~", "<<", ">>", ",", "FUNZIONE UNARIA" };
            _operatori = simboli;
            // Every operator starts as BINARIO; then + and - become both binary and unary, ), (
            // and the comma get no property, and !, ~ and the unary function become UNARIO.
            for (int i = 1; i < simboli.Length; i++)
            {
                operator_property[i] = "BINARIO";
            }
            operator_property[0] = "";
            operator_property[1] = "BINARIO UNARIO";
            operator_property[4] = "BINARIO UNARIO";
            operator_property[2] = "";
            operator_property[8] = "";
            operator_property[22] = "";
            operator_property[15] = "UNARIO";
            operator_property[19] = "UNARIO";
            operator_property[23] = "UNARIO";

            // Precedenza: piu' alto lega di piu'. 1 riduce, 0 impila, -1 chiude la parentesi.
            int[] prec = new int[24];
            // Entries left unset stay 0: the empty slot, ), ( and the comma. Their behaviour comes
            // from the special cases in the matrix loop.
            prec[23] = 12; prec[5] = 11; prec[6] = 11; prec[1] = 10; prec[4] = 10; prec[20] = 9; prec[21] = 9;
            prec[9] = 8; prec[10] = 8; prec[11] = 8; prec[12] = 8; prec[3] = 7; prec[7] = 7; prec[16] = 6;
            prec[18] = 5; prec[17] = 4; prec[13] = 3; prec[14] = 2; prec[15] = 12; prec[19] = 12;
            priority_matrix = new int[24, 24];
            for (int l = 0; l < 24; l++)
            {
                for (int r = 0; r < 24; r++)
                {
                    int p;
                    // A ( row gives -1 only against ), and 0 otherwise. A ( or unary-function
                    // column gives 0, and a ) or comma column gives 1. Otherwise the result is 1
                    // when prec[l] >= prec[r]: l=* (11) against r=+ (10) gives 1, l=+ against r=*
                    // gives 0, and l=- against r=+ (equal) gives 1.
                    if (l == 8)
                        p = (r == 2) ? -1 : 0;
                    else if (r == 8 || r == 23)
                        p = 0;
                    else if (r == 2 || r == 22)
                        p = 1;
                    else
                        p = prec[l] >= prec[r] ? 1 : 0;
                    priority_matrix[l, r] = p;
                }
            }

            // Unlisted indices, such as 16 to 40, keep the generic "Syntax error" text.
            SyntaxError = new string[60];
            for (int i = 0; i < SyntaxError.Length; i++)
            {
                SyntaxError[i] = "Syntax error";
            }
            SyntaxError[1] = "Missing )";
            SyntaxError[2] = "Variable already declared";
            SyntaxError[3] = "Wrong declaration or unknown type";
            SyntaxError[4] = "Variable not declared: ";
            SyntaxError[5] = "Define already declared";
            SyntaxError[6] = "Define without value";
            SyntaxError[7] = "Wrong bit declaration";
            SyntaxError[8] = "Unknown label or function";
            SyntaxError[9] = "Block not closed";
            SyntaxError[10] = "Block closed without opening";
            SyntaxError[11] = "Wrong number of parameters";
            SyntaxError[12] = "Syntax error";
            SyntaxError[13] = "FOR limit cannot be a constant";
            SyntaxError[14] = "Function not allowed in the PLC task";
            SyntaxError[15] = "Strings are not supported here";
            SyntaxError[41] = "The variable is not a delegate";
            SyntaxError[ISTR_PLC_RES] = "Function not closed";
            SyntaxError[ISTR_PLC_NE] = "File list.cmd not found";
            SyntaxError[49] = "Source file not found";
            SyntaxError[50] = "Function table not found";
        }

        private static string[] _operatori;

        /// <summary>
        /// Per-task state: counters, stacks and the memory totals start again for each module.
        /// </summary>
        private void InitVar()
        {
            // Runs once for each task, so counters, stacks and memory totals from one module never
            // carry into the next.
            Nvar = 0;
            NumLabel = 0;
            PuntDefine = 0;
            PuntFor = 0;
            PuntInStackOperator = 0;
            PuntInStackUnary = 0;
            PuntInStackValue = 0;
            PEpunt = 0;
            Epunt = 0;
            IsAddr = 0;
            IsArray = 0;
            UseDelegate = false;
            CriptCode = false;
            NormalFile = true;
            CompFunc = 0;
            TotalVar = 0;
            TotalVarVcb = 0;
            TotalVarStatic = 0;
            TotalVarSystem = 0;
            TotalVarSdo = 0;
            TotalVarVSD = 0;
            VarCondivise = 0;
            StrBox = string.Empty;
            _blocchi.Clear();
            _funzioniUtente.Clear();
            _fnCorrente = null;
            _strutture.Clear();
            _getObj.Clear();
        }

        /// <summary>
        /// cfgdbg.ini is written by the debugger and may be missing; #TIPOH gives the board type
        /// that chooses the call table.
        /// </summary>
        private void LoadCfgDbgIni()
        {
            string file = ApplicationPath + "cfgdbg.ini";
            // A missing file is not an error, and TipoNg keeps the value fnVtbcomp set.
            if (!File.Exists(file))
                return;
            foreach (string line in File.ReadAllLines(file))
            {
                // Fields are split on spaces and tabs, and #TIPOH matches in any case. A
                // non-numeric value is skipped, and a later valid line overrides an earlier one.
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 2 && string.Compare(items[0], "#TIPOH", true) == 0)
                {
                    int v;
                    if (int.TryParse(items[1], out v))
                        TipoNg = v;
                }
            }
        }

        /// <summary>
        /// mem.cfg gives the memory areas; the compiler needs the length of the VSD area.
        /// </summary>
        private void LoadMemCfg()
        {
            string file = ApplicationPath + "mem.cfg";
            if (!File.Exists(file))
            {
                // The warning carries code 49 with the path appended. Returning before LenAreaVSD
                // is reset leaves the value from an earlier build.
                AddWarning(49, SyntaxError[49] + "(" + file + ")");
                LastError = 1;
                return;
            }
            // Reset so that a file with no VSD line gives 0; when several VSD lines exist, the
            // last one wins.
            LenAreaVSD = 0;
            foreach (string line in File.ReadAllLines(file))
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 3 && items[0].ToUpperInvariant() == "VSD")
                {
                    // The length includes both ends: if the second field parses to 0 and the third
                    // to 4095, the length is 4096.
                    LenAreaVSD = Linkers.ColdFire.PxCod32Net.Val(items[2]) - Linkers.ColdFire.PxCod32Net.Val(items[1]) + 1;
                }
            }
        }

        private void ChangeFloat16()
        {
            // Sets every FLOAT slot of TipiVar, both the base slot and the area slots, to 6 bytes;
            // ChangeFloat and ChangeFloat32 both restore 8.
            SetFloatLen(6);
        }

        private void ChangeFloat()
        {
            SetFloatLen(8);
        }

        private void ChangeFloat32()
        {
            SetFloatLen(8);
        }

        private static void SetFloatLen(int len)
        {
            for (int i = 1; i < TipiVar.Length; i++)
            {
                if (TipiVar[i].Tipo == "FLOAT")
                    TipiVar[i].Nbyte = len;
            }
        }

        /// <summary>
        /// An error of the source: the message, the source line with its reference to the
        /// document (Code) and what was found (AddInfo).
        /// </summary>
        private void ErrorRaise(string msg, int line, string info, int code)
        {
            string text = string.Format("E{0:0000} : {1}", code, msg);
            if (line >= 0)
                text += string.Format(" (line {0})", line);
            _errors.Add(new PxBuildError(code, text, line >= 0 ? LineaSorgente : "", info, line));
            AddError();
        }

        private void WarningRaise(string msg, int line, string info)
        {
            // Warnings always carry code 0 and the "W : " prefix, and unlike ErrorRaise this does
            // not count an error.
            _warnings.Add(new PxBuildError(0, "W : " + msg, line >= 0 ? LineaSorgente : "", info, line));
        }

        /// <summary>
        /// Counts one more error of the current build.
        /// </summary>
        private void AddError()
        {
            // Nerrori only counts errors; fnVtbcomp decides success from _errors.Count and
            // LastError, not from this counter.
            Nerrori++;
        }

        private void AddWarning(int code, string msg)
        {
            // Warnings added here have no source text, no extra info and line -1.
            _warnings.Add(new PxBuildError(code, msg, "", "", -1));
        }

        private string GetFilePath(string name)
        {
            return ApplicationPath + name;
        }

        /// <summary>
        /// Removes the work files of the last module.
        /// </summary>
        private void killfile()
        {
            // The work files are looked for under ApplicationPath, and any that are missing are
            // skipped.
            foreach (string name in new string[] { "code121.$$$", "code121_1.$$$", "cptem.$$$" })
            {
                string f = GetFilePath(name);
                if (File.Exists(f))
                    File.Delete(f);
            }
        }
    }
}
