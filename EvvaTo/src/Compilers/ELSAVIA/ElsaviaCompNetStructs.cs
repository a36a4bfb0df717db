namespace EvvaTo.Compilers.ELSAVIA
{
    /// <summary>
    /// One variable known to the compiler: name, type index into TipiVar, address and size.
    /// </summary>
    public struct ElsaviaCompNetSvar
    {
        public string Nome;
        public sbyte Tipo;
        public sbyte TipoOrg;
        public string TipoDef;
        public int Code;
        public int Addr;
        public sbyte BitOrg;
        public int Vettore;
        public int Vect;
        public int LenTot;
        public int IsFunc;
        public int Prot;
        public bool Delegate;
    }

    /// <summary>
    /// One type of the language: its name, its class code and its size in bytes.
    /// </summary>
    public struct ElsaviaCompNetSvar1
    {
        public string Tipo;
        public int Code;
        public int Nbyte;
    }

    /// <summary>
    /// One function that the compiled code can call.
    /// </summary>
    public struct ElsaviaCompNetStruFunc
    {
        public string Nome;
        public int Addr;
        public sbyte IsExternal;
        public sbyte TipoReturn;
        public int Npar;
        public sbyte[] TipoPar;
        public int EscludiPlc;

        public ElsaviaCompNetStruFunc()
        {
            TipoPar = new sbyte[ElsaviaCompNet.MAX_PAR_FUNC];
        }
    }

    /// <summary>
    /// One open FOR loop: the step statement that closes each iteration.
    /// </summary>
    public struct ElsaviaCompNetStruFor
    {
        public string Nstep;
    }

    /// <summary>
    /// One DEFINE: the name and the text that replaces it.
    /// </summary>
    public struct ElsaviaCompNetStruDefine
    {
        public string Nome;
        public string Alias;
    }
}
