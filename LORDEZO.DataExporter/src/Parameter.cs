using System;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Globalization;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project;

namespace LORDEZO.DataExporter
{
    /// <summary>
    /// Base di un parametro
    /// </summary>
    public class Parameter
    {
        #region Membri

        /// <summary>
        /// Cleared by writing false to the owning collection's Changed property, which writes the
        /// flag on every parameter; not serialized, so a loaded parameter always starts unchanged.
        /// </summary>
        [XmlIgnore]
        public bool Changed = false;

        #endregion

        #region Membri statici

        //Espressione regolare per la ricerca parametri nelle liste
        protected static Regex _regFind = null;

        #endregion

        /// <summary>
        /// Costruttore
        /// </summary>
        public Parameter()
        {
            //Crea l'espressione regolare per la ricerca parametri in liste
            if (_regFind == null) _regFind = new Regex(@"\([0-9]+\)");
            //Inizializza i valori
            TypeName = typeof(System.Int32).ToString();
            // -1 is the value meaning the parameter is tied to every list.
            ListType = -1;
            Group = "";
            StepValue = 1;
            DefValue = 0;
            // Min equal to Max means no range check, so the defaults 0 and 0 leave the value
            // unchecked.
            MinValue = 0;
            MaxValue = 0;
            // A Resolution of 1 means no scaling between the shown value and the variable.
            Resolution = 1;
            DecimalDigits = 0;
            ReadOnly = false;
        }

        #region Proprietà

        //ID del parametro
        [XmlAttribute("Id")]
        [Description("ID del parametro")]
        public int Id { get; set; }

        //Id della lista alla quale è associato in quella di utilita
        [XmlAttribute("ListType")]
        [Description("ID della lista associata. Inserire gli ID delle liste associate separati da una virgole. Se -1 associato a tutte le liste")]
        public int ListType { get; set; }

        //Tipo di gruppo a cui appartiene questo parametro
        [XmlAttribute("Group")]
        [Description("Associazione del parametro ad un gruppo")]
        public string Group { get; set; }

        //Tipo di dato del valore del parametro
        [XmlAttribute("Type")]
        [Description("Tipo del valore del parametro")]
        public string TypeName { get; set; }

        //Nome del parametro nel progetto
        [XmlAttribute("Name")]
        [Description("Nome del parametro nel progetto ELSAVIA")]
        public string Name { get; set; }

        //Nome da visualizzare nella lista dei parametri
        [XmlAttribute("DisplayName")]
        [Description("Nome del parametro visualizzato nella lista. Inserire i caratteri '@_' all'inizio del nome per effettuare la traduzione")]
        public string DisplayName { get; set; }

        //Descrizione del parametro
        [XmlAttribute("Description")]
        [Description("Descrizione del parametro visualizzato nella lista. Inserire i caratteri '@_' all'inizio della descrizione per effettuare la traduzione")]
        public string Description { get; set; }

        //Incremento / decremento ad ogni click
        [XmlAttribute("StepValue")]
        [Description("Valore di incremento/decremento per il parametro")]
        public double StepValue { get; set; }

        //Valore di default
        [XmlAttribute("DefValue")]
        [Description("Valore di default per il parametro")]
        public double DefValue { get; set; }

        //Valore minimo
        [XmlAttribute("MinValue")]
        [Description("Valore minimo per il parametro, se uguale a MaxValue non viene controllato")]
        public double MinValue { get; set; }

        //Valore massimo
        [XmlAttribute("MaxValue")]
        [Description("Valore massimo per il parametro, se uguale a MinValue non viene controllato")]
        public double MaxValue { get; set; }

        //Risoluzione di scalatura tra valore visualizzato nel controllo ed il valore della variabile
        [XmlAttribute("Resolution")]
        [Description("Valore di scalatura del valore per la lettura e la scrittura nel controllo")]
        public int Resolution { get; set; }

