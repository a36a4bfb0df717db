/*
 * A variable record that LoadCOPFile fills for PDOs outside MANUAL and AXI mode: name, type, size
 * code and Pag (node*1000 + PDO).
 */
using System;

namespace LORDEZO.Core.Protocolls.HW.CANOpen
{
    public class Varplc
    {
        public string nome;
        public string tipo;
        public string reg;
        public string rsv1;
        public string rsv2;
        public string rsv3;
        public string nodo;
        public string blk;
        public string vtype;
        public string shared;
        public string nomeexp;
        public Int16 Pag;
    }
}
