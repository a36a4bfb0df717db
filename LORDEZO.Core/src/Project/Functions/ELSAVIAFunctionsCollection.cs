using System;
using System.Collections.Generic;
using LORDEZO.Core.CodeGenerator;

namespace LORDEZO.Core.Project.Functions
{
	/// <summary>Definizione di libreria</summary>
    public class ELSAVIAFunctionsCollection : Dictionary<string, ELSAVIAFunction>
    {
		// lista delle funzioni di lioreria
		/// <summary>Aggiunge una libreria alla collezione</summary>
		public void AddRange(ELSAVIAFunctionsCollection list)
		{
			// A name that is already present keeps its first entry; later duplicates are skipped
			// without an error.
			foreach (ELSAVIAFunction func in list.Values)
			if (!ContainsKey(func.Name))
				Add(func.Name, func);
		}

		/// <summary>Ricerca una funzione nella libreria</summary>
		public ELSAVIAFunction FindFunction(string name)
		{
			// This is a linear scan that ignores case, unlike the dictionary's own lookup, which
			// respects case.
			foreach (string key in Keys)
			{
				if (string.Compare(key, name, true) == 0)
					return this[key];
			}
			return null;
		}

		/// <summary>Esegue il parsing dei sorgenti del programma e genera la lista delle funzioni ricavate</summary>
		public void ParseCode(List<string> strings,  IVTBCodeGenerator generator)
		{
			// A null generator leaves the existing contents untouched instead of clearing them.
			if (generator == null)
				return;
			ELSAVIAFunctionsCollection functions = generator.ParseCodeForFunctions(strings);
			// The list is cleared only after parsing succeeds, so an exception from the generator
			// keeps the old functions.
			Clear();
			AddRange(functions);
		}
		/// <summary>Esegue il parsing del codice passato come testo unico</summary>
		public void ParseCode(string code, IVTBCodeGenerator generator)
		{
			// Splitting on '\n' only leaves a '\r' at the end of CRLF lines; the generator gets
			// these lines as they are.
			string[] strings = code.Split(new char[] {'\n'});
			List<string> lst = new List<string>();
			lst.AddRange(strings);
			ParseCode(lst, generator);
		}
	}
}
