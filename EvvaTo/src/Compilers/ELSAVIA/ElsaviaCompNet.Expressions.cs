/*
 * Turns source expressions and declaration sections into instruction text. insert_operator is the
 * per-token step of an operator-precedence parser. Variables become PUSH-style instructions
 * through InsertBox. A placeholder value, the operator and its arity flag go onto three parallel
 * stacks, which are reduced using priority_matrix. PresetVar reads the declaration sections of
 * FileDaCompilare in a fixed order and registers defines, objects, structures and variables.
 * SostituteDefine writes a copy of the code section with defines and sizes expanded, while
 * PrendiExpFor and SettaFunc parse FOR headers and function-table lines. The stack pointers, error
 * state and variable tables are instance fields shared by all of these methods.
 */
using System;

namespace EvvaTo.Compilers.ELSAVIA
{
    public partial class ElsaviaCompNet
    {
    /// <summary>
    /// Operator index of the previous token, reset to 0 whenever a value is pushed; insert_operator
    /// raises error 12 when index 2 follows index 8.
    /// </summary>
    private sbyte LastElement;

    private int LastError;

    private sbyte ErrorPresetVF;

    private sbyte ContrOggetto;

    private sbyte IsAddr;

    private sbyte IsArray;

    private int PuntVarMain;

    private sbyte PrimaMain;

    /// <summary>
    /// Value of Nvar at which PresetVar replays the SaveVarMain lines inside VAR GEN; it is
    /// recorded after that section only while PrimaMain is below 3.
    /// </summary>
    private int AddrSaveVarMain;

    private int Define_Ctrl;

    private sbyte FlagU;

    private sbyte VarStep;

    private int Nlinea;

    /// <summary>
    /// All three stack pointers are 1-based: slot 0 is never written, 0 means empty, and the first
    /// push stores at index 1 (pointer 0 becomes 1).
    /// </summary>
    private int PuntInStackUnary;

    private int PuntInStackOperator;

    private int PuntInStackValue;

    /// <summary>
    /// Set to 1 after an operator is pushed and 0 after a value is pushed.
    /// </summary>
    private sbyte last_is_operator;

    private int PuntGetVarObj;

    private int PuntLetVarObj;

    private int PuntFor;

    private sbyte Sost_Define;

    private int Nvar;

    private int NlineaReal;

    private int Nfunc;

    private int PuntDefine;

    private sbyte UnSoloValue;

    private sbyte Epunt;

    /// <summary>
    /// Number of pending entries in StruEpunt that Scarica flushes to the output.
    /// </summary>
    private int PEpunt;

    private int VarCondivise;

    private bool UseDelegate;

    private bool CriptCode;

    private System.IO.StreamReader Stream1;

    /// <summary>
    /// Indexed by operator_index; the text is searched for "UNARIO" and "BINARIO" to decide which
    /// arities are allowed, and an empty entry forces binary use.
    /// </summary>
    public static string[] operator_property;

    /// <summary>
    /// Indexed by a variable's Tipo or TipoOrg; its Code and Tipo text are written as the second
    /// and third operands of the emitted PUSH-family instructions.
    /// </summary>
    public static ElsaviaCompNetSvar1[] TipiVar;

    /// <summary>
    /// Indexed by the operator_index of the stacked operator and of the incoming one: 1 means
    /// reduce the stacked operator, -1 means stop and drop the incoming element, and any other
    /// value means push the stacked one back and stop.
    /// </summary>
    public static int[,] priority_matrix;

    /// <summary>
    /// Message table indexed by the same error number that is passed as the last argument of
    /// ErrorRaise.
    /// </summary>
    public static string[] SyntaxError;

    public const int ISTR_PLC_TON = 41;

    public const int ISTR_PLC_CMP = 49;

    private string[] SaveVarMain;

    private string[] operator_stack;

    private sbyte[] unary_stack;

    private double[] value_stack;

    private string StrBox;

