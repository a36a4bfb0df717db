/*
 * Compiles the source one line at a time into the linker's textual object code. CercaPrimoOp
 * empties the box and passes the capitalised line to CompilaIstruzione, which dispatches on the
 * first word: block keywords and their closers, PLC_ commands, assignments and calls. Expressions
 * go through Tokenizza and CompilaTokens, which feed the precedence stacks through insert_operator
 * and insert_value, while get_result writes each operator. Open blocks stay on _blocchi from line
 * to line, so each closer must find a block of its kind on top, and ENDCODE reports whatever is
 * left. A function enters _funzioniUtente when its FUNCTION line compiles, so only later lines
 * recognise calls to it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using EvvaTo.Utility;

namespace EvvaTo.Compilers.ELSAVIA
{
    /// <summary>
    /// The statements of a code line and their object code: each statement is collected in the
    /// box (StrBox) and written to the .obj only when it compiled without errors.
    /// </summary>
    public partial class ElsaviaCompNet
    {
        /// <summary>
        /// One open IF, WHILE, DO, FOR or SELECT block with its labels and the line that opened
        /// it; a SELECT keeps its expression, which each CASE compares.
        /// </summary>
        private class Blocco
        {
            /// <summary>
            /// Kind of block (IF, WHILE, DO, FOR or SELECT); closers compare it with the kind they
            /// expect on top.
            /// </summary>
            public string Tipo;
            /// <summary>
            /// Loop top that LOOP, NEXT and a false UNTIL test jump back to; IF and SELECT leave it
            /// unset.
            /// </summary>
            public string LabelInizio;
            /// <summary>
            /// Target of the pending false test: for IF the next ELSEIF or ELSE branch, for SELECT
            /// the next CASE; null once that branch has been placed.
            /// </summary>
            public string LabelAltro;
            /// <summary>
            /// Label placed after the block, where loops exit and finished branches join.
            /// </summary>
            public string LabelFine;
            /// <summary>
            /// Text of the SELECT expression, pasted into every CASE comparison, so it is compiled
            /// again for each CASE.
            /// </summary>
            public string Selettore;
            /// <summary>
            /// Line number and source text saved by Apri, used by ENDCODE to report the block as
            /// unclosed.
            /// </summary>
            public int Nlinea;
            public string Linea;
        }

        /// <summary>
        /// Used as a stack: the last item is the innermost open block, and it persists across
        /// lines.
        /// </summary>
        private readonly List<Blocco> _blocchi = new List<Blocco>();
        /// <summary>
        /// A function of the source: its parameters (name and type) and the type it returns.
        /// One with parameters or a result has a frame: its parameters and result are local
        /// variables (area 9), the result in the lowest slot of the frame.
        /// </summary>
        private class Firma
        {
            /// <summary>
            /// Stays VOID when the signature has no AS clause.
            /// </summary>
            public string Ritorno = "VOID";
            /// <summary>
            /// Parameter names and their types, in parallel lists of equal length.
            /// </summary>
            public List<string> Nomi = new List<string>();
            public List<string> Tipi = new List<string>();
            /// <summary>
            /// Example: a function with no parameters and no AS clause has no frame and is compiled
            /// as a GOSUB routine.
            /// </summary>
            public bool Frame { get { return Nomi.Count > 0 || Ritorno != "VOID"; } }
        }

        /// <summary>
        /// Functions declared so far, by name; a later FUNCTION of the same name replaces the
        /// entry.
        /// </summary>
        private readonly Dictionary<string, Firma> _funzioniUtente = new Dictionary<string, Firma>();
        /// <summary>
        /// Signature of the function being compiled, null outside one; RETURN and ENDFUNCTION read
        /// it.
        /// </summary>
        private Firma _fnCorrente;
        /// <summary>
        /// Nvar before the function's locals were added; ENDFUNCTION restores it, which drops those
        /// locals.
        /// </summary>
        private int _nvarFunzione;
        /// <summary>
        /// The mode last written by Modo; CompilaChiamata restores it after the arguments switch
        /// modes.
        /// </summary>
        private string _modoEspr = "PROPL";

        /// <summary>
        /// These are compiled as unary operators: SIN(X) is SIN applied to the parenthesised
        /// operand that follows.
        /// </summary>
        private static readonly string[] _funMat = { "SIN", "COS", "TAN", "ASIN", "ACOS", "ATAN", "SQR" };

        /// <summary>
        /// Compiles one source line (without its line number and comment).
        /// </summary>
        private void CercaPrimoOp(string line)
        {
            // The box collects this line's code only; nothing from an earlier line may remain.
            StrBox = string.Empty;
            // Error count before the line: if it grows, the line's whole code is discarded.
            int errori = _errors.Count;
            try
            {
                // Maiuscolo upper-cases everything outside quotes so keywords and names match
                // whatever case was typed.
                CompilaIstruzione(Maiuscolo(line).Trim());
            }
            catch (Exception)
            {
                // A line that breaks the parsers is a syntax error of that line.
                Errore12(line);
            }
            // The statement reaches the .obj only if no error was added; with Stream101 null
            // nothing is written.
            if (_errors.Count == errori && Stream101 != null)
                Stream101.Write(StrBox);
            StrBox = string.Empty;
            // The evaluator's stacks are emptied so that an aborted expression leaves nothing for
            // the next line.
            PuntInStackOperator = 0;
            PuntInStackUnary = 0;
            PuntInStackValue = 0;
        }

        private void CompilaIstruzione(string riga)
        {
            // The first word is the keyword candidate and resto the rest of the line.
            string w = PrimaParola(riga);
            string resto = riga.Substring(w.Length).Trim();
            // END IF, END SELECT and END FUNCTION become ENDIF, ENDSELECT and ENDFUNCTION; a bare
            // END stays END.
            if (w == "END" && resto.Length > 0)
            {
                w = "END" + resto;
                resto = string.Empty;
            }
            // ELSE IF becomes ELSEIF; Substring(2) drops the two letters of IF.
            if (w == "ELSE" && PrimaParola(resto) == "IF")
            {
                w = "ELSEIF";
                resto = resto.Substring(2).Trim();
            }
            Blocco b;
            switch (w)
            {
                case "LABEL":
                    // LABEL, GOTO and GOSUB pass the rest of the line on as the label name,
                    // checking only that it is not empty.
                    if (resto.Length == 0) { Errore12(riga); return; }
                    InsertBox("LABEL " + resto);
                    return;
                case "GOTO":
                    if (resto.Length == 0) { Errore12(riga); return; }
                    InsertBox("JMP " + resto);
                    return;
                case "GOSUB":
                    if (resto.Length == 0) { Errore12(riga); return; }
                    InsertBox("GOSUB " + resto);
                    return;
                case "RETURN":
                    // Inside a function with a frame, RETURN names the result type; elsewhere it
                    // is a plain RETURN.
                    InsertBox(_fnCorrente != null && _fnCorrente.Frame ? "RETURN_FUNCTION " + _fnCorrente.Ritorno : "RETURN");
                    return;
                case "IF":
                    // Both labels exist before the condition, whose false jump goes to LabelAltro,
                    // the next branch.
                    b = new Blocco { Tipo = "IF", LabelAltro = NuovaLabel(), LabelFine = NuovaLabel() };
                    // When the condition fails to compile, the block is not opened, so the
                    // matching ENDIF later finds no IF on top.
                    if (!Condizione(TogliThen(resto), b.LabelAltro))
                        return;
                    Apri(b);
                    return;
                case "ELSEIF":
                    // ELSEIF ends the previous branch with a jump to the end, places its false
                    // label, and tests against a new one. Trace with IF A / ELSEIF B / ELSE /
                    // ENDIF and new labels $L1…: JMPF $L1; JMP $L2, LABEL $L1, JMPF $L3; JMP $L2,
                    // LABEL $L3; LABEL $L2.
                    b = BloccoAperto("IF");
                    if (b == null) return;
                    InsertBox("JMP " + b.LabelFine);
                    InsertBox("LABEL " + b.LabelAltro);
                    b.LabelAltro = NuovaLabel();
                    Condizione(TogliThen(resto), b.LabelAltro);
                    return;
                case "ELSE":
                    b = BloccoAperto("IF");
                    if (b == null) return;
                    InsertBox("JMP " + b.LabelFine);
                    InsertBox("LABEL " + b.LabelAltro);
                    // Null marks the false label as placed, so ENDIF must not place it again.
                    b.LabelAltro = null;
                    return;
                case "ENDIF":
                case "ENDSELECT":
                    b = BloccoAperto(w == "ENDIF" ? "IF" : "SELECT");
                    if (b == null) return;
                    // Without ELSE, the pending false label lands just before the end label; for
                    // SELECT it is the last CASE's test.
                    if (!string.IsNullOrEmpty(b.LabelAltro))
                        InsertBox("LABEL " + b.LabelAltro);
                    InsertBox("LABEL " + b.LabelFine);
                    _blocchi.Remove(b);
                    return;
                case "WHILE":
                    // The top label goes first so each pass repeats the test; a false test exits
                    // to LabelFine.
                    b = new Blocco { Tipo = "WHILE", LabelInizio = NuovaLabel(), LabelFine = NuovaLabel() };
                    InsertBox("LABEL " + b.LabelInizio);
                    if (!Condizione(resto, b.LabelFine))
                        return;
                    Apri(b);
                    return;
                case "DO":
                    // DO takes nothing after it; its condition, if any, belongs to LOOP.
                    if (resto.Length > 0) { Errore12(riga); return; }
                    b = new Blocco { Tipo = "DO", LabelInizio = NuovaLabel(), LabelFine = NuovaLabel() };
                    InsertBox("LABEL " + b.LabelInizio);
                    Apri(b);
                    return;
                case "LOOP":
                    // LOOP closes a WHILE; after DO it may carry WHILE or UNTIL and its condition.
                    b = BloccoAperto(_blocchi.Count > 0 && _blocchi[_blocchi.Count - 1].Tipo == "WHILE" ? "WHILE" : "DO");
                    if (b == null) return;
                    string parola = PrimaParola(resto);
                    // After WHILE, LOOP must be bare; after DO, any text must start with WHILE or
                    // UNTIL.
                    if (resto.Length > 0 && (b.Tipo == "WHILE" || parola != "WHILE" && parola != "UNTIL")) { Errore12(riga); return; }
                    if (parola.Length > 0)
                        Condizione(resto.Substring(parola.Length).Trim(), parola == "WHILE" ? b.LabelFine : b.LabelInizio);
                    // UNTIL already jumps back on false, so it needs no unconditional jump. Trace
                    // DO … LOOP UNTIL X: LABEL $L1, body, condition, JMPF $L1, LABEL $L2.
                    if (parola != "UNTIL")
                        InsertBox("JMP " + b.LabelInizio);
                    InsertBox("LABEL " + b.LabelFine);
                    _blocchi.Remove(b);
                    return;
                case "SELECT":
                    // A SELECT needs the expression its CASE lines compare.
                    if (resto.Length == 0) { Errore12(riga); return; }
                    // LabelAltro is the test of the next CASE: empty before the first, null after CASE ELSE.
                    Apri(new Blocco { Tipo = "SELECT", Selettore = resto, LabelAltro = string.Empty, LabelFine = NuovaLabel() });
                    return;
                case "CASE":
                    b = BloccoAperto("SELECT");
                    if (b == null) return;
                    // A CASE after CASE ELSE is an error.
                    if (b.LabelAltro == null) { Errore12(riga); return; }
                    // Before every CASE but the first, the previous case's body jumps to the end
                    // and its false label is placed here.
                    if (b.LabelAltro.Length > 0)
                    {
                        InsertBox("JMP " + b.LabelFine);
                        InsertBox("LABEL " + b.LabelAltro);
                    }
                    if (resto == "ELSE")
                    {
                        // CASE ELSE has no test: its body runs when every earlier test failed.
                        b.LabelAltro = null;
                        return;
                    }
                    b.LabelAltro = NuovaLabel();
                    string uguale = string.Empty;
                    // Each comma-separated value becomes one equality, joined with ||; SELECT N
                    // with CASE 1,3 tests (N) = (1) || (N) = (3).
                    foreach (string valore in resto.Split(','))
                        uguale += (uguale.Length > 0 ? " || " : "") + "(" + b.Selettore + ") = (" + valore + ")";
                    Condizione(uguale, b.LabelAltro);
                    return;
                case "ENDCODE":
                    // The blocks still open at the end of the code, each at the line that opened it.
                    foreach (Blocco aperto in _blocchi)
                    {
                        // LineaSorgente is switched to the text saved by Apri before each report.
                        LineaSorgente = aperto.Linea;
                        ErrorRaise(SyntaxError[9], aperto.Nlinea, aperto.Tipo, 9);
                    }
                    return;
                case "FOR":
                    CompilaFor(riga);
                    return;
                case "NEXT":
                    b = BloccoAperto("FOR");
                    if (b == null) return;
                    // PuntFor drops back to the entry of the FOR closed here; CompilaFor raised it
                    // when the loop opened.
                    PuntFor--;
                    string passo = ListFor[PuntFor].Nstep;
                    int commento = passo.IndexOf('\'');
                    // The step statement is compiled as a line of its own, with anything from a '
                    // on cut off.
                    CompilaIstruzione(commento >= 0 ? passo.Substring(0, commento) : passo);
                    // Jumps back to the top label, where the limit test runs again.
                    InsertBox("JMP " + b.LabelInizio);
                    InsertBox("LABEL " + b.LabelFine);
                    _blocchi.Remove(b);
                    return;
                case "INC":
                case "DEC":
                    int v = ContrVar(resto);
                    // INC and DEC need a declared variable and emit, e.g., "INC @
                    // address,area,type".
                    if (v < 0) { ErrorRaise(SyntaxError[4], NlineaReal, resto, 4); return; }
                    InsertBox(w + " @ " + Operando(v));
                    return;
                case "FUNCTION":
                    CompilaFunction(resto);
                    return;
                case "ENDFUNCTION":
                    // CompFunc 0 means no FUNCTION is open.
                    if (CompFunc == 0) { ErrorRaise(SyntaxError[10], NlineaReal, riga, 10); return; }
                    InsertBox(_fnCorrente.Frame ? "RETURN_FUNCTION " + _fnCorrente.Ritorno : "RETURN");
                    CompFunc = 0;
                    _fnCorrente = null;
                    // Restoring Nvar drops the parameters and result variable declared by
                    // CompilaFunction.
                    Nvar = _nvarFunzione;
                    return;
            }
            // Any word starting with PLC_ is a PLC command, whatever follows the prefix.
            if (w.StartsWith("PLC_"))
            {
                CompilaPlc(w, resto);
                return;
            }
            List<string> tok = Tokenizza(riga);
            if (tok == null || tok.Count == 0)
                return;
            // An assignment is a name followed by '=', or by '(' when the name is a declared
            // variable; this runs before the call checks, so such a variable wins over a function
            // of the same name.
            if (tok.Count >= 2 && IsNome(tok[0]) && (tok[1] == "=" || (tok[1] == "(" && ContrVar(tok[0]) >= 0)))
            {
                CompilaAssegnazione(tok);
                return;
            }
            // A target function called as a statement: the '(' after the name must close at the
            // last token, and the result is dropped.
            if (IsNome(tok[0]) && TrovaFunzione(tok[0]) >= 0 && tok.Count >= 3 && tok[1] == "(" && TrovaChiusa(tok, 1, tok.Count) == tok.Count - 1)
            {
                Modo(false);
                CompilaChiamata(tok, 0, false);
                return;
            }
            Firma firma;
            // Only functions declared on earlier lines are found here.
            if (IsNome(tok[0]) && _funzioniUtente.TryGetValue(tok[0], out firma) && firma.Frame && tok.Count >= 3 && tok[1] == "(" && TrovaChiusa(tok, 1, tok.Count) == tok.Count - 1)
            {
                Modo(false);
                CompilaChiamata(tok, 0, false);
                return;
            }
            // A routine without frame becomes a GOSUB, by bare name or as NAME(); the NAME() form
            // does not check that the name was declared.
            if (IsNome(tok[0]) && (tok.Count == 1 && _funzioniUtente.ContainsKey(tok[0]) || tok.Count == 3 && tok[1] == "(" && tok[2] == ")"))
            {
                InsertBox("GOSUB " + tok[0]);
                return;
            }
            Errore12(riga);
        }

        private void Errore12(string riga)
        {
            ErrorRaise(SyntaxError[12], NlineaReal, riga, 12);
        }

        private string NuovaLabel()
        {
            // NumLabel is raised before use, so when it starts at 0 the first label is $L1.
            NumLabel++;
            return "$L" + NumLabel.ToString(CultureInfo.InvariantCulture);
        }

        private void Apri(Blocco b)
        {
            // Saves the opening line and its text for ENDCODE.
            b.Nlinea = NlineaReal;
            b.Linea = LineaSorgente;
            _blocchi.Add(b);
        }

        /// <summary>
        /// The innermost open block, which must be of the given kind.
        /// </summary>
        private Blocco BloccoAperto(string tipo)
        {
            // Only the top block is checked: IF … WHILE … ENDIF raises error 10 and leaves both
            // blocks open.
            if (_blocchi.Count == 0 || _blocchi[_blocchi.Count - 1].Tipo != tipo)
            {
                ErrorRaise(SyntaxError[10], NlineaReal, tipo, 10);
                return null;
            }
            return _blocchi[_blocchi.Count - 1];
        }

        private static string TogliThen(string cond)
        {
            // Drops a trailing THEN that follows a space or ')': "A>1 THEN" gives "A>1", and
            // ")THEN" keeps its ')'.
            if (cond.EndsWith(" THEN") || cond.EndsWith(")THEN"))
                return cond.Substring(0, cond.Length - 4).Trim();
            return cond;
        }

        /// <summary>
        /// The condition, then a jump to the label when it is false.
        /// </summary>
        private bool Condizione(string expr, string labelFalso)
        {
            // On success the value is left for JMPF, which jumps when it is false.
            if (!Espressione(expr, false))
                return false;
            InsertBox("JMPF " + labelFalso);
            return true;
        }

        /// <summary>
        /// FOR v = a TO b [STEP s]: the start value, then the test at each iteration; NEXT does
        /// the step and jumps back.
        /// </summary>
        private void CompilaFor(string riga)
        {
            // PrendiExpFor fills StrFor1 (the assignment), StrFor2 (the limit) and StrFor3 (the
            // STEP part), as they are used below; 0 stops here.
            if (PrendiExpFor(riga, NlineaReal) == 0)
                return;
            List<string> tok = Tokenizza(StrFor1);
            if (tok == null || tok.Count < 3 || tok[1] != "=")
            {
                Errore12(riga);
                return;
            }
            if (!CompilaAssegnazione(tok))
                return;
            // The step text after the STEP keyword is only looked at to choose the direction of
            // the test.
            string passo = StrFor3.Substring(EvvaTo.Utility.BuilderUtils.InStr(0, StrFor3, "STEP") + 3).Trim();
            Blocco b = new Blocco { Tipo = "FOR", LabelInizio = NuovaLabel(), LabelFine = NuovaLabel() };
            InsertBox("LABEL " + b.LabelInizio);
            // A step written with a leading '-' counts down: FOR I = 10 TO 1 STEP -1 tests I >=
            // (1).
            string confronto = passo.StartsWith("-") ? " >= " : " <= ";
            // The limit is compiled into the test, so it is evaluated again on each pass.
            if (!Condizione(tok[0] + confronto + "(" + StrFor2 + ")", b.LabelFine))
                return;
            // PuntFor is raised only once the loop is open, matching the decrease in NEXT.
            PuntFor++;
            Apri(b);
        }

        /// <summary>
        /// FUNCTION name([par AS type, ...]) [AS type] ... ENDFUNCTION. Without parameters and
        /// result it is a routine called with GOSUB; otherwise it gets a frame (_$STACK_SIZE) and
        /// returns with RETURN_FUNCTION, and its name is the variable of the result.
        /// </summary>
        private void CompilaFunction(string resto)
        {
            Firma firma = LeggiFirma(resto);
            string nome = PrimaParola(resto);
            // A bad signature, or a FUNCTION inside another one, is an error.
            if (firma == null || CompFunc != 0)
            {
                Errore12(resto);
                return;
            }
            CompFunc = 1;
            UltimaFunc = nome;
            UltimaNlinea = NlineaReal;
            // The function is registered before its body, so calls inside the body already find
            // it.
            _funzioniUtente[nome] = firma;
            _fnCorrente = firma;
            _nvarFunzione = Nvar;
            // The label carries the function's name: GOSUB and CALL both jump to it.
            InsertBox("LABEL " + nome);
            if (!firma.Frame)
                return;
            // Result size is 8 bytes for FLOAT, 4 for any other type and 0 for VOID; _$STACK_SIZE
            // carries it.
            int lenRitorno = firma.Ritorno == "VOID" ? 0 : (firma.Ritorno == "FLOAT" ? 8 : 4);
            InsertBox("_$STACK_SIZE " + lenRitorno.ToString(CultureInfo.InvariantCulture));
            if (lenRitorno > 0)
                Locale(nome, firma.Ritorno, -2);
            int offset = 0;
            // Offsets advance by slot: F(A AS INT, B AS FLOAT, C AS CHAR) puts A at 0, B at 4 and
            // C at 12.
            for (int k = 0; k < firma.Nomi.Count; k++)
            {
                // Each argument takes a 32-bit slot (64 for a float): it is read at that width.
                string tipo = firma.Tipi[k] == "FLOAT" ? "FLOAT" : "LONG";
                Locale(firma.Nomi[k], tipo, offset);
                offset += tipo == "FLOAT" ? 8 : 4;
            }
        }

        /// <summary>
        /// A local variable of the frame: offsets from 0 up are the parameters, -2 the result.
        /// </summary>
        private void Locale(string nome, string tipo, int offset)
        {
            // Takes the first local (area 9) entry of types 1 to 53 with the wanted type; when
            // none matches, nothing is declared.
            for (int i = 1; i <= 53; i++)
            {
                if (TipiVar[i].Code == 9 && TipiVar[i].Tipo == tipo)
                {
                    ListVar[Nvar] = new ElsaviaCompNetSvar();
                    ListVar[Nvar].Nome = nome;
                    ListVar[Nvar].Tipo = (sbyte)i;
                    ListVar[Nvar].Code = 9;
                    ListVar[Nvar].Addr = offset;
                    ListVar[Nvar].Vect = 1;
                    Nvar++;
                    return;
                }
            }
        }

        /// <summary>
        /// "NAME[(PAR AS TYPE, ...)] [AS TYPE]", null when it is not well formed.
        /// </summary>
        private static Firma LeggiFirma(string testo)
        {
            // Name, an optional parameter list with no ')' inside, an optional AS type; "SOMMA(A
            // AS INT, B AS INT) AS LONG" gives Nomi A, B, Tipi INT, INT and Ritorno LONG.
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(testo.Trim(),
                @"^[A-Z_$?][A-Z0-9_$?]*\s*(\((?<par>[^)]*)\))?\s*(AS\s+(?<rit>[A-Z]+))?$");
            if (!m.Success)
                return null;
            Firma f = new Firma();
            if (m.Groups["rit"].Success)
                f.Ritorno = m.Groups["rit"].Value;
            // The result type must be one of the simple types.
            if (f.Ritorno != "VOID" && Array.IndexOf(_tipiSemplici, f.Ritorno) < 0)
                return null;
            foreach (string p in m.Groups["par"].Value.Split(','))
            {
                if (p.Trim().Length == 0)
                    continue;
                // Each parameter must be exactly three words, name AS type, with a simple type.
                string[] parti = p.Trim().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                if (parti.Length != 3 || parti[1] != "AS" || Array.IndexOf(_tipiSemplici, parti[2]) < 0)
                    return null;
                f.Nomi.Add(parti[0]);
                f.Tipi.Add(parti[2]);
            }
            return f;
        }

        private static readonly string[] _tipiSemplici = { "CHAR", "UCHAR", "INT", "UINT", "LONG", "ULONG", "FLOAT" };

        /// <summary>
        /// PLC_xx [operand]: a bit as "address,bit,area,type", a variable as "address,area,type".
        /// </summary>
        private void CompilaPlc(string w, string resto)
        {
            if (resto.Length == 0)
            {
                // A PLC_ command without operand is emitted as it stands.
                InsertBox(w);
                return;
            }
            string nome = PrimaParola(resto);
            int v = ContrVar(nome);
            if (v < 0)
            {
                ErrorRaise(SyntaxError[4], NlineaReal, nome, 4);
                return;
            }
            // Timers, counters and edges take the variable itself, the others one of its bits.
            bool variabile = Array.IndexOf(_plcVariabile, w) >= 0;
            // The operand is a variable name, and only the first word of the rest is read.
            InsertBox(w + " @ " + (variabile ? Operando(v) : OperandoBit(v)));
        }

        private static readonly string[] _plcVariabile = { "PLC_TON", "PLC_TOFF", "PLC_TP", "PLC_UP", "PLC_DOWN", "PLC_CUP", "PLC_CDOWN", "PLC_CRES" };

        private string OperandoBit(int v)
        {
            // Type 8 is a bit: its address and bit number plus the area and type of the variable
            // that holds it; any other variable counts as bit 0.
            if (ListVar[v].Tipo == 8)
                return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3}", ListVar[v].Addr, ListVar[v].BitOrg, TipiVar[ListVar[v].TipoOrg].Code, TipiVar[ListVar[v].TipoOrg].Tipo);
            return string.Format(CultureInfo.InvariantCulture, "{0},0,{1},{2}", ListVar[v].Addr, TipiVar[ListVar[v].Tipo].Code, NomeTipo(ListVar[v].Tipo));
        }

        /// <summary>
        /// The operand of a variable as the linker reads it: "address,area,type".
        /// </summary>
        private string Operando(int v)
        {
            // A variable at address 12 in area 3 of type LONG gives "12,3,LONG".
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", ListVar[v].Addr, TipiVar[ListVar[v].Tipo].Code, NomeTipo(ListVar[v].Tipo));
        }

        private static string NomeTipo(int tipo)
        {
            // A type index out of the table gives VOID; a pointer type is read as LONG.
            if (tipo <= 0 || tipo >= TipiVar.Length)
                return "VOID";
            return TipiVar[tipo].Tipo == "PUNT" ? "LONG" : TipiVar[tipo].Tipo;
        }

        /// <summary>
        /// var = expr, var(index) = expr, bit = expr.
        /// </summary>
        private bool CompilaAssegnazione(List<string> tok)
        {
            int v = ContrVar(tok[0]);
            if (v < 0)
            {
                ErrorRaise(SyntaxError[4], NlineaReal, tok[0], 4);
                return false;
            }
            // Indexed form: the value is compiled first, then the index, then ASSIGV.
            if (tok[1] == "(")
            {
                int chiusa = TrovaChiusa(tok, 1, tok.Count);
                // It needs a closing ')', then '=' and at least one value token, and the variable
                // must be an array.
                if (chiusa < 0 || chiusa + 2 >= tok.Count || tok[chiusa + 1] != "=" || ListVar[v].Vettore == 0)
                {
                    Errore12(string.Join(" ", tok.ToArray()));
                    return false;
                }
                List<string> valore = tok.GetRange(chiusa + 2, tok.Count - chiusa - 2);
                // Float mode if the element, the value or the index is float.
                bool fl = TipiVar[ListVar[v].Tipo].Tipo == "FLOAT" || ExprFloat(valore) || ExprFloat(tok.GetRange(2, chiusa - 2));
                Modo(fl);
                if (!CompilaTokens(valore, 0, valore.Count) || !CompilaTokens(tok, 2, chiusa))
                    return false;
                InsertBox("ASSIGV @ " + Operando(v));
                return true;
            }
            List<string> expr = tok.GetRange(2, tok.Count - 2);
            // A plain assignment needs an expression and rejects type 7 and array variables.
            if (expr.Count == 0 || ListVar[v].Tipo == 7 || ListVar[v].Vettore != 0)
            {
                Errore12(string.Join(" ", tok.ToArray()));
                return false;
            }
            if (ListVar[v].Tipo == 8)
            {
                string op = OperandoBit(v);
                // A constant needs no test: nonzero sets the bit, zero resets it.
                if (expr.Count == 1 && IsNumero(expr[0]))
                {
                    InsertBox((ValoreNumero(expr[0]) != 0 ? "SETBIT @ " : "RESBIT @ ") + op);
                    return true;
                }
                // Otherwise the value is computed and JMPF picks the branch: nonzero falls through
                // to SETBIT, zero jumps to RESBIT, and both meet at the end label.
                string zero = NuovaLabel();
                string fine = NuovaLabel();
                Modo(ExprFloat(expr));
                if (!CompilaTokens(expr, 0, expr.Count))
                    return false;
                InsertBox("JMPF " + zero);
                InsertBox("SETBIT @ " + op);
                InsertBox("JMP " + fine);
                InsertBox("LABEL " + zero);
                InsertBox("RESBIT @ " + op);
                InsertBox("LABEL " + fine);
                return true;
            }
            // Float mode if the target or anything in the expression is float.
            Modo(TipiVar[ListVar[v].Tipo].Tipo == "FLOAT" || ExprFloat(expr));
            if (!CompilaTokens(expr, 0, expr.Count))
                return false;
            InsertBox("ASSIGN @ " + Operando(v));
            return true;
        }

        private bool Espressione(string expr, bool forzaFloat)
        {
            List<string> tok = Tokenizza(expr);
            if (tok == null)
                return false;
            if (tok.Count == 0)
            {
                Errore12(expr);
                return false;
            }
            // forzaFloat makes the condition float even when ExprFloat finds nothing float in it.
            Modo(forzaFloat || ExprFloat(tok));
            return CompilaTokens(tok, 0, tok.Count);
        }

        /// <summary>
        /// PROPF or PROPL: whether the linker computes the expression that follows in float.
        /// </summary>
        private void Modo(bool fl)
        {
            _modoEspr = fl ? "PROPF" : "PROPL";
            InsertBox(_modoEspr);
        }

        /// <summary>
        /// One float element makes the whole expression float: a number containing '.', a math
        /// function, a function returning FLOAT or a FLOAT variable.
        /// </summary>
        private bool ExprFloat(List<string> tok)
        {
            foreach (string t in tok)
            {
                if (IsNumero(t))
                {
                    if (t.IndexOf('.') >= 0)
                        return true;
                    continue;
                }
                if (!IsNome(t))
                    continue;
                if (ContrFunMat(t) != 0)
                    return true;
                int f = TrovaFunzione(t);
                if (f >= 0 && NomeTipo(TabFunc[f].TipoReturn) == "FLOAT")
                    return true;
                if (_funzioniUtente.ContainsKey(t) && _funzioniUtente[t].Ritorno == "FLOAT")
                    return true;
                int v = ContrVar(t);
                if (v >= 0 && TipiVar[ListVar[v].Tipo].Tipo == "FLOAT")
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Compiles tok[start, end) as one operand of the operator-precedence evaluation, enclosed
        /// in its own parentheses so that it can stand inside another expression.
        /// </summary>
        private bool CompilaTokens(List<string> tok, int start, int end)
        {
            // Balance precheck; reaching -1 stops at once, so ") (" is caught though it counts to
            // zero in the end.
            int livello = 0;
            for (int i = start; i < end; i++)
            {
                if (tok[i] == "(") livello++;
                if (tok[i] == ")") livello--;
                if (livello < 0) break;
            }
            // Unbalanced parentheses raise error 1, an empty range error 12.
            if (livello != 0 || start >= end)
            {
                ErrorRaise(livello != 0 ? SyntaxError[1] : SyntaxError[12], NlineaReal, "", livello != 0 ? 1 : 12);
                return false;
            }
            // insert_operator returns true on failure; the opening '(' makes the range one
            // operand, closed at the end.
            if (insert_operator("(", 0))
                return false;
            // True while an operand is expected (at the start, after an operator or '('), false
            // after one.
            bool operando = true;
            for (int i = start; i < end; i++)
            {
                string t = tok[i];
                if (IsNumero(t))
                {
                    if (!operando) { ErrorRaise(SyntaxError[12], NlineaReal, t, 12); return false; }
                    double val = ValoreNumero(t);
                    // A literal with '.' is pushed as FLOAT ("PUSH # 2.5,0,FLOAT"), any other as
                    // LONG; hex 0X10 gives "PUSH # 16,0,LONG".
                    if (t.IndexOf('.') >= 0)
                        InsertBox("PUSH # " + val.ToString("R", CultureInfo.InvariantCulture) + ",0,FLOAT");
                    else
                        InsertBox("PUSH # " + ((int)(long)val).ToString(CultureInfo.InvariantCulture) + ",0,LONG");
                    // The value also goes to the evaluator, so get_result can compute on
                    // constants.
                    insert_value(val);
                    operando = false;
                    continue;
                }
                if (IsNome(t))
                {
                    if (!operando) { ErrorRaise(SyntaxError[12], NlineaReal, t, 12); return false; }
                    // name() of a variable is its address (pointer): insert_operator pushes it with PUSP.
                    if (i + 2 < end && tok[i + 1] == "(" && tok[i + 2] == ")" && ContrVar(t) >= 0)
                    {
                        IsAddr = 1;
                        bool errore = insert_operator(t, 0);
                        IsAddr = 0;
                        if (errore)
                            return false;
                        // Skips the "(" and ")" of the address form.
                        i += 2;
                        operando = false;
                        continue;
                    }
                    // A name followed by '(' that is not a math function is a call or an array
                    // element.
                    if (i + 1 < end && tok[i + 1] == "(" && ContrFunMat(t) == 0)
                    {
                        int chiusa = TrovaChiusa(tok, i + 1, end);
                        // Target functions, and source functions with a result, are calls;
                        // anything else must be an array.
                        if (TrovaFunzione(t) >= 0 || _funzioniUtente.ContainsKey(t) && _funzioniUtente[t].Ritorno != "VOID")
                        {
                            if (!CompilaChiamata(tok, i, true))
                                return false;
                        }
                        else
                        {
                            int v = ContrVar(t);
                            if (v < 0)
                            {
                                ErrorRaise(SyntaxError[4], NlineaReal, t, 4);
                                return false;
                            }
                            // The index is compiled as an operand of its own, then VECT reads the
                            // element.
                            if (ListVar[v].Vettore == 0 || !CompilaTokens(tok, i + 2, chiusa))
                            {
                                if (ListVar[v].Vettore == 0) ErrorRaise(SyntaxError[12], NlineaReal, t, 12);
                                return false;
                            }
                            InsertBox("VECT @ " + Operando(v));
                        }
                        // Continues after the closing ')' of the call or index.
                        i = chiusa;
                        operando = false;
                        continue;
                    }
                    if (ContrFunMat(t) != 0)
                    {
                        // A math function is a unary operator; operando stays true because its
                        // argument still follows.
                        if (insert_operator(t, 1))
                            return false;
                        continue;
                    }
                    if (insert_operator(t, 0))
                        return false;
                    operando = false;
                    continue;
                }
                if (t == "(")
                {
                    // '(' is accepted only where an operand is expected.
                    if (!operando || insert_operator(t, 0)) { if (!operando) ErrorRaise(SyntaxError[12], NlineaReal, t, 12); return false; }
                    continue;
                }
                if (t == ")")
                {
                    // ')' is accepted only after an operand.
                    if (operando || insert_operator(t, 0)) { if (operando) ErrorRaise(SyntaxError[12], NlineaReal, t, 12); return false; }
                    continue;
                }
                if (operando)
                {
                    // A unary '+' is skipped; '-', '!' and '~' go in as unary operators.
                    if (t == "+")
                        continue;
                    if (t == "-" || t == "!" || t == "~")
                    {
                        if (insert_operator(t, 1))
                            return false;
                        continue;
                    }
                    ErrorRaise(SyntaxError[12], NlineaReal, t, 12);
                    return false;
                }
                // In operator position only operators that operator_index knows are accepted; a
                // comma outside a call is an error.
                if (operator_index(t) == 0 || t == ",")
                {
                    ErrorRaise(SyntaxError[12], NlineaReal, t, 12);
                    return false;
                }
                if (insert_operator(t, 0))
                    return false;
                operando = true;
            }
            // An expression must end with an operand: "A +" is rejected.
            if (operando)
            {
                ErrorRaise(SyntaxError[12], NlineaReal, "", 12);
                return false;
            }
            // The final ')' closes the operand opened at the start.
            return !insert_operator(")", 0);
        }

        /// <summary>
        /// A call of a function of the target (CALL #address) or of the source (CALL name): the
        /// arguments, last first, each in the mode of its parameter, then
        /// CALL target,return,parameters.
        /// </summary>
        private bool CompilaChiamata(List<string> tok, int i, bool inEspressione)
        {
            // Target functions come first: a source function with the same name is never called.
            int f = TrovaFunzione(tok[i]);
            string destinazione;
            string ritorno;
            List<string> tipiPar = new List<string>();
            if (f >= 0)
            {
                // A function marked EscludiPlc cannot be used in a PLC file (error 14).
                if (TabFunc[f].EscludiPlc != 0 && IsPlcFile)
                {
                    ErrorRaise(SyntaxError[14], NlineaReal, tok[i], 14);
                    return false;
                }
                destinazione = "#" + TabFunc[f].Addr.ToString(CultureInfo.InvariantCulture);
                ritorno = NomeTipo(TabFunc[f].TipoReturn);
                for (int k = 0; k < TabFunc[f].Npar; k++)
                    tipiPar.Add(NomeTipo(TabFunc[f].TipoPar[k]));
            }
            else
            {
                // Only names found in _funzioniUtente reach this branch: the destination is the
                // function's label.
                Firma firma = _funzioniUtente[tok[i]];
                destinazione = tok[i];
                ritorno = firma.Ritorno;
                tipiPar.AddRange(firma.Tipi);
            }
            int chiusa = TrovaChiusa(tok, i + 1, tok.Count);
            List<int[]> arg = new List<int[]>();
            int inizio = i + 2;
            int livello = 0;
            // Arguments are split at top-level commas only: F(A, G(B, C)) has two arguments.
            for (int k = i + 2; k < chiusa; k++)
            {
                if (tok[k] == "(") livello++;
                if (tok[k] == ")") livello--;
                if (tok[k] == "," && livello == 0)
                {
                    arg.Add(new int[] { inizio, k });
                    inizio = k + 1;
                }
            }
            // When ')' follows '(' at once there are no arguments; otherwise the last one ends at
            // the ')'.
            if (chiusa > i + 2)
                arg.Add(new int[] { inizio, chiusa });
            // The argument count must match the parameters (error 11).
            if (arg.Count != tipiPar.Count)
            {
                ErrorRaise(SyntaxError[11], NlineaReal, tok[i], 11);
                return false;
            }
            string modo = _modoEspr;
            string tipi = string.Empty;
            // Last argument first, each in its parameter's mode. A call in an expression of a
            // target function at address 120, parameters (LONG, FLOAT) and a FLOAT result, gives
            // PROPF arg 2, PROPL arg 1, the outer mode, then "CALL #120,FLOAT,FLOAT,LONG".
            for (int k = arg.Count - 1; k >= 0; k--)
            {
                InsertBox(tipiPar[k] == "FLOAT" ? "PROPF" : "PROPL");
                if (!CompilaTokens(tok, arg[k][0], arg[k][1]))
                    return false;
                out_stack_value();
                tipi += "," + tipiPar[k];
            }
            // The surrounding expression's mode is restored and written again after the arguments
            // changed it.
            _modoEspr = modo;
            InsertBox(modo);
            // A call used as a statement declares a VOID result whatever the function returns.
            InsertBox("CALL " + destinazione + "," + (inEspressione ? ritorno : "VOID") + tipi);
            if (inEspressione)
                insert_value(1.0);
            return true;
        }

        private int TrovaFunzione(string nome)
        {
            // Linear search of the first Nfunc entries, ignoring letter case.
            for (int i = 0; i < Nfunc; i++)
            {
                if (string.Compare(TabFunc[i].Nome, nome, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Index of the ")" that closes the "(" at tok[aperta], -1 when it is missing.
        /// </summary>
        private static int TrovaChiusa(List<string> tok, int aperta, int end)
        {
            // Counting starts at the '(' at aperta, so nested pairs inside are skipped; reaching
            // end before the balance is zero gives -1.
            int livello = 0;
            for (int k = aperta; k < end; k++)
            {
                if (tok[k] == "(") livello++;
                if (tok[k] == ")" && --livello == 0) return k;
            }
            return -1;
        }

        private void InsertBox(string code)
        {
            // Each instruction is one line of the box, ended by "\n".
            StrBox += code + "\n";
        }

        /// <summary>
        /// 1 for a mathematical function of the language (a unary operator).
        /// </summary>
        private int ContrFunMat(string nome)
        {
            return Array.IndexOf(_funMat, nome) >= 0 ? 1 : 0;
        }

        /// <summary>
        /// A float read through a pointer: the expression needs the float cast.
        /// </summary>
        private void ContrInt32Float(int varIndex, int modo)
        {
            // Only a non-FLOAT variable read with a nonzero modo sets the flag; nothing here
            // clears it.
            if (TipiVar[ListVar[varIndex].Tipo].Tipo != "FLOAT" && modo != 0)
                PcastFloat = true;
        }

        private int operator_index(string op)
        {
            if (string.IsNullOrEmpty(op))
                return 0;
            int i = Array.IndexOf(_operatori, op);
            // An unknown operator gives 0, like an empty one.
            return i < 0 ? 0 : i;
        }

        /// <summary>
        /// Emits the operator and returns its value on the constants (FlagU 1 for a unary one).
        /// </summary>
        private double get_result(double value, double right, string op)
        {
            // FlagU 1 marks a unary operator: unary '-' is written as NEG, the others under their
            // own names.
            if (FlagU == 1)
            {
                switch (op)
                {
                    case "-": InsertBox("NEG"); return -right;
                    case "!": InsertBox("!"); return right == 0 ? 1 : 0;
                    case "~": InsertBox("~"); return ~(long)right;
                    case "SIN": InsertBox(op); return Math.Sin(right);
                    case "COS": InsertBox(op); return Math.Cos(right);
                    case "TAN": InsertBox(op); return Math.Tan(right);
                    case "ASIN": InsertBox(op); return Math.Asin(right);
                    case "ACOS": InsertBox(op); return Math.Acos(right);
                    case "ATAN": InsertBox(op); return Math.Atan(right);
                    case "SQR": InsertBox(op); return Math.Sqrt(right);
                }
                // An unknown unary operator writes nothing and gives its operand back unchanged.
                return right;
            }
            // A binary operator is written under its own text before its value is computed.
            InsertBox(op);
            switch (op)
            {
                case "+": return value + right;
                case "-": return value - right;
                case "*": return value * right;
                // Dividing by a zero constant gives 0 when the compiler computes the value.
                case "/": return right == 0 ? 0 : value / right;
                case "=": return value == right ? 1 : 0;
                case "<>": return value != right ? 1 : 0;
                case "<": return value < right ? 1 : 0;
                case ">": return value > right ? 1 : 0;
                case "<=": return value <= right ? 1 : 0;
                case ">=": return value >= right ? 1 : 0;
                case "&&": return value != 0 && right != 0 ? 1 : 0;
                case "||": return value != 0 || right != 0 ? 1 : 0;
                // Bitwise and shift operators cut the values to integers first: 5.7 & 3 is 5 & 3,
                // which is 1.
                case "&": return (long)value & (long)right;
                case "|": return (long)value | (long)right;
                case "^": return (long)value ^ (long)right;
                case "<<": return (long)value << (int)right;
                case ">>": return (long)value >> (int)right;
            }
            // An operator not listed here gives 0, after it has already been written.
            return 0;
        }

        /// <summary>
        /// The line in capitals, strings aside.
        /// </summary>
        private static string Maiuscolo(string line)
        {
            char[] c = line.ToCharArray();
            bool stringa = false;
            for (int i = 0; i < c.Length; i++)
            {
                // Each double quote toggles quoted text; an unmatched quote keeps the rest of the
                // line in its own case.
                if (c[i] == '"')
                    stringa = !stringa;
                else if (!stringa)
                    c[i] = char.ToUpperInvariant(c[i]);
            }
            return new string(c);
        }

        private static string PrimaParola(string riga)
        {
            int i = 0;
            // Stops at the first character that is not a name character; a line starting with '('
            // gives an empty word.
            while (i < riga.Length && IsCharNome(riga[i]))
                i++;
            return riga.Substring(0, i);
        }

        private static bool IsNome(string t)
        {
            // A name may contain digits but not start with one.
            return t.Length > 0 && IsCharNome(t[0]) && !char.IsDigit(t[0]);
        }

        private static bool IsNumero(string t)
        {
            // Any token starting with a digit counts as a number.
            return t.Length > 0 && char.IsDigit(t[0]);
        }

        private static double ValoreNumero(string t)
        {
            // The line is already in capitals, so a 0x prefix arrives as 0X: 0X1F gives 31.
            if (t.StartsWith("0X"))
                return Convert.ToInt64(t.Substring(2), 16);
            return BuilderUtils.atof(t);
        }

        /// <summary>
        /// Two-character operators are tried before single characters, so "&lt;=" stays one token.
        /// </summary>
        private static readonly string[] _op2 = { "<>", "<=", ">=", "&&", "||", "<<", ">>" };

        /// <summary>
        /// Names, numbers and operators of the expression; AND, OR, NOT and XOR stand for their
        /// operators. Null, with the error raised, when a character has no place.
        /// </summary>
        private List<string> Tokenizza(string s)
        {
            List<string> tok = new List<string>();
            int i = 0;
            while (i < s.Length)
            {
                char c = s[i];
                if (c == ' ' || c == '\t')
                {
                    i++;
                    continue;
                }
                if (IsCharNome(c))
                {
                    int j = i;
                    while (j < s.Length && IsCharNome(s[j]))
                        j++;
                    string w = s.Substring(i, j - i);
                    switch (w)
                    {
                        // Only whole words become operators: ANDY stays a name.
                        case "AND": w = "&&"; break;
                        case "OR": w = "||"; break;
                        case "NOT": w = "!"; break;
                        case "XOR": w = "^"; break;
                    }
                    tok.Add(w);
                    i = j;
                    continue;
                }
                if (i + 1 < s.Length && Array.IndexOf(_op2, s.Substring(i, 2)) >= 0)
                {
                    tok.Add(s.Substring(i, 2));
                    i += 2;
                    continue;
                }
                if ("+-*/()=<>&|^~!,".IndexOf(c) >= 0)
                {
                    tok.Add(c.ToString());
                    i++;
                    continue;
                }
                // A double quote raises error 15, any other stray character error 12, and the
                // whole expression is rejected.
                ErrorRaise(c == '"' ? SyntaxError[15] : SyntaxError[12], NlineaReal, s, c == '"' ? 15 : 12);
                return null;
            }
            return tok;
        }
    }
}
