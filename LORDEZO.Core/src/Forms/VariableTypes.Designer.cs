namespace LORDEZO.Core.Forms
{
    [System.Flags]
    public enum VariableTypes
    {
        /// <summary>
        /// Nessuna variabile
        /// </summary>
        vtNone = 0x00,
        /// <summary>
        /// Variabili di sistema, quelle di default, non compaiono nella view
        /// </summary>
        vtSystem = 0x01,
        /// <summary>
        /// Variabili di programma, definite globalmente dall'utente
        /// </summary>
        vtGlobal = 0x02,
        /// <summary>
        /// Variabili Bit, fanno parte dell'interfaccia I/O
        /// </summary>
        vtBit = 0x04,
        /// <summary>
        /// Variabili Statiche, fanno parte dell'interfaccia I/O
        /// </summary>
        vtStatic = 0x08,
        /// <summary>
        /// Variabili VCB, esistono solo le predefinite e non sono parte dell'interfaccia I/O
        /// </summary>
        vtVCB = 0x10,
        /// <summary>
        /// Variabili Fisse, esistono solo le predefinite e non sono parte dell'interfaccia I/O
        /// </summary>
        vtFixed = 0x20,
        /// <summary>
        /// Variabili define del preprocessore, non sono gestite in questa forma e mai compariranno
        /// </summary>
        vtDefine = 0x40,
        vtPagesVar = 0x80,
        /// <summary>
        /// Tutte le variabili, no define, no variabili di pagina
        /// </summary>
        vtAll = 0x3F,
    }
}
