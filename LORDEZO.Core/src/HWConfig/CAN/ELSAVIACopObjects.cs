using System;
using System.Collections.Generic;

namespace LORDEZO.Core.HWConfig.CAN
{
    public class ELSAVIACopMap
    {
        public string Name = String.Empty;
        /// <summary>
        /// Index and subindex are kept as text, not numbers.
        /// </summary>
        public string Idx = "0";       // Valore dell'indice in formato ASCII
        public string SubIdx = "0"; // Valore del subindice in formato ASCII
        public Int16 Len;          // Lunghezza in byte del dato
    }
    public class ELSAVIACopMapCollection : List<ELSAVIACopMap> { }

    public class ELSAVIACopPar
    {
        public string Idx = "0";
        public string SubIdx = "0";
        public string Val = "0";
        public Int16 Nbytes;
    }
    public class ELSAVIACopParCollection : List<ELSAVIACopPar> { }

    public class ELSAVIACopSpdo
    {
        public string TYPO = String.Empty;           // RX o TX
        public string MODO = String.Empty;           // TIPO DI TRASMISSIONE; MANUAL, FAST, SLOW, SOFT
        public Int16 NMAPPA = -1;
        public ELSAVIACopMapCollection Mappa = new ELSAVIACopMapCollection();
        public Int16 INDPDO;          // Indice posizione PDO nell'array
        public Int16 COB_ID;          // Subindex 1	COB-ID used by PDO
        public Int16 BYTE;            // indirizzo presente
        public Int16 PCFG;            // Subindex 2	Transmission Type
        public Int16 COMM;            // Subindex 5	Inhibit Time EMCY
        public Int32 INH;             // Subindex 3	Inhibit Time
        public Int32 EVENT;           // Subindex 5	Event T
        public Int16 NMAP;            // Subindex 0	Number of mapped application objects

        /// <summary>
        /// Returns the transmission-mode code for the PDO; RX in FAST or SLOW adds BYTE to the
        /// base, e.g. FAST with BYTE 3 gives 0x23. Comparisons ignore case, and an unknown mode
        /// returns 0.
        /// </summary>
        public byte GetValModo()
        {
            if (String.Compare(MODO, "MANUAL", true) == 0)
            {
                if (String.Compare(TYPO, "RX", true) == 0) return 80;
                return 96;
            }
            if (String.Compare(MODO, "FAST", true) == 0)
            {
                if (String.Compare(TYPO, "RX", true) == 0) return (byte)(0x20 + BYTE);
                return 0;
            }
            if (String.Compare(MODO, "SLOW", true) == 0)
            {
                if (String.Compare(TYPO, "RX", true) == 0) return (byte)(0x30 + BYTE);
                return 16;
            }
            if (String.Compare(MODO, "SOFT", true) == 0)
            {
                if (String.Compare(TYPO, "RX", true) == 0) return 112;
                return 128;
            }
            return 0;
        }
    }
    public class ELSAVIACopSpdoCollection : List<ELSAVIACopSpdo> { }

    /// <summary>
    /// Messaggio con i parametri COB-ID per l'uso dello SRDO
    /// </summary>
    public class ELSAVIACopTmo
    {
        public Int16 NPCFG;           // INDEX = 0x1280 + (NP-1)
        public Int16 TOCFG;            // (RCM-ID)

        /// <summary>
        /// Formats as "(NPCFG,TOCFG)", e.g. "(1,5)".
        /// </summary>
        public override string ToString()
        {
            return "(" + NPCFG.ToString() + "," + TOCFG.ToString() + ")";
        }
    }
}
