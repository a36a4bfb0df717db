/*
 * Compiles the modules named in a list file. Compila loads configuration and reads the list's
 * first line, which fixes the list version, the float format and which call-definition file fills
 * the function table. It then compiles each named module into an OBJ, a ._db and a .dbg file,
 * setting the task fields before each call to Compila1. Compila1 reads one module's source between
 * BEGIN CODE and END CODE, splicing in lines from a temporary file whenever NormalFile is cleared,
 * and passes each line to CercaPrimoOp. ContrEspr and ContrIfDef test #IF and #IFDEF conditions
 * against DefineArea.
 */
using System;
using System.IO;
using EvvaTo.Utility;
using EldeTro.Utils;

namespace EvvaTo.Compilers.ELSAVIA
{
    public partial class ElsaviaCompNet
    {
        /// <summary>
        /// Runs the whole build. It stops early with LastError set when configuration loading
        /// fails, when the list file cannot be opened (LastError 2) or when the call file cannot be
        /// opened (LastError 1). Otherwise it loops over every module line in the list.
        /// </summary>
        public void Compila()
        {
     
            int IndiceMain;
            string NomeOBJ = string.Empty;
            string app = string.Empty;
            string NomeFileDbg = string.Empty;
            string stringaDaElaborare = string.Empty;
            int p;
            string NomeCfgIni = string.Empty;
            string StrNomeDbg;
            string ByteExit = string.Empty;
            int TempFuncValue = 0;
            StreamReader Stream1_;

            // Each configuration load can set LastError, so the method returns before any output
            // file is created.
            Initialize();
            LoadCfgDbgIni();
            if (LastError != 0) return;
            LoadMemCfg();
            if (LastError != 0) return;

            StrNomeDbg = ApplicationPath + NAME_LIST_CMD;
            InitVar();
            // Both export writers live in ApplicationPath and are opened once for the whole run.
            // This method does not close them.
            BuilderUtils.sprintf(ref app, "{0}_exportfunction.exp", ApplicationPath);
            ExpFunc = new StreamWriter(app);
            BuilderUtils.sprintf(ref app, "{0}_exportvar.exp", ApplicationPath);
            ExpVar = new StreamWriter(app);

            NomeCfgIni = ElsaViaSystemPath;

            IndiceMain = 0;
            LivelloCompila = 4;

            try
            {
                // A missing list file raises warning ISTR_PLC_NE and LastError 2, which keeps it
                // apart from the missing call file case (LastError 1).
                Stream1_ = new StreamReader(StrNomeDbg);
            }
            catch
            {
                ByteExit = SyntaxError[ISTR_PLC_NE];
                AddWarning(ISTR_PLC_NE, ByteExit);
                LastError = 2;
                return;
            }

            //listcmd 2.10 su 1a riga
            StrNomeDbg = Stream1_.ReadLine();
            p = BuilderUtils.InStr(0, StrNomeDbg, " USE_FULL_DEBUG ");
            if (p > 0) UseDebug = true;
            // parametro di compilazione in vs che distingue debug da rilascio finale
            // in questo caso utilizzo sempre il full debug
            UseDebug = true;
            // VersListCmd is taken from the first line at the "v." marker. The branches below use
            // it to pick the float length, the float conversion and the default call file.
            p = BuilderUtils.InStr(0, StrNomeDbg, "v.");
            StrNomeDbg = StrNomeDbg.Substring(0, p + 2);
            VersListCmd = ValueConverter.Val(StrNomeDbg.Substring(p + 1));
            // The version tests are independent ifs. A version outside 1 to 4 appends no file
            // name, so NomeCfgIni stays the bare system path.
            if (VersListCmd <= 2)
            {
                // In every version branch, a non-empty _cfgFile.IfsCallFile replaces the version's
                // default call file name.
                if(string.IsNullOrEmpty(_cfgFile.IfsCallFile))
                    NomeCfgIni += NAME_IFS_CALL;
                else
                    NomeCfgIni += _cfgFile.IfsCallFile;
                
                // Lists up to version 2 use 6-byte floats and reset TipoNg to 0. Versions 3 and 4
                // use 8-byte floats and set Is32Bit.
                LenFloat = 6;
                ChangeFloat16();
                TipoNg = 0;
            }

            if (VersListCmd==3)
            {
                LenFloat = 8;
                if(string.IsNullOrEmpty(_cfgFile.IfsCallFile))
                    NomeCfgIni += NAME_IFS_CALL_WE;
                else
                    NomeCfgIni += _cfgFile.IfsCallFile;
                
                ChangeFloat();
                Is32Bit = true;
            }
            
            if (VersListCmd == 4)
            {
                LenFloat = 8;
                if (string.IsNullOrEmpty(_cfgFile.IfsCallFile))
                {
                    // For version 4 the default file depends on TipoNg as it already stands. If
                    // TipoNg is neither 1 nor 2, no file name is appended.
                    if (TipoNg == 1)
                        NomeCfgIni += NAME_IFS_CALL_35;
                    
                    if (TipoNg == 2)
                        NomeCfgIni += NAME_IFS_CALL_13;
                    
                }
                else
                    NomeCfgIni += _cfgFile.IfsCallFile;
                
                ChangeFloat32();
                Is32Bit = true;
            }
            
            Nfunc = 0;
            // Stream1 is closed and nulled first so that the null test after the open reflects
            // only this attempt.
            if (Stream1 != null)
            {
                Stream1.Close();
                Stream1 = null;
            }

            try
            {
                Stream1 = new StreamReader(NomeCfgIni);
            }
            catch
            {
            }

            if (Stream1 == null)
            {
                // Error 50 carries the attempted path in parentheses so the missing file can be
                // identified.
                ByteExit = SyntaxError[50] + "(" + NomeCfgIni + ")";
                AddWarning(50, ByteExit);
                LastError = 1;
                return;
            }

            // Every TabFunc slot gets a fresh struct before SettaFunc fills the table. With Nfunc
            // reset to 0 above, nothing from an earlier run survives.
            for (int i = 0; i < MAX_STRU_FUNC; i++)
            {
                TabFunc[i] = new ElsaviaCompNetStruFunc();
            }

            while (true)
            {
                StrNomeDbg = Stream1.ReadLine();
                if (StrNomeDbg == null)
                    break;
                // Each line of the call file, up to end of file, is passed to SettaFunc with 0.
                SettaFunc(StrNomeDbg, 0);
            }

            Stream1.Close();
            Stream1 = null;

            // set dei valori standard prima di compilare gli oggetti
            PrimaMain = 0;
            PuntVarMain = 0;
            AddrSaveVarMain = 0;

            while (true)
            {
                StrNomeDbg = Stream1_.ReadLine();
                if (StrNomeDbg == null)
                {
                    break;
                }

                // Lines containing " COD" are skipped. Any other line names a module by its text
                // before the first space, so "pagina1 x" compiles "pagina1".
                p = BuilderUtils.InStr(0, StrNomeDbg, " COD");
                if (p == -1)
                {
                    p = BuilderUtils.InStr(0, StrNomeDbg, " ");
                    if (p != -1)
                        StrNomeDbg = StrNomeDbg.Split(' ')[0];

                    _verb.SetMessage("\nBuild " + StrNomeDbg + " module...");

                    // Lists below version 2 map taskplc to task 0, pagina0 to task 1 and any other
                    // name to task 2. From version 2 on, pagina0 is the slow task 1, pagina1 is
                    // task 2 and any other name is task 3.
                    if (VersListCmd < 2)
                    {
                        // setto il nome della variabile che compila il task dovuto alla gestione errori
                        if (StrNomeDbg == "taskplc")
                        {
                            IsPlcFile = true;
                            CountTask = 0;
                            BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASKPLC_TEMP_STRU");
                        }
                        else
                        {
                            IsPlcFile = false;
                            if (StrNomeDbg == "pagina0")
                            {
                                BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASK0_TEMP_STRU");
                                CountTask = 1;
                            }
                            else
                            {
                                BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASK1_TEMP_STRU");
                                CountTask = 2;
                            }
                        }
                    }
                    else
                    {
                        // setto il nome della variabile che compila il task dovuto alla gestione errori
                        // dove lo slow le pagine 1 e 2 vengono compilate nello stesso modo
                        if (StrNomeDbg == "taskplc")
                        {
                            IsPlcFile = true;
                            CountTask = 0;
                            BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASKPLC_TEMP_STRU");
                        }
                        else
                        {
                            if (StrNomeDbg == "pagina0")
                            {
                                // slow
                                IsPlcFile = false;
                                CountTask = 1;
                                BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASKSLOW_TEMP_STRU");
                            }
                            else
                            {
                                IsPlcFile = false;
                                if (StrNomeDbg == "pagina1")
                                {
                                    BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASK0_TEMP_STRU");
                                    CountTask = 2;
                                }
                                else
                                {
                                    BuilderUtils.sprintf(ref TempNomeVarStru, "_?TASK1_TEMP_STRU");
                                    CountTask = 3;
                                }
                            }
                        }
                    }

                    // The module's file names are all built from ApplicationPath plus the module
                    // name. For "pagina1" these are pagina1.pre, pagina1.OBJ, pagina1.dbg and the
                    // pagina1._db written here.
                    BuilderUtils.sprintf(ref FileDaCompilare, "{0}{1}.pre", ApplicationPath, StrNomeDbg);
                    BuilderUtils.sprintf(ref NomeOBJ, "{0}{1}.OBJ", ApplicationPath, StrNomeDbg);
                    BuilderUtils.sprintf(ref NomeFileDbg, "{0}{1}.dbg", ApplicationPath, StrNomeDbg);

                    BuilderUtils.sprintf(ref app, "{0}{1}._db", ApplicationPath, StrNomeDbg);
                    // The ._db file gets an empty struct section and an open var section. Anything
                    // written to _dbg during Compila1 therefore lands before the #END VAR added
                    // afterwards.
                    _dbg = new StreamWriter(app);
                    BuilderUtils.fprintf(_dbg, "#BEGIN STRUCT\n");
                    BuilderUtils.fprintf(_dbg, "#END STRUCT\n");
                    BuilderUtils.fprintf(_dbg, "#BEGIN VAR\n");

                    Stream101 = new StreamWriter(NomeOBJ);
                    BuilderUtils.sprintf(ref stringaDaElaborare, "{0}error{1}.err", ApplicationPath, IndiceMain);

                    // Compila1 relies on FileDaCompilare, Stream101, _dbg, TempNomeVarStru,
                    // IsPlcFile and CountTask all being set above.
                    Compila1();

                    PrimaMain++;
                    Stream101.Flush();
                    // The OBJ and ._db writers are flushed and closed before OttLevel2 and
                    // CreaDebug are given the OBJ and .dbg names.
                    Stream101.Close();

                    BuilderUtils.fprintf(_dbg, "#END VAR\n");
                    _dbg.Flush();
                    _dbg.Close();

                    OttLevel2(NomeOBJ);
                    CreaDebug(NomeFileDbg);
                    // Nfunc is saved after one task and restored after the next. With version 2 or
                    // later, if Nfunc is 40 after the task 2 module and 55 after the task 3
                    // module, it goes back to 40 for the following module. If no earlier task
                    // saved a value, the restore sets Nfunc to 0.
                    if (VersListCmd < 2)
                    {
                        if (CountTask == 1)
                            TempFuncValue = Nfunc;

                        if (CountTask == 2)
                            Nfunc = TempFuncValue;
                    }
                    else
                    {
                        // salvo il valore che mi serve per le pagine 1 e 2 dello slow
                        // che hanno le funzioni in comune
                        if (CountTask == 2)
                            TempFuncValue = Nfunc;

                        if (CountTask == 3)
                            Nfunc = TempFuncValue;
                    }

                    // IndiceMain counts handled modules and numbers the error file name built for
                    // each module.
                    IndiceMain++;
                    _verb.SetMessage("Terminated");
                }
            }

            // After the last list line the list file is closed, then killfile runs.
            Stream1_.Close();
            killfile();
            _verb.SetMessage("\n");
        }

