using System;
using System.Collections.Generic;

namespace EldeTro.CANOpen.COP
{
    /// <summary>
    /// One PDO of a node in the .cop data; NMAP is the count written, NMAPPA the count of VCB
    /// lines read, and PCFG bits choose the optional fields.
    /// </summary>
    public class Spdo
    {
        public string TYPO;
        public List<Map> Mappa;

        public Int16 INDPDO;
        public Int16 COB_ID;
        public string MODO;
        public Int16 BYTE;
        public Int16 PCFG;
        public Int16 COMM;
        public int INH;
        public int EVENT;
        public Int16 NMAP;
        public Int16 NMAPPA;

        public Spdo()
        {
            Mappa = new List<Map>();
        }
    }
}
