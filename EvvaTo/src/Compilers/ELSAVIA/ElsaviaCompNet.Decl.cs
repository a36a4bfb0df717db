using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using EvvaTo.Utility;
using EldeTro.Utils;

namespace EvvaTo.Compilers.ELSAVIA
{
    /// <summary>
    /// Declarations of the listing (variables, structures, object variables), the source
    /// preparation (defines, sizeof, #IF blocks, line numbers) and the debug files.
    /// </summary>
    public partial class ElsaviaCompNet
    {
        // Strutture dichiarate: nome -> campi "NOME AS TIPO"
        private readonly Dictionary<string, List<string>> _strutture = new Dictionary<string, List<string>>();
        private List<string> _strutturaCorrente;
        // Variabili oggetto con la routine che ne legge il valore
        private readonly Dictionary<string, string> _getObj = new Dictionary<string, string>();

        /// <summary>
        /// True when the variable exists; AddrListVar is then its index in ListVar.
        /// </summary>
        private bool ContrDup(string nome)
        {
            int i = ContrVar(nome);
            if (i < 0)
                return false;
            AddrListVar = i;
            return true;
        }

        private bool ContrDupDefine(string nome)
        {
            for (int i = 0; i < PuntDefine; i++)
            {
                if (DefineArea[i].Nome == nome)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Index of the variable in ListVar, -1 when it is not declared.
        /// </summary>
        private int ContrVar(string nome)
        {
            nome = nome.Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
            for (int i = Nvar - 1; i >= 0; i--)
            {
                if (ListVar[i].Nome == nome)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// True when the 1-based position p lies inside a "..." string of str.
        /// </summary>
        private bool ContrFraVirg(int p, string str)
        {
            if (p < 1 || str == null)
                return false;
            bool dentro = false;
            for (int i = 0; i < p - 1 && i < str.Length; i++)
            {
                if (str[i] == '"')
                    dentro = !dentro;
            }
            return dentro;
        }

        /// <summary>
        /// Closes the variable just filled in ListVar[Nvar]: its line goes to the module's ._db
        /// file, then the count moves on.
        /// </summary>
        private void IncNvar()
        {
            if (_dbg != null)
            {
                ElsaviaCompNetSvar v = ListVar[Nvar];
                if (v.Tipo == 8)
                {
                    BuilderUtils.fprintf(_dbg, "{0},{1},{2},{3},0,0,{4:00}\n", v.Nome, v.Addr, TipiVar[v.TipoOrg].Tipo, TipiVar[v.TipoOrg].Code, v.BitOrg);
                }
                else
                {
                    int code = v.Code != 0 ? v.Code : TipiVar[v.Tipo].Code;
                    BuilderUtils.fprintf(_dbg, "{0},{1},{2},{3},{4},{5},0\n", v.Nome, v.Addr, TipiVar[v.Tipo].Tipo, code, v.Vettore != 0 ? v.Vect : 0, v.Prot);
                }
            }
            Nvar++;
            if (Nvar >= ListVar.Length)
                throw new PxBuildException("Out of index in the variables array", Nvar);
        }

        /// <summary>
        /// The work areas of the tasks come first, in every module, so that the variables that
        /// follow have the same address in all of them.
        /// </summary>
        private void AddVarTemp()
        {
            foreach (string nome in new string[] { "_?TASKPLC_TEMP_STRU", "_?TASKSLOW_TEMP_STRU", "_?TASK0_TEMP_STRU", "_?TASK1_TEMP_STRU" })
            {
                CercaVar(nome + "(64) AS CHAR");
            }
        }

        /// <summary>
        /// "NAME[(n)] AS TYPE [$_EXPORT_$ CLASS]" of the general variables (area 1); TYPE may be a
        /// structure.
        /// </summary>
        private void CercaVar(string str)
        {
            DichiaraVar(str, 1, ref TotalVar, true);
        }

        private void CercaVarVcb(string str)
        {
            DichiaraVar(str, 3, ref TotalVarVcb, false);
        }

        private void CercaVarStatic(string str)
        {
            DichiaraVar(str, 8, ref TotalVarStatic, true);
        }

        private void DichiaraVar(string str, int area, ref int totale, bool allinea)
        {
            string riga = string.Empty;
            DiscrDefine(str, ref riga);
            riga = riga.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim();
            string classe = null;
            int exp = riga.IndexOf("$_EXPORT_$");
            if (exp >= 0)
            {
                classe = riga.Substring(exp + 10).Trim();
                riga = riga.Substring(0, exp).Trim();
            }
            int pAs = riga.IndexOf(" AS ");
            if (pAs < 0)
            {
                ErrorRaise(SyntaxError[3], -1, riga, 3);
                return;
            }
            string nome = riga.Substring(0, pAs).Trim();
            string tipo = riga.Substring(pAs + 4).Trim();
            int numP = 1;
            sbyte vett = 0;
            int par = nome.IndexOf('(');
            if (par >= 0)
            {
                int chiusa = nome.IndexOf(')');
                if (chiusa < par)
                {
                    ErrorRaise(SyntaxError[1], -1, nome, 1);
                    return;
                }
                numP = ValueConverter.Val(nome.Substring(par + 1, chiusa - par - 1));
                nome = nome.Substring(0, par).Trim();
                vett = 1;
            }
            if (ContrDup(nome))
            {
                ErrorRaise(SyntaxError[2], -1, nome, 2);
                return;
            }
            List<string> campi;
            if (_strutture.TryGetValue(tipo, out campi))
            {
                DichiaraStruttura(nome, campi, numP, vett, area, ref totale);
                return;
            }
            for (int i = 1; i <= 53; i++)
            {
                if (TipiVar[i].Tipo == tipo && TipiVar[i].Code == area)
                {
                    int len = TipiVar[i].Nbyte;
                    if (allinea)
                    {
                        int al = Math.Min(len, 4);
                        while (al > 1 && totale % al != 0)
                            totale++;
                    }
                    ListVar[Nvar] = new ElsaviaCompNetSvar();
                    ListVar[Nvar].Code = area;
                    ListVar[Nvar].Nome = nome;
                    ListVar[Nvar].Tipo = (sbyte)i;
                    ListVar[Nvar].Addr = totale;
                    ListVar[Nvar].Vettore = vett;
                    ListVar[Nvar].Vect = numP;
                    ListVar[Nvar].LenTot = len * numP;
                    totale += len * numP;
                    if (classe != null && ExpVar != null && PrimaMain == 0)
                        BuilderUtils.fprintf(ExpVar, "{0} {1}\n", nome, classe);
                    IncNvar();
                    return;
                }
            }
            ErrorRaise(SyntaxError[3], -1, riga, 3);
        }

        /// <summary>
        /// A structure variable: one entry of type 7 for the whole, then one variable for each
        /// field, named "VAR.FIELD", laid out one after the other.
        /// </summary>
        private void DichiaraStruttura(string nome, List<string> campi, int numP, sbyte vett, int area, ref int totale)
        {
            while (totale % 4 != 0)
                totale++;
            int inizio = totale;
            int indice = Nvar;
            ListVar[Nvar] = new ElsaviaCompNetSvar();
            ListVar[Nvar].Code = area;
            ListVar[Nvar].Nome = nome;
            ListVar[Nvar].Tipo = 7;
            ListVar[Nvar].Addr = inizio;
            ListVar[Nvar].Vettore = vett;
            ListVar[Nvar].Vect = numP;
            Nvar++;
            foreach (string campo in campi)
            {
                DichiaraVar(nome + "." + campo, area, ref totale, true);
            }
            while (totale % 4 != 0)
                totale++;
            int len = totale - inizio;
            ListVar[indice].LenTot = len * numP;
            totale = inizio + len * numP;
            // The whole is written to the ._db after its fields were; the monitor finds it by name.
            int dopo = Nvar;
            Nvar = indice;
            IncNvar();
            Nvar = dopo;
        }

        /// <summary>
        /// "TYPE NAME", its fields "FIELD AS TYPE", then "ENDTYPE".
        /// </summary>
        private void InsertStru(string line)
        {
            string riga = line.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim();
            if (riga.StartsWith("TYPE "))
            {
                _strutturaCorrente = new List<string>();
                _strutture[riga.Substring(5).Trim()] = _strutturaCorrente;
                return;
            }
            if (riga == "ENDTYPE" || riga == "END TYPE")
            {
                _strutturaCorrente = null;
                return;
            }
            if (_strutturaCorrente == null || riga.IndexOf(" AS ") < 0)
            {
                ErrorRaise(SyntaxError[3], -1, line, 3);
                return;
            }
            _strutturaCorrente.Add(riga);
        }

        /// <summary>
        /// An object variable: "NAME [GET routine]". Reading it first calls the routine that
        /// refreshes it.
        /// </summary>
        private void InsertVarObj(string line)
        {
            string riga = line.ToUpper(System.Globalization.CultureInfo.InvariantCulture).Trim();
            int g = riga.IndexOf(" GET ");
            if (g < 0)
                return;
            _getObj[riga.Substring(0, g).Trim()] = riga.Substring(g + 5).Trim();
            PuntGetVarObj = _getObj.Count;
        }

        private void CercaVarObjGet(string element, ref string code)
        {
            string routine;
            code = _getObj.TryGetValue(element.ToUpper(System.Globalization.CultureInfo.InvariantCulture), out routine) ? "GOSUB " + routine : "";
        }

        /// <summary>
        /// True for a line without code; the line is left without its comment and blanks.
        /// </summary>
        private bool IsCommentLine(ref string line)
        {
            bool commento = line.TrimStart().StartsWith("'");
            string s = string.Empty;
            EliminaCommento(line, ref s);
            line = s;
            return commento;
        }

        /// <summary>
        /// Cuts the comment (from a ' outside strings) and the blanks around the code. The whole
        /// line, with the reference to its document, is kept for the error messages.
        /// </summary>
        private void EliminaCommento(string line, ref string ret)
        {
            LineaSorgente = line;
            bool stringa = false;
            int fine = line.Length;
            for (int i = 0; i < line.Length; i++)
            {
                if (line[i] == '"')
                    stringa = !stringa;
                else if (line[i] == '\'' && !stringa)
                {
                    fine = i;
                    break;
                }
            }
            ret = line.Substring(0, fine).Trim();
        }

        /// <summary>
        /// Replaces every define name standing as a whole word, outside strings, with its alias.
        /// </summary>
        private void DiscrDefine(string line, ref string ret)
        {
            if (PuntDefine == 0 || string.IsNullOrEmpty(line))
            {
                ret = line;
                return;
            }
            StringBuilder sb = new StringBuilder();
            int i = 0;
            bool stringa = false;
            while (i < line.Length)
            {
                char c = line[i];
                if (c == '"')
                    stringa = !stringa;
                if (!stringa && c == '\'')
                {
                    sb.Append(line.Substring(i));
                    break;
                }
                if (!stringa && IsCharNome(c))
                {
                    int j = i;
                    while (j < line.Length && IsCharNome(line[j]))
                        j++;
                    string parola = line.Substring(i, j - i);
                    string alias = null;
                    for (int d = 0; d < PuntDefine && !char.IsDigit(c); d++)
                    {
                        if (DefineArea[d].Nome == parola)
                        {
                            alias = DefineArea[d].Alias;
                            break;
                        }
                    }
                    sb.Append(alias ?? parola);
                    i = j;
                    continue;
                }
                sb.Append(c);
                i++;
            }
            ret = sb.ToString();
        }

        private static bool IsCharNome(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_' || c == '$' || c == '?' || c == '.';
        }

        /// <summary>
        /// SIZEOF(name) becomes the bytes of the variable, structure or type that it names.
        /// </summary>
        private void DiscrSizeOf(string line, ref string ret)
        {
            int p;
            while ((p = line.IndexOf("SIZEOF(", StringComparison.OrdinalIgnoreCase)) >= 0)
            {
                int chiusa = line.IndexOf(')', p);
                if (chiusa < 0)
                    break;
                string nome = line.Substring(p + 7, chiusa - p - 7).Trim().ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                int len = 0;
                int v = ContrVar(nome);
                if (v >= 0)
                    len = ListVar[v].LenTot;
                else
                {
                    for (int i = 1; i <= 10; i++)
                    {
                        if (TipiVar[i].Tipo == nome)
                            len = TipiVar[i].Nbyte;
                    }
                }
                line = line.Substring(0, p) + len.ToString() + line.Substring(chiusa + 1);
            }
            ret = line;
        }

        /// <summary>
        /// Prepares the source of the module: defines and sizeof replaced (code121_1.$$$), then
        /// each code line and END CODE numbered as "N&lt;line&gt; code" and the lines of false #IF
        /// blocks emptied (code121.$$$), which Compila1 then reads.
        /// </summary>
        private void PresetFile()
        {
            SostituteDefine();
            if (LastError != 0)
                return;
            string numerato = GetFilePath("code121.$$$");
            using (StreamReader r = new StreamReader(GetFilePath("code121_1.$$$")))
            using (StreamReader sorgente = new StreamReader(FileDaCompilare))
            using (StreamWriter w = new StreamWriter(numerato))
            {
                string line;
                int n = 0;
                bool codice = false;
                // Each open #IF block: whether its lines are compiled.
                Stack<bool> attivi = new Stack<bool>();
                while ((line = r.ReadLine()) != null)
                {
                    n++;
                    // #IFDEF is read as written, since the define names it tests are already
                    // replaced in the prepared line; #IF compares the replaced values.
                    string originale = sorgente.ReadLine() ?? string.Empty;
                    if (!codice)
                    {
                        w.Write(line + "\n");
                        if (line == "BEGIN CODE")
                            codice = true;
                        continue;
                    }
                    if (line == "END CODE")
                    {
                        // Numbered, so that Compila1 compiles it: it finds the blocks not closed.
                        w.Write("N" + n.ToString() + " " + line + "\n");
                        break;
                    }
                    string t = line.Trim();
                    if (originale.TrimStart().StartsWith("#IFDEF ", StringComparison.OrdinalIgnoreCase))
                        t = originale.Trim();
                    string tu = t.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                    bool attivo = attivi.Count == 0 || attivi.Peek();
                    // The functions of the source are known before the code that calls them.
                    if (attivo && tu.StartsWith("FUNCTION "))
                    {
                        string testa = Maiuscolo(line).Trim();
                        int commento = testa.IndexOf('\'');
                        Firma firma = LeggiFirma((commento >= 0 ? testa.Substring(0, commento) : testa).Substring(9));
                        if (firma != null)
                            _funzioniUtente[PrimaParola(testa.Substring(9).Trim())] = firma;
                    }
                    if (tu.StartsWith("#IFDEF "))
                    {
                        attivi.Push(attivo && ContrIfDef(t));
                        line = "";
                    }
                    else if (tu.StartsWith("#IF "))
                    {
                        attivi.Push(attivo && ContrEspr(t.Substring(3)) == 1);
                        line = "";
                    }
                    else if (tu == "#ELSE" && attivi.Count > 0)
                    {
                        bool era = attivi.Pop();
                        bool fuori = attivi.Count == 0 || attivi.Peek();
                        attivi.Push(fuori && !era);
                        line = "";
                    }
                    else if (tu == "#ENDIF" && attivi.Count > 0)
                    {
                        attivi.Pop();
                        line = "";
                    }
                    else if (!attivo)
                    {
                        line = "";
                    }
                    w.Write("N" + n.ToString() + " " + line + "\n");
                }
            }
            Stream1 = new StreamReader(numerato);
        }

        /// <summary>
        /// Level-2 pass over the object file: a jump to the label that follows it is dropped, and
        /// of two expression modes in a row only the second is kept.
        /// </summary>
        private void OttLevel2(string nomeObj)
        {
            if (LivelloCompila < 2 || !File.Exists(nomeObj))
                return;
            List<string> righe = new List<string>(File.ReadAllLines(nomeObj));
            List<string> out_ = new List<string>();
            for (int i = 0; i < righe.Count; i++)
            {
                string r = righe[i];
                string dopo = i + 1 < righe.Count ? righe[i + 1] : null;
                if (dopo != null && r.StartsWith("JMP ") && dopo == "LABEL " + r.Substring(4))
                    continue;
                if (dopo != null && r.StartsWith("PROP") && dopo.StartsWith("PROP"))
                    continue;
                out_.Add(r);
            }
            File.WriteAllText(nomeObj, string.Join("\n", out_.ToArray()) + "\n");
        }

        /// <summary>
        /// The .dbg of the module: the ._db with the layout of every structure variable in its
        /// STRUCT block.
        /// </summary>
        private void CreaDebug(string nomeDbg)
        {
            string db = Path.ChangeExtension(nomeDbg, "._db");
            if (!File.Exists(db))
                return;
            StringBuilder sb = new StringBuilder();
            foreach (string line in File.ReadAllLines(db))
            {
                if (line == "#END STRUCT")
                {
                    for (int i = 0; i < Nvar; i++)
                    {
                        if (ListVar[i].Tipo != 7)
                            continue;
                        int el = ListVar[i].Vect > 0 ? ListVar[i].Vect : 1;
                        sb.Append("#TYPE DEF\n");
                        sb.AppendFormat("{0} {1} {2}\n", ListVar[i].Nome, ListVar[i].Vettore != 0 ? ListVar[i].Vect : 0, ListVar[i].LenTot / el);
                        string prefisso = ListVar[i].Nome + ".";
                        for (int k = i + 1; k < Nvar; k++)
                        {
                            if (ListVar[k].Nome.StartsWith(prefisso) && ListVar[k].Nome.IndexOf('.', prefisso.Length) < 0)
                                sb.Append(ListVar[k].Nome + "\n");
                        }
                        sb.Append("#END TYPE\n");
                    }
                }
                sb.Append(line + "\n");
            }
            File.WriteAllText(nomeDbg, sb.ToString());
        }
    }
}