        /// <summary>
        /// Compiles the module whose preset and source handling the caller has prepared. It returns
        /// early if PresetVar or PresetFile sets LastError or ErrorPresetVF.
        /// </summary>
        private void Compila1()
        {

            sbyte res;
            string StrNomeDbg;
            int LineaTemp = 0;

            // Clears per-module state so flags from the previous module do not carry over.
            PcastFloat = false;
            InitVar();
            LastElement = 0;

            // compilo la preset delle variabili
            PresetVar();
            if (LastError != 0) return;
            if (ErrorPresetVF != 0) return;

            // compilo l'asm delle funzioni machine
            PresetFile();
            if (LastError != 0) return;
            if (ErrorPresetVF != 0) return;

            Sost_Define = 0;
            // property
            EnableProperty = true;

            res = 0;
            LineC = 1;
            ContrOggetto = 0;
            StreamTemp1 = null;

            sbyte ifDef = 0;

            while (true)
            {
                IsAddr = 0;
                // When NormalFile is cleared, lines come from cptem.$$$ until it is exhausted.
                // LineC is saved on entry and restored on exit, so spliced lines do not shift the
                // main source's line numbers.
                if (!NormalFile)
                {
                    StreamTemp1 = new StreamReader(GetFilePath("cptem.$$$"));
                    NormalFile = true;
                    LineaTemp = LineC;
                }

                if (StreamTemp1 != null)
                {
                    StrNomeDbg = StreamTemp1.ReadLine();
                    if (StrNomeDbg == null)
                    {
                        LineC = LineaTemp;
                        StreamTemp1.Close();
                        StreamTemp1 = null;
                        continue;
                    }
                }
                else
                {
                    // Compila nulls Stream1 after reading the call file, so it must have been
                    // reopened on the module source before this read.
                    StrNomeDbg = Stream1.ReadLine();
                    if (StrNomeDbg == null)
                        break;
                }

                // "END CODE" ends the scan even if "BEGIN CODE" was never seen.
                if (StrNomeDbg == "END CODE")
                    break;

                // res stays 0 until the "BEGIN CODE" line. Lines before it, including the marker
                // itself, are only checked for the marker.
                if (res != 0)
                {
                    // Empty lines do not advance LineC. Non-empty lines always do, even when
                    // comment removal leaves nothing to compile.
                    if (!string.IsNullOrEmpty(StrNomeDbg))
                    {
                        VarStep = 0;
                        
                        // PrendiNlinea moves the source line number into NlineaReal and rewrites
                        // StrNomeDbg. EliminaCommento then strips the comment.
                        PrendiNlinea(StrNomeDbg, ref NlineaReal, ref StrNomeDbg);
                        EliminaCommento(StrNomeDbg, ref StrNomeDbg);

                        if (string.IsNullOrEmpty(StrNomeDbg) || ifDef == 1)
                        {
                            LineC++;
                        }
                        else
                        {
                            CercaPrimoOp(StrNomeDbg);
                            LineC++;
                        }
                    }
                }
                else
                {
                    if (StrNomeDbg == "BEGIN CODE")
                    {
                        res = 1;
                    }
                }
            }


            // A non-zero CompFunc at the end means a function is still open. The error is reported
            // at UltimaNlinea and UltimaFunc.
            if (CompFunc != 0)
            {
                ErrorRaise(SyntaxError[ISTR_PLC_RES], UltimaNlinea, UltimaFunc, ISTR_PLC_RES);
                AddError();
            }
        }