        //Numero di cifre decimali
        [XmlAttribute("DecimalDigits")]
        [Description("Numero di cifre dopo la virgola")]
        public int DecimalDigits { get; set; }

        //Flag di sola lettura
        [XmlAttribute("ReadOnly")]
        [Description("Flag per attivazione modifica")]
        public bool ReadOnly { get; set; }

        #endregion

        /// <summary>
        /// Copia il contenuto di una variabile defile con il suo parametro associato
        /// </summary>
        /// <param name="p"></param>
        public void UpdateFrom(Parameter p)
        {
            // Each differing field sets Changed, so a merge that alters nothing leaves the flag as
            // it was.
            if (Id != p.Id)
            {
                Id = p.Id;
                Changed = true;
            }
            if (Name != p.Name)
            {
                Name = p.Name;
                Changed = true;
            }
            //Se il DisplayName è vuoto lo imposta uguale al Name
            if ((String.IsNullOrEmpty(this.DisplayName)))
            {
                // This fills only a missing DisplayName and does not set Changed; a DisplayName
                // edited by the user is kept.
                this.DisplayName = this.Name;
            }
            //Aggiorna la descrizione solo se la variabile ne contiene una non vuota
            if (!String.IsNullOrEmpty(p.Description))
            {
                // An empty description in the source never clears the local one, but any non-empty
                // one sets Changed even if it is equal.
                Description = p.Description;
                Changed = true;
            }
        }
        /// <summary>
        /// Builds a parameter from a define variable whose value contains one of the '|'-separated
        /// names in varName and an id in parentheses, such as "PAR(12)" giving Id 12; returns null
        /// when no name matches or no "(digits)" group is found. The match is case-insensitive
        /// because both sides are upper-cased with the invariant culture.
        /// </summary>
        public static Parameter FromDefine(ELSAVIADefineVariable v, string varName)
        {
            //Ricava ID dal nome della variabile
            string val = v.Val.ToUpper(CultureInfo.InvariantCulture);
            //Verifica se è una variabile da usare nella lista
            string[] vars = varName.ToUpper(CultureInfo.InvariantCulture).Split(new char[] { '|' });
            //Verifica se il nome della variabile del progetto contiene uno dei nomi da ricercare per creare il parametro.
            bool vTrovata = false;
            // An empty segment, as in "A||B", makes Contains true for every value.
            foreach (string s in vars)
            {
                if (val.Contains(s))
                {
                    vTrovata = true;
                    break;
                }
            }
            // Only the first "(digits)" group counts, so "X(3)(7)" gives 3.
            if (!vTrovata) return null;

            int id = -1;

            //Crea l'espressione regolare per la ricerca parametri in liste
            if (_regFind == null) _regFind = new Regex(@"\([0-9]+\)");

            //Cerca la sottostringa che contiene l'id
            Match m = _regFind.Match(val);

            if (!m.Success) return null;

            //Ricava l'ID
            string idString = m.Value;

            // The regex already limits the match to digits in parentheses, so only parentheses
            // need stripping.
            idString = idString.Replace("(", "");
            idString = idString.Replace(")", "");
            idString = idString.Trim();

            try
            {
                // Digits that overflow Int32 fall into the catch and leave the id at -1.
                id = System.Convert.ToInt32(idString);
            }
            catch
            {
                id = -1;
            }

            //Crea un nuovo parametro
            Parameter p = new Parameter();
            
            //Assegna l'ID (se = -1 la variabile era stata creata a mano)
            p.Id = id;
            
            //Assegna il nome
            p.Name = v.Name;

            //Imposta il DisplayName
            p.DisplayName = p.Name;

            //Imposta la descrizione se esiste
            p.Description = v.VarDescription;

            //Se la variabile non ha una descrizione impostata, usa un segnaposto
            if (String.IsNullOrEmpty(p.Description)) p.Description = "?";

            //Di default non vanno scalati
            p.Resolution = 1;

            return p;
        }


        
    }
}