    /// <summary>
    /// FOR-loop records indexed by PuntFor; PrendiExpFor fills Nstep with the statement that
    /// advances the loop variable.
    /// </summary>
    private ElsaviaCompNetStruFor[] ListFor;

    /// <summary>
    /// PrendiExpFor stores the "var = start" text here, the limit in StrFor2 and the "STEP n" text
    /// in StrFor3.
    /// </summary>
    private string StrFor1;

    private string StrFor2;

    private string StrFor3;

    private ElsaviaCompNetSvar[] ListVar;

    private string FileLst;

    private ElsaviaCompNetStruFunc[] TabFunc;

    private string FileDaCompilare;

    private string[] StruEpunt;

    /// <summary>
    /// Handles one token. It returns true when the token ended in an error (usually raised through
    /// ErrorRaise) and false otherwise. Scalar variables, and any variable when IsAddr is 1, emit
    /// an instruction and push a placeholder 1.0 onto the value stack. Math-function names and
    /// array names fall through and are treated as unary operators. Operators first reduce stacked
    /// operators of higher priority, then are pushed together with their arity flag.
    /// </summary>
    private bool insert_operator(string element, sbyte unary)
    {
        string op = string.Empty;
        string leftOp = string.Empty;
        string rightOp = string.Empty;
        sbyte popUnary = 0;
        int opIndex;
        int priority;
        double value;
        double rightValue;
        double result;
        int varIndex;
        string getCode = string.Empty;
        string code = string.Empty;
        // Blank tokens return false without touching the stacks or LastElement.
        element = element.Trim();
        if (string.IsNullOrEmpty(element))
        {
            return false;
        }
        bool isUnary;
        bool isBinary;
        bool pushElement = true;
        opIndex = operator_index(element);
        if (opIndex == 3 && VarStep == 1)
        {
            VarStep = 2;
        }

        if (LastElement == 8 && opIndex == 2)
        {
            ErrorRaise(SyntaxError[12], NlineaReal, "", 12);
            return true;
        }

        // Recorded before the operand checks, so a failing operand still updates LastElement.
        LastElement = (sbyte)opIndex;
        if (opIndex == 0)
        {
            if (ContrFunMat(element) == 0)
            {
                varIndex = ContrVar(element);
                // ContrVar returns -1 for an unknown name, which raises error 4; any other
                // negative result returns true with no error of its own.
                if (varIndex < 0)
                {
                    if (varIndex == -1)
                    {
                        if (Sost_Define == 0)
                        {
                            Define_Ctrl = 0;
                        }

                        ErrorRaise(SyntaxError[4], NlineaReal, element, 4);
                        return true;
                    }

                    return true;
                }

                // When UseDelegate is pending and the token is not an address-of, only a variable
                // flagged Delegate is accepted; acceptance clears the flag so it applies to a
                // single operand.
                if (UseDelegate && IsAddr != 1)
                {
                    if (!ListVar[varIndex].Delegate)
                    {
                        ErrorRaise(SyntaxError[41], NlineaReal, element, 41);
                        return true;
                    }

                    UseDelegate = false;
                }

                if (ListVar[varIndex].Vettore == 0 || IsAddr == 1)
                {
                    // The value stack only tracks operand positions for the reductions below, so a
                    // fixed placeholder is pushed and the real access is emitted as code.
                    insert_value(1.0);
                    Define_Ctrl = -1;
                    if (ListVar[varIndex].Tipo != 8)
                    {
                        if (ListVar[varIndex].Tipo == 9 || ListVar[varIndex].Tipo == 53)
                        {
                            if (Epunt == 0)
                            {
                                // With Epunt at 0 these types are pushed with a fixed LONG width;
                                // inside an Epunt expression PUSX uses the declared TipoDef
                                // instead.
                                EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSH @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, "LONG");
                            }
                            else
                            {
                                EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSX @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, ListVar[varIndex].TipoDef);
                                if ("FLOAT" == ListVar[varIndex].TipoDef && EvvaTo.Utility.BuilderUtils.StrNcmp(StrBox, "PROP", 0))
                                {
                                    ContrInt32Float(varIndex, 1);
                                }
                            }

                            InsertBox(code);
                            return false;
                        }

                        if (ContrOggetto == 0)
                        {
                            // An object variable may need getter code first; when CercaVarObjGet
                            // returns text it is emitted before the push itself.
                            CercaVarObjGet(element, ref getCode);
                            if (getCode != "")
                            {
                                InsertBox(getCode);
                                EvvaTo.Utility.BuilderUtils.sprintf(ref code, (IsAddr != 0 ? "PUSP" : "PUSH") + " @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, TipiVar[(int)ListVar[varIndex].Tipo].Tipo);
                                // IsAddr applies to one operand only, so it is cleared right after
                                // PUSP or PUSH is emitted.
                                IsAddr = 0;
                                InsertBox(code);
                            }
                            else
                            {
                                if (IsAddr != 0)
                                {
                                    EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSP @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, TipiVar[(int)ListVar[varIndex].Tipo].Tipo);
                                }
                                else
                                {
                                    EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSH @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, TipiVar[(int)ListVar[varIndex].Tipo].Tipo);
                                }

                                IsAddr = 0;
                                InsertBox(code);
                            }
                        }
                        else
                        {
                            if (IsAddr != 0)
                            {
                                EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSP @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, TipiVar[(int)ListVar[varIndex].Tipo].Tipo);
                            }
                            else
                            {
                                EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSH @ {0},{1},{2}", ListVar[varIndex].Addr, TipiVar[(int)ListVar[varIndex].Tipo].Code, TipiVar[(int)ListVar[varIndex].Tipo].Tipo);
                            }

                            IsAddr = 0;
                            InsertBox(code);
                        }
                    }
                    else
                    {
                        // Type 8 variables are pushed with PUSB, using the address, the bit
                        // position and the Code/Tipo of the underlying TipoOrg.
                        EvvaTo.Utility.BuilderUtils.sprintf(ref code, "PUSB @ {0},{1},{2},{3}", ListVar[varIndex].Addr, ListVar[varIndex].BitOrg, TipiVar[(int)ListVar[varIndex].TipoOrg].Code, TipiVar[(int)ListVar[varIndex].TipoOrg].Tipo);
                        InsertBox(code);
                    }

