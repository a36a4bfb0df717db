using LORDEZO.Debugger;

namespace LORDEZO.DebuggerView.Controls
{
    /// <summary>
    /// Implenta un item di log da visualizzare sulla lista
    /// Implements a log item to be displayed on the list
    /// </summary>
    public class LogItem
    {
        /// <summary>
        /// Inizializza la classe
        /// Initializes the class
        /// </summary>
        /// <param name="prog">Progressivo locale / Local progressive</param>
        /// <param name="log">Informazioni di log salvate soravanti / Log informations saved superabove</param>
        public LogItem(int prog, ELSAVIADebugLogInfo log)
        {
            // The progressive number is assigned by the caller and is kept as given.
            Prog = prog;
            Log = log;            
        }

        /// <summary>
        /// Restituisce e imposta il valore del progressivo locale
        /// Gets and sets the local progressive value
        /// </summary>
        public int Prog { get; set; }

        /// <summary>
        /// Restituisce il valore del numero tick dal quale inizia il log
        /// Returns the value of the tick number from the which the log begins
        /// </summary>
        public int Time
        {
            get
            {
                // Time falls back to -1 when no log record is attached, so a missing record is
                // told apart from tick 0.
                if (Log == null) return -1;
                else
                    return Log.Time;
            }
        }

        /// <summary>
        /// Restituisce l'identificatgive del log <see cref="ELSAVIALog"/>
        /// Returns the log identifier <see cref="ELSAVIALog"/>
        /// </summary>
        public int Id
        {
            get
            {
                // Id falls back to -1 in the same way when no log record is attached.
                if (Log == null) return -1;
                else
                    return Log.LogType;
            }
        }

        /// <summary>
        /// Restituisce la descrizione dle log
        /// Returns the log description
        /// </summary>
        public string Description
        {
            get
            {
                // Description falls back to an empty string, so ToString never concatenates a
                // null.
                if (Log == null) return "";
                else return Log.Description;
            }
        }

        /// <summary>
        /// Restituisce e imposta informazioni di log ricavati dal controllore runtime
        /// Returns and sets log information obtained from the runtime controller
        /// </summary>
        public ELSAVIADebugLogInfo Log { get; set; }


        /// <summary>
        /// Restituisce la versione in formato stringa del log
        /// Returns the log version in string format
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The fields are separated by tabs, for example "PROG:3\tTIME:120\tID:5\t(text)". A
            // missing log prints TIME:-1, ID:-1 and "()".
            var str = "PROG:" + Prog.ToString() + "\t" +
                        "TIME:" + Time.ToString() + "\t" +
                        "ID:" + Id.ToString() + "\t" +
                        "(" + Description + ")";

            return str;
        }
    }
}