         /// <summary>
         /// Evaluates a #IF condition and returns 1 for true or 0 for false. The checks run in a
         /// fixed order: a single '=', then "&lt;&gt;", then "&gt;", then "&lt;", then a bare
         /// value.
         /// </summary>
         sbyte ContrEspr(string Lint)
                {
                    // Every "#IF" occurrence is removed, not just a leading one.
                    string input = Lint.Replace("#IF", "").Trim();
            
                    // Gestione di operatore di uguaglianza =
                    string[] equalParts = input.Split('=');
            
                    if (equalParts.Length == 0)
                    {
                        return 0; // Espressione non valida
                    }
            
                    // The left side takes the Alias of the first DefineArea entry whose Nome
                    // matches; the right side is not looked up. With a define MODEL aliased to X5,
                    // "#IF MODEL = X5" returns 1.
                    if (equalParts.Length == 2)
                    {
                        // Confronto con uguaglianza
                        string leftPart = equalParts[0].Trim();
                
                        // Ricerca nell'array DEFINE_AREA
                        foreach (ElsaviaCompNetStruDefine define in DefineArea)
                        {
                            if (define.Nome == leftPart)
                            {
                                leftPart = define.Alias;
                                break;
                            }
                        }
                
                        string rightPart = equalParts[1].Trim();
                
                        if (leftPart == rightPart)
                        {
                            return 1; // Vero
                        }
                        else
                        {
                            return 0; // Falso
                        }
                    }
            
                    // Gestione di altri operatori di confronto (<>, <, >)
                    if (input.Contains("<>"))
                    {
                        // Here both sides are trimmed and compared as text without define
                        // lookup, so "A <> A" is false.
                        int index = input.IndexOf("<>");
                        string leftPart = input.Substring(0, index).Trim();
                        string rightPart = input.Substring(index + 2).Trim();
                
                        if (leftPart != rightPart)
                        {
                            return 1; // Vero
                        }
                        else
                        {
                            return 0; // Falso
                        }
                    }
            
                    // Reached only with no '=' and no "<>". Both sides must parse as integers,
                    // otherwise the result is 0. "#IF 5 > 3" gives 1 and "#IF A > 3" gives 0.
                    if (input.Contains(">"))
                    {
                        int index = input.IndexOf(">");
                        string leftPart = input.Substring(0, index);
                        string rightPart = input.Substring(index + 1);
                
                        try
                        {
                            int leftValue = Convert.ToInt32(leftPart.Trim());
                            int rightValue = Convert.ToInt32(rightPart.Trim());
                    
                            if (leftValue > rightValue)
                            {
                                return 1; // Vero
                            }
                            else
                            {
                                return 0; // Falso
                            }
                        }
                        catch (Exception)
                        {
                        }
                        return 0;
                    }

                    // Works like the ">" case: "#IF 2 < 7" gives 1, and a non-integer side gives
                    // 0.
                    if (input.Contains("<"))
                    {
                        int index = input.IndexOf("<");
                        string leftPart = input.Substring(0, index);
                        string rightPart = input.Substring(index + 1);

                        try
                        {
                            int leftValue = Convert.ToInt32(leftPart.Trim());
                            int rightValue = Convert.ToInt32(rightPart.Trim());

                            if (leftValue < rightValue)
                            {
                                return 1; // Vero
                            }
                            else
                            {
                                return 0; // Falso
                            }
                        }
                        catch (Exception)
                        {
                        }
                
                        return 0;
                    }
            
                    // Se l'espressione non contiene operatori di confronto, assumiamo che sia una variabile booleana
                    // o un'espressione che restituisce un valore booleano
                    bool isNegated = false;
            
                    // With no operator, only a '!' at the very start of the trimmed text negates.
                    // All '!' are then removed and the rest compared to "0" without any define
                    // lookup, so "#IF 0" gives 0, "#IF !0" gives 1 and "#IF FOO" gives 1.
                    if (equalParts[0].IndexOf('!') == 0)
                    {
                        isNegated = true;
                    }
            
                    // il valore "0" è falso, qualsiasi altro valore è vero; "!" inverte il risultato
                    if (equalParts[0].Replace("!", "") == "0")
                    {
                        if (isNegated)
                        {
                            return 1; // Vero
                        }
                        else
                        {
                            return 0; // Falso
                        }
                    }
                    else
                    {
                        if (isNegated)
                        {
                            return 0; // Falso
                        }
                        else
                        {
                            return 1; // Vero
                        }
                    }
        }
        
        /// <summary>
        /// Returns true only when the first token is #IFDEF in any letter case and the second token
        /// exactly matches the Nome of a DefineArea entry.
        /// </summary>
        bool ContrIfDef(string Lint)
        {
            // The split is on single spaces, so a leading space or a double space shifts the
            // tokens. For example, " #IFDEF X" has an empty first token and returns false.
            string[] parts = Lint.Split(' ');
            
            if (parts.Length < 2)
            {
                return false;
            }
            
            string c = parts[0].Trim().ToUpper();
            string e = parts[1].Trim();
            
            if (string.IsNullOrEmpty(c))
            {
                return false;
            }
            
            if (c != "#IFDEF")
            {
                return false;
            }
            
            foreach (var define in DefineArea)
            {
                if (define.Nome == e)
                {
                    return true;
                }
            }
            
            return false;
        }
    }
}
