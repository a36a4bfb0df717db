using System;

namespace EldeTro.CANOpen.COP
{
    /// <summary>
    /// PLC variable built from a mapped object of the .cop data.
    /// </summary>
    public class Varplc
    {
        public string nome;
        public string tipo;
        public string vtype;
        public Int32 Pag;
    }
}
