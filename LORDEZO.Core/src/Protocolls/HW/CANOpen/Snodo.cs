/*
 * One node slot: its PDO and parameter lists, their counts, node id, and in ADDNODO the address
 * where RiempiDatiCan started writing its bytes.
 */
using System;
using System.Collections.Generic;

namespace LORDEZO.Core.Protocolls.HW.CANOpen
{
    public class Snodo
    {
        public List<Spdo>   Pdo;
        public List<Par>    Para;

        public int ADDNODO;
        public Int16 NPDO;
        public Int16 NPAR;
        public Int16 IDNODO;
        public Int16 NPCFG;
        public Int16 TOCFG;

        public Snodo()
        {
            Pdo = new List<Spdo>();
            Para = new List<Par>();
        }

    }
}
