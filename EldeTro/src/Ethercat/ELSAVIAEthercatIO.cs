/*
 * Keeps the ordered variables of one EtherCAT input or output area and fills the holes between
 * them with USINT fillers. Bit offsets and sizes are held as strings and parsed on each use.
 * AddVariable pads the gap before each variable it appends. AllineateMemory rescans the whole list
 * through a static per-bit map and inserts 8-bit fillers into gaps of a byte or more. Dimension
 * and OffsFirst read the last and first entries, so they assume the list is sorted by offset.
 */
using System;

namespace EldeTro.Ethercat
{
    /// <summary>
    /// Contenitore di informazioni di input/output di Ethercat
    /// </summary>

    public class ELSAVIAEthercatIO
    {
        #region Membri

        /// <summary>
        /// One int per bit: Mem marks occupied bits with 1, and AddrList holds the index in
        /// Variables of the variable covering that bit.
        /// </summary>
        private struct Mvar
        {
            public int[] Mem;
            public int[] AddrList;
        }

        /// <summary>
        /// Static, so every instance shares one map; AllineateMemory allocates its arrays only
        /// while Mem is null.
        /// </summary>
        private static Mvar MyMem; //la memoria intera

        #endregion

        /// <summary>
        /// Variabili della ingresso o uscita
        /// </summary>
        public ELSAVIAEthercatIO()
        {
            Variables = new ELSAVIAEthercatVariables();
        }

        public ELSAVIAEthercatVariables Variables { get; private set; }

        /// <summary>
        /// Contatore delle variabili Fitt nel rowset
        /// </summary>

        public static int CountFittVar { get; set; }

        /// <summary>
        /// Name prefix for the fillers AddVariable creates; the static CountFittVar is appended and
        /// then incremented, so filler names keep counting across objects.
        /// </summary>
        public string TempFitt { get; set; }

        public int Dimension
        {
            get
            {
                try
                {
                    // Byte just past the last variable: BitOffs 24 with BitSize 8 ends at bit 32,
                    // giving 4; an end at bit 36 also gives 4, since the division truncates.
                    return (int.Parse(Variables[Variables.Count - 1].BitOffs) + int.Parse(Variables[Variables.Count - 1].BitSize))/8;
                }
                catch
                {
                    return 0;
                }
            }
        }

        /// <summary>
        /// Ritorna l'offset del primo byte
        /// </summary>
        public int OffsFirst
        {
            get
            {
                // Needs at least one variable; bit 16 gives byte 2 and bit 12 gives byte 1.
                return (int.Parse(Variables[0].BitOffs))/8;
            }
        }

        /// <summary>
        /// Aggiunge la variabile e riempie i buchi vuoti tra una variabile e la posizione di offset
        /// </summary>
        public void AddVariable(ELSAVIAEthercatVariable Var, Int32 Min, Int32 Max)
        {
            if (Variables.Count > 0)
            {
                if (Variables[Variables.Count - 1].BitOffs != Var.BitOffs)
                {
                    int BitMaxPrec = int.Parse(Variables[Variables.Count - 1].BitOffs) + int.Parse(Variables[Variables.Count - 1].BitSize);
                    int BitOffs = int.Parse(Var.BitOffs);
                    // Example: the previous variable at bit 0 with size 8 ends at 8, and a new one
                    // at bit 24 gives deltaBit 16 and deltaByte 2, so a 16-bit filler at bit 8
                    // goes in before it.
                    if (BitMaxPrec != BitOffs)
                    {
                        int deltaBit = BitOffs - BitMaxPrec;
                        int deltaByte = deltaBit/8;
                        var rw = new ELSAVIAEthercatVariable();
                        rw.BitOffs = BitMaxPrec.ToString();
                        rw.BitSize = deltaBit.ToString();
                        rw.DataType = "USINT";
                        rw.Name = TempFitt + CountFittVar.ToString() + "(" + deltaByte.ToString() + ")";
                        CountFittVar++;
                        Variables.Add(rw);
                    }

                }
            }
            Variables.Add(Var);
        }

        public string ByteSize { get; set; }