                    return false;
                }

                // An array named without an index or pointer gets only a warning, then continues
                // below where it must be a unary operand.
                if (Epunt == 0 && IsArray == 0)
                {
                    WarningRaise("The Variable " + element + "should do reference at a pointer ()[] or at Index (n)...", NlineaReal, "");
                }
            }

            // Names that are not plain variables reach here and are accepted only in unary
            // position; in binary position they are error 12.
            if (unary == 0)
            {
                ErrorRaise(SyntaxError[12], NlineaReal, "", 12);
                return true;
            }
        }
        else if (operator_property[opIndex] == "")
        {
            unary = 0;
        }
        else
        {
            isUnary = (EvvaTo.Utility.BuilderUtils.InStr(0, operator_property[opIndex], "UNARIO") != -1);
            isBinary = (EvvaTo.Utility.BuilderUtils.InStr(0, operator_property[opIndex], "BINARIO") != -1);
            // Raises error 12 when the requested arity is not listed in the operator's property
            // text, e.g. a unary request on an entry containing only "BINARIO".
            if ((unary == 1 && (!isUnary)) || (!isBinary) && unary == 0)
            {
                ErrorRaise(SyntaxError[12], NlineaReal, "", 12);
                return true;
            }
        }

        while (true)
        {
            out_stack_operator(ref op);
            if (string.IsNullOrEmpty(op))
            {
                break;
            }

            out_stack_unary(ref popUnary);
            // Any unary entry on either side is looked up as "FUNZIONE UNARIA", so all unary uses
            // share one row and column of priority_matrix.
            if (popUnary != 0)
            {
                leftOp = "FUNZIONE UNARIA";
            }
            else
            {
                leftOp = op;
            }

            if (unary != 0)
            {
                rightOp = "FUNZIONE UNARIA";
            }
            else
            {
                rightOp = element;
            }

            priority = get_priority(leftOp, rightOp);
            if (priority == -1)
            {
                pushElement = false;
                break;
            }

            // The popped operator has lower or equal standing, so it and its arity flag are
            // restored and the incoming element goes on top of them.
            if (priority != 1)
            {
                in_stack_operator(op);
                in_stack_unary(popUnary);
                break;
            }

            // A binary reduction pops two values, right first then left. A unary reduction pops
            // only one, leaves the left value at 0.0 and tells get_result through FlagU. The
            // result replaces the popped values, e.g. two values in and one value out.
            rightValue = out_stack_value();
            value = 0.0;
            if (popUnary == 0)
            {
                FlagU = 0;
                value = out_stack_value();
            }
            else
            {
                FlagU = 1;
            }

            result = get_result(value, rightValue, op);
            insert_value(result);
        }

        // Skipped when the priority was -1, so that element is consumed without being stacked.
        if (pushElement)
        {
            in_stack_operator(element);
            in_stack_unary(unary);
            last_is_operator = 1;
        }

        return false;
    }

    /// <summary>
    /// Flushes the buffered StruEpunt entries, emitting slots 1 to PEpunt-1 first and slot 0 last
    /// (PEpunt 3 emits 1, 2, 0). It returns 1 without emitting when PEpunt is 1; Epunt is cleared
    /// in both cases.
    /// </summary>
    private int Scarica()
    {
        Epunt = 0;
        if (PEpunt == 1)
        {
            return 1;
        }

        for (int i = 1; i < PEpunt; i++)
        {
            InsertBox(StruEpunt[i]);
        }

        InsertBox(StruEpunt[0]);
        PEpunt = 0;
        return 0;
    }

    private void insert_value(double element)
    {
        in_stack_value(element);
        last_is_operator = 0;
        LastElement = 0;
    }

    private void out_stack_operator(ref string Rets)
    {
        if (PuntInStackOperator == 0)
        {
            Rets = string.Empty;
            return;
        }

        Rets = operator_stack[PuntInStackOperator--];
    }

    /// <summary>
    /// An empty stack returns 0.0 and sets UnSoloValue to 1 so callers can tell a missing operand
    /// from a real zero; any successful pop resets it to 0.
    /// </summary>
    private double out_stack_value()
    {
        UnSoloValue = 0;
        if (PuntInStackValue == 0)
        {
            UnSoloValue = 1;
            return 0.0;
        }

        return value_stack[PuntInStackValue--];
    }

    private void out_stack_unary(ref sbyte Rets)
    {
        if (PuntInStackUnary == 0)
        {
            Rets = 0;
            return;
        }

        Rets = unary_stack[PuntInStackUnary--];
    }

    private void in_stack_operator(string element)
    {
        PuntInStackOperator++;
        operator_stack[PuntInStackOperator] = element;
    }

    private void in_stack_unary(sbyte element)
    {
        PuntInStackUnary++;
        unary_stack[PuntInStackUnary] = element;
    }

    private void in_stack_value(double element)
    {
        PuntInStackValue++;
        value_stack[PuntInStackValue] = element;
    }

    /// <summary>
    /// Looks up the stacked operator as the row and the incoming element as the column; see
    /// priority_matrix for how the result is used.
    /// </summary>
    private int get_priority(string value1, string value2)
    {
        int index1 = operator_index(value1);
        int index2 = operator_index(value2);
        return priority_matrix[index1, index2];
    }

    /// <summary>
    /// Parses an uppercased "FOR var = start TO limit [STEP n]" header into StrFor1..3 and
    /// ListFor[PuntFor].Nstep. It returns 1 on success and 0 after raising an error.
    /// </summary>
    private int PrendiExpFor(string str, int Nlinea)
    {
        int pos;
        int eqPos;
        string stepValue = string.Empty;
        string varName = string.Empty;
        string line = str.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        stepValue = string.Empty;
        pos = EvvaTo.Utility.BuilderUtils.InStr(0, line, " ");
        int toPos = EvvaTo.Utility.BuilderUtils.InStr(pos + 1, line, " TO ");
        // A header without " TO ", or without "=" before it, is error 12.
        if (toPos == -1)
        {
            ErrorRaise(SyntaxError[12], NlineaReal, line, 12);
            return 0;
        }

        toPos++;
        EvvaTo.Utility.BuilderUtils.strncpy(ref StrFor1, line.Substring(pos), toPos - pos - 1);
        StrFor1 = StrFor1.Trim();
        eqPos = EvvaTo.Utility.BuilderUtils.InStr(0, StrFor1, "=");
        if (eqPos == -1)
        {
            ErrorRaise(SyntaxError[12], NlineaReal, line, 12);
            return 0;
        }

        EvvaTo.Utility.BuilderUtils.strncpy(ref varName, StrFor1, eqPos - 1);
        varName = varName.Trim();
        pos = EvvaTo.Utility.BuilderUtils.InStr(1, line, "STEP ");
        if (pos == -1)
        {
            // Without a STEP clause the step defaults to 1, and the limit is all the text after
            // TO.
            StrFor3 = "STEP1";
            StrFor2 = line.Substring(toPos + 2).Trim();
        }
        else
        {
            StrFor3 = line.Substring(pos - 1).Trim();
            EvvaTo.Utility.BuilderUtils.strncpy(ref StrFor2, line.Substring(toPos + 2), pos - toPos - 3);
            StrFor2 = StrFor2.Substring(0, pos - toPos - 3).Trim();
        }

        if (EvvaTo.Utility.BuilderUtils.IsNumeric(StrFor2))
        {
            ErrorRaise(SyntaxError[13], NlineaReal, line, 13);
            return 0;
        }

        pos = EvvaTo.Utility.BuilderUtils.InStr(0, StrFor3, "STEP");
        stepValue = StrFor3.Substring(pos + 3).Trim();
        if (stepValue == "1" || stepValue == "-1")
        {
            if (stepValue == "1")
            {
                EvvaTo.Utility.BuilderUtils.sprintf(ref ListFor[PuntFor].Nstep, "INC {0}", varName);
            }
            else
            {
                EvvaTo.Utility.BuilderUtils.sprintf(ref ListFor[PuntFor].Nstep, "DEC {0}", varName);
            }
        }
        else
        {
            EvvaTo.Utility.BuilderUtils.sprintf(ref ListFor[PuntFor].Nstep, "{0}={1}+{2}'code121$$$ {3}", varName, varName, stepValue, NlineaReal);
        }

        return 1;
    }

    /// <summary>
    /// Splits a line into its leading number token and the rest. The token's first character is
    /// skipped before conversion. With no space after it, the whole line is the number and Rets is
    /// empty.
    /// </summary>
    private void PrendiNlinea(string Lint, ref int Nlinear, ref string Rets)
    {
        int pos;
        string lineNumber = string.Empty;
        pos = EvvaTo.Utility.BuilderUtils.InStr(1, Lint, " ");
        if (pos == -1)
        {
            Nlinear = EldeTro.Utils.ValueConverter.Val(Lint.Substring(1));
            Rets = string.Empty;
            return;
        }

        EvvaTo.Utility.BuilderUtils.strncpy(ref lineNumber, Lint, pos);
        Rets = Lint.Substring(pos).Trim();
        Nlinear = EldeTro.Utils.ValueConverter.Val(lineNumber.Substring(1));
    }

    /// <summary>
    /// Makes one pass over FileDaCompilare and reads each BEGIN/END section in this fixed order:
    /// DEFINE, VAR OBJ, STRUCT, VAR SDO, VAR GEN, VAR VSD, VAR VCB, VAR STATIC_NEW, VAR BIT, VAR
    /// SYSTEM and VAR STATIC. Each loop keeps reading until its own END line, so sections must
    /// appear in this order. A missing file adds warning 49 and sets LastError to 3.
    /// </summary>
    private void PresetVar()
    {
        string line = string.Empty;
        PuntDefine = 0;
        ErrorPresetVF = 0;
        FileLst = FileDaCompilare;
        PuntGetVarObj = 0;
        PuntLetVarObj = 0;
        Nvar = 0;
        sbyte inSection = 0;
        if (!System.IO.File.Exists(FileLst))
        {
            string message = SyntaxError[49] + "(" + FileLst + ")";
            AddWarning(49, message);
            LastError = 3;
            return;
        }

        // A reader left open by an earlier run is closed before the file is reopened.
        if (Stream1 != null)
        {
            Stream1.Close();
            Stream1 = null;
        }

        Stream1 = new System.IO.StreamReader(FileLst);
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END DEFINE")
            {
                break;
            }

            // The BEGIN line is tested after the handler call, so the marker itself is never
            // passed on, and blank lines inside a section are skipped.
            if (inSection != 0 && line != "")
            {
                CercaDefine(line);
            }

            if (line == "BEGIN DEFINE")
            {
                inSection = 1;
            }
        }

        // Aliases are substituted once all defines are collected and before any variable section
        // is read.
        SostituteAlias();
        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR OBJ")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                InsertVarObj(line);
            }

            if (line == "BEGIN VAR OBJ")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END STRUCT")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                InsertStru(line);
            }

            if (line == "BEGIN STRUCT")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR SDO")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                CercaVarSdo(line);
            }

            if (line == "BEGIN VAR SDO")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        // Temporary variables are registered before the VAR GEN declarations, so they come ahead
        // of them in the variable table.
        AddVarTemp();
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR GEN")
            {
                break;
            }

            if (inSection != 0)
            {
                if (line != "")
                {
                    CercaVar(line);
                }

                // Checked after every line in the section, blank ones included; once Nvar reaches
                // AddrSaveVarMain the saved main-variable lines are declared at that point.
                if (PrimaMain > 0 && Nvar == AddrSaveVarMain)
                {
                    for (int i = 0; i < PuntVarMain; i++)
                    {
                        CercaVar(SaveVarMain[i]);
                    }
                }
            }

            if (line == "BEGIN VAR GEN")
            {
                inSection = 1;
            }
        }

        if (PrimaMain < 3)
        {
            AddrSaveVarMain = Nvar;
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR VSD")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                CercaVarVSD(line);
            }

            if (line == "BEGIN VAR VSD")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR VCB")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                CercaVarVcb(line);
            }

            if (line == "BEGIN VAR VCB")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR STATIC_NEW")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                CercaVarStatic(line);
            }

            if (line == "BEGIN VAR STATIC_NEW")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR BIT")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                // Bit variables are declared through CercaVarBit with the type value 8, which
                // insert_operator later emits as PUSB.
                CercaVarBit(ref line, 8);
            }

            if (line == "BEGIN VAR BIT")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR SYSTEM")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                CercaVarSystem(line);
            }

            if (line == "BEGIN VAR SYSTEM")
            {
                inSection = 1;
            }
        }

        inSection = 0;
        while ((line = Stream1.ReadLine()) != null)
        {
            if (IsCommentLine(ref line))
            {
                continue;
            }

            if (line == "END VAR STATIC")
            {
                break;
            }

            if (inSection != 0 && line != "")
            {
                CercaVarCondivisa(line);
            }

            if (line == "BEGIN VAR STATIC")
            {
                inSection = 1;
            }
        }

        Stream1.Close();
        Stream1 = null;
    }

    /// <summary>
    /// Marks an already declared variable as shared: the name is uppercased and cut before "(". A
    /// match sets its Prot flag and VarCondivise, and unknown names are ignored.
    /// </summary>
    private void CercaVarCondivisa(string str)
    {
        int parenPos;
        int varIndex;
        string name = str.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
        parenPos = EvvaTo.Utility.BuilderUtils.InStr(0, name, "(");
        if (parenPos != -1)
        {
            name = name.Substring(0, parenPos - 1);
        }

        name = name.Trim();
        varIndex = ContrVar(name);
        if (varIndex >= 0)
        {
            ListVar[varIndex].Prot = 1;
            VarCondivise = 1;
        }
    }

    /// <summary>
    /// Appends one function-table entry from a comma-separated line: name, address, return type,
    /// parameter count, then one type per parameter. An optional "@" part sets EscludiPlc and is
    /// cut off before the parameter types are read. Every non-empty line advances Nfunc, even when
    /// it is short.
    /// </summary>
    private void SettaFunc(string LineT, sbyte IsExternal)
    {
        int commaPos;
        int prevPos;
        int atPos;
        sbyte paramCount;
        string field = string.Empty;
        LineT = LineT.Trim();
        if (string.IsNullOrEmpty(LineT))
        {
            return;
        }

        commaPos = EvvaTo.Utility.BuilderUtils.InStr(0, LineT, ",");
        EvvaTo.Utility.BuilderUtils.strncpy(ref field, LineT, commaPos - 1);
        TabFunc[Nfunc].Nome = field;
        prevPos = EvvaTo.Utility.BuilderUtils.InStr(commaPos + 1, LineT, ",");
        EvvaTo.Utility.BuilderUtils.strncpy(ref field, LineT.Substring(commaPos), prevPos - commaPos - 1);
        TabFunc[Nfunc].Addr = EldeTro.Utils.ValueConverter.Val(field);
        TabFunc[Nfunc].IsExternal = IsExternal;
        commaPos = EvvaTo.Utility.BuilderUtils.InStr(prevPos + 1, LineT, ",");
        // With only three fields the entry ends after the return type and Npar is left unchanged.
        if (commaPos == -1)
        {
            field = LineT.Substring(prevPos);
            TabFunc[Nfunc].TipoReturn = (sbyte)EldeTro.Utils.ValueConverter.Val(field);
            Nfunc++;
            return;
        }

        EvvaTo.Utility.BuilderUtils.strncpy(ref field, LineT.Substring(prevPos), commaPos - prevPos - 1);
        TabFunc[Nfunc].TipoReturn = (sbyte)EldeTro.Utils.ValueConverter.Val(field);
        prevPos = EvvaTo.Utility.BuilderUtils.InStr(commaPos + 1, LineT, ",");
        // When no comma follows the count field, Npar becomes 0 whatever the count says.
        if (prevPos == -1)
        {
            TabFunc[Nfunc].Npar = 0;
            Nfunc++;
            return;
        }

        EvvaTo.Utility.BuilderUtils.strncpy(ref field, LineT.Substring(commaPos), prevPos - commaPos - 1);
        paramCount = (sbyte)EldeTro.Utils.ValueConverter.Val(field);
        TabFunc[Nfunc].Npar = paramCount;
        atPos = EvvaTo.Utility.BuilderUtils.InStr(prevPos, LineT, "@");
        TabFunc[Nfunc].EscludiPlc = 0;
        if (atPos != -1)
        {
            LineT = LineT.Substring(0, atPos - 1).Trim();
            TabFunc[Nfunc].EscludiPlc = 1;
        }

        for (int i = 0; i < paramCount; i++)
        {
            commaPos = EvvaTo.Utility.BuilderUtils.InStr(prevPos + 1, LineT, ",");
            if (commaPos == -1)
            {
                // The last parameter has no trailing comma, so the end of the line serves as its
                // delimiter.
                commaPos = LineT.Length + 1;
            }

            EvvaTo.Utility.BuilderUtils.strncpy(ref field, LineT.Substring(prevPos), commaPos - prevPos - 1);
            field = OnlyNumber(field);
            TabFunc[Nfunc].TipoPar[i] = (sbyte)EldeTro.Utils.ValueConverter.Val(field);
            prevPos = commaPos;
        }

        Nfunc++;
    }

    /// <summary>
    /// Keeps the leading run of digits and sign characters and stops at the first other character,
    /// e.g. "+12;x" gives "+12" and " 5" gives "".
    /// </summary>
    private string OnlyNumber(string Ft)
    {
        string result = "";
        for (int i = 0; i < Ft.Length; i++)
        {
            if (Ft[i] != '+' && Ft[i] != '-' && (Ft[i] < '0' || Ft[i] > '9'))
            {
                break;
            }

            result += Ft[i];
        }

        return result;
    }

    /// <summary>
    /// Copies FileDaCompilare into the temporary file code121_1.$$$, expanding defines and sizes
    /// only in lines after BEGIN CODE. Output stops once END CODE has been written. If either file
    /// cannot be opened, LastError is set to 3 and nothing is copied.
    /// </summary>
    private void SostituteDefine()
    {
        string sourcePath = string.Empty;
        string tempPath = string.Empty;
        string line = string.Empty;
        System.IO.StreamWriter streamWriter = null;
        System.IO.StreamReader streamReader = null;
        string key = string.Empty;
        sourcePath = FileDaCompilare;
        tempPath = GetFilePath("code121_1.$$$");
        try
        {
            streamReader = new System.IO.StreamReader(sourcePath);
        }
        catch
        {
            LastError = 3;
            return;
        }

        try
        {
            streamWriter = new System.IO.StreamWriter(tempPath);
        }
        catch
        {
            // The reader is already open at this point, so it is closed before returning.
            streamReader.Close();
            LastError = 3;
            return;
        }

        sbyte inCode = 0;
        while ((line = streamReader.ReadLine()) != null)
        {
            if (line == "END CODE")
            {
                EvvaTo.Utility.BuilderUtils.fprintf(streamWriter, "{0}\n", line);
                break;
            }

            // The hex markers are not copied: they are replaced by the comment lines '_s.... and
            // '_e...., and the key taken from the start marker decrypts every line until the end
            // marker.
            if (line.IndexOf("$$BEGIN_CODE_HEX") == 0)
            {
                key = EvvaTo.Utility.PxBuildCripter.ExtractStart(line);
                CriptCode = true;
                EvvaTo.Utility.BuilderUtils.fprintf(streamWriter, "{0}\n", "'_s....");
                continue;
            }

            if (line.IndexOf("$$END_CODE_HEX") == 0)
            {
                CriptCode = false;
                EvvaTo.Utility.BuilderUtils.fprintf(streamWriter, "{0}\n", "'_e....");
                continue;
            }

            if (CriptCode)
            {
                EvvaTo.Utility.PxBuildCripter.UnCript(line, key, ref line);
            }

            if (inCode != 0)
            {
                // DiscrDefine runs before DiscrSizeOf on the same line, so text produced by a
                // define expansion is also seen by the size pass.
                DiscrDefine(line, ref line);
            }

            if (inCode != 0)
            {
                DiscrSizeOf(line, ref line);
            }

            // Set after the processing above, so the BEGIN CODE line itself is written unchanged.
            if (line == "BEGIN CODE")
            {
                inCode = 1;
            }

            EvvaTo.Utility.BuilderUtils.fprintf(streamWriter, "{0}\n", line);
        }

        streamReader.Close();
        streamWriter.Flush();
        streamWriter.Close();
    }

    }
}
