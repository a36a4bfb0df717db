using System;
using System.Collections.Generic;


namespace EvvaTo.Compilers
{
	/// <summary>
	/// Lista di compilatori caricati.
	/// </summary>
	public class PxCompilerObjectEventsList : List<string>
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public PxCompilerObjectEventsList()
        {           
        }

        /// <summary>
        /// Carica le definizioni da file.
        /// </summary>
        /// <param name="filename">Nome file</param>
        public void LoadFile(string filename)
        {
            // The list is cleared first, so a missing or unreadable file leaves it empty rather
            // than holding the previous contents.
            Clear();
            //Controlla esistenza file
            if (!System.IO.File.Exists(filename))
            {
                return;
            }
            // Read errors are swallowed. AddRange runs only after the whole file is read, so a
            // failed read adds nothing.
            try
            {
                // Legge file
                string[] lines = System.IO.File.ReadAllLines(filename);
                // Lines are added as they are, with no trimming. Blank lines and duplicates are
                // kept, and "Name " does not match "Name".
                AddRange(lines);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Determina se un testo adeve un nome.
        /// </summary>
        /// <param name="str">Testo da ricercare.</param>
        /// <param name="ignoreCase">Impost a true per ignorare differenza tra maiuscole e minuscole.</param>
        /// <returns></returns>
        public bool Contains(string str, bool ignoreCase)
        {
            // Ricerca con attenzione
            if (!ignoreCase)
                return base.Contains(str);

            // Ricerca senza attenzione
            foreach (string tmp in this)
            {
                // This uses a case-insensitive comparison in the current culture. The
                // case-sensitive branch above uses the default ordinal string equality.
                if (String.Compare(tmp, str, true) == 0)
                    return true;
            }
            return false;
        }
    }
}