        /// <summary>
        /// Ritorna l'index sull'array delle variabili dove offsetbit è esattamente
        /// </summary>
        public Int32 GetIndexByBitOffs(Int32 BitOffs)
        {
            for (int i = 0; i < Variables.Count; i++)
            {
                // Each BitOffs is parsed here, so a non-numeric one throws; the first matching
                // entry wins.
                if (BitOffs == int.Parse(Variables[i].BitOffs))
                {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Resetta la memoria
        /// </summary>
        public static void ResetMemory()
        {
            // Only Mem is cleared, but AllineateMemory allocates both arrays whenever Mem is null,
            // sized to that call's list.
            MyMem.Mem = null;
        }

        /// <summary>
        /// Cerca i buchi vuoti allineandoli
        /// </summary>
        public void AllineateMemory(string NameVar, ref Int32 ProgCount)
        {
            // Min is the lowest start bit and Max the highest end bit (offset plus size) over all
            // variables; the map has one entry per bit.
            Int32 Max = 0, Min = int.MaxValue, Addr, size;
            var vari = new ELSAVIAEthercatVariable();
            var DatiDiRiportarevariable = new ELSAVIAEthercatVariables();
            Int32 Count, maxbytebit, IndiceProgressivoRicerca = 0, ContaInseriti = 0, AppAddr;

            for (int i = 0; i < Variables.Count; i++)
            {
                Addr = int.Parse(Variables[i].BitOffs);
                if (Addr < Min)
                    Min = Addr;
                size = int.Parse(Variables[i].BitSize);
                Addr = Addr + size;
                if (Addr > Max)
                    Max = Addr;
            }
            if (MyMem.Mem == null)
            {
                MyMem.AddrList = new int[Max];
                MyMem.Mem = new Int32[Max];
            }
            for (int i = 0; i < MyMem.Mem.Length; i++)
                MyMem.Mem[i] = 0;

            for (int i = 0; i < Variables.Count; i++)
            {
                Addr = int.Parse(Variables[i].BitOffs);
                size = int.Parse(Variables[i].BitSize);
                for (int j = Addr; j < Addr + size; j++)
                {
                    MyMem.AddrList[j] = i;
                    MyMem.Mem[j] = 1;
                }
            }

            AppAddr = 0;
            IndiceProgressivoRicerca = 0;
            ContaInseriti = 0;
            for (int i = 0; i < MyMem.Mem.Length; i++)
            {
                // Bits below Min are never scanned, so no filler goes in front of the first
                // variable.
                if (i >= Min)
                {
                    // A free bit starts a gap; an occupied bit instead sets
                    // IndiceProgressivoRicerca to its owner's index plus ContaInseriti, the
                    // fillers inserted so far.
                    if (MyMem.Mem[i] == 0)
                    {
                        AppAddr = i;
                        Count = 0;
                        do
                        {
                            // i moves forward through the gap; afterwards it is stepped back so
                            // the outer loop continues at the first occupied bit after it.
                            if (MyMem.Mem[i] != 0)
                                break;
                            Count++;
                            i++;
                        } while (i != MyMem.Mem.Length);
                        i--;
                        // Only whole bytes get fillers: a 20-bit gap yields two 8-bit fillers and
                        // its last 4 bits stay empty.
                        maxbytebit = Count/8;
                        for (int j = 0; j < maxbytebit; j++)
                        {
                            vari = new ELSAVIAEthercatVariable();
                            // ProgCount is passed by ref so the caller's numbering continues
                            // across calls.
                            vari.Name = NameVar + ProgCount.ToString();
                            ProgCount++;
                            vari.DataType = "USINT";
                            vari.BitSize = "8";
                            vari.BitOffs = AppAddr.ToString();
                            AppAddr += 8;
                            DatiDiRiportarevariable.Add(vari);
                        }
                        // The gap's fillers go in address order right after the variable that
                        // the scan last met before the gap.
                        if ((maxbytebit > 0) && (DatiDiRiportarevariable.Count != 0))
                        {
                            for (int j = 0; j < DatiDiRiportarevariable.Count; j++)
                            {
                                vari = new ELSAVIAEthercatVariable();
                                vari.BitOffs = DatiDiRiportarevariable[j].BitOffs;
                                vari.BitSize = DatiDiRiportarevariable[j].BitSize;
                                vari.DataType = DatiDiRiportarevariable[j].DataType;
                                vari.Name = DatiDiRiportarevariable[j].Name;
                                // Example: variables at bits 0-7 (index 0) and 24-31 (index 1)
                                // leave a 16-bit gap, so fillers at bits 8 and 16 go to positions
                                // 1 and 2; AddrList still says index 1 for bit 24, and adding
                                // ContaInseriti 2 gives its real position 3.
                                Variables.Insert(IndiceProgressivoRicerca + 1 + j, vari);
                                ContaInseriti++;
                            }
                            DatiDiRiportarevariable.Clear();
                        }
                    }
                    else
                        IndiceProgressivoRicerca = MyMem.AddrList[i] + ContaInseriti;
                }
            }
            if (DatiDiRiportarevariable.Count != 0)
            {
                for (int j = 0; j < DatiDiRiportarevariable.Count; j++)
                {
                    vari = new ELSAVIAEthercatVariable();
                    vari.BitOffs = DatiDiRiportarevariable[j].BitOffs;
                    vari.BitSize = DatiDiRiportarevariable[j].BitSize;
                    vari.DataType = DatiDiRiportarevariable[j].DataType;
                    vari.Name = DatiDiRiportarevariable[j].Name;
                    Variables.Add(vari);
                }
                DatiDiRiportarevariable.Clear();
            }
        }
    }
        
    
}
