using System.Collections.Generic;
using System.Xml.Serialization;
using LORDEZO.Core.Properties;
using Velrazo.Core.Globalization;
namespace LORDEZO.DataExporter
{
    /// <summary>
    /// Impostazioni del plugin
    /// </summary>
    public class DataExporterSettingsCollection: List<Setting>
    {
        #region Costruttori

        public DataExporterSettingsCollection():base()
        {
        }

        #endregion

        #region Funzioni

        /// <summary>
        /// Crea le impostazioni di default
        /// </summary>
        public void CreateDefault()
        {
            //Elenca le impostazioni default
            Add(new Setting("ConnectionType", "ETHERNET"));
            // Values are stored as strings; whatever reads them has to parse them.
            Add(new Setting("CommPort", "1"));
            Add(new Setting("Badrate", "115200"));
            Add(new Setting("IPAddr", "10.0.0.80"));
            Add(new Setting("IPPort", "6000"));
            Add(new Setting("Timeout", "1000"));
            Add(new Setting("QuoteResolution", "1000"));
        }

        /// <summary>
        /// Getting returns true if any setting has changed; setting writes the same flag on every
        /// setting.
        /// </summary>
        public bool Changed
        {
            get
            {
                //Scorre i dati
                foreach(Setting s in this)
                {
                    //Se uno solo di questi è cambiato la variabile diventa vera
                    if (s.Changed) return true;
                }

                return false;
            }
            set
            {
                //Imposta tutti i dati a seconda del valore che hanno
                foreach (Setting s in this)
                {
                    s.Changed = value;
                }
            }
        }
        #endregion


        #region Overrides

        /// <summary>
        /// Ritorna il valore del campo nell'albero del documento, tradotto
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return Locale.Instance["@_Impostazioni"];
        }

        #endregion


    }
}
