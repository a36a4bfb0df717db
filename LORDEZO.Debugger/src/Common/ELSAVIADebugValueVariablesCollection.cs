using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

using Velrazo.Core.Extensions;

namespace LORDEZO.Debugger.Common
{
    /// <summary>
    /// ELSAVIA debug variable value collection
    /// </summary>
    public class ELSAVIADebugValueVariablesCollection : ObservableCollection<ELSAVIADebugValueVariable>
    {
        /// <summary>
        /// Determines if the collection 
        /// contains a variable with the specified name
        /// </summary>
        /// <param name="name">Variable name to search</param>
        /// <returns>True if variable is found</returns>
        public bool Contains(string name)
        {
            foreach (ELSAVIADebugValueVariable item in this)
            {
                if (string.Compare(name, item.Name, true) == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns a filtered list
        /// </summary>
        /// <param name="s">Search string</param>
        /// <returns>Filtered collection</returns>
        public ELSAVIADebugValueVariablesCollection GetFilteredList(string s)
        {
            ELSAVIADebugValueVariablesCollection coll = new ELSAVIADebugValueVariablesCollection();

            foreach (ELSAVIADebugValueVariable item in this)
            {
                if (string.IsNullOrEmpty(s)) 
                {
                    coll.Add(item);
                    continue;
                }

                if (PxStringExtension.Contains(item.Name, s, false))
                {
                    coll.Add(item);
                    continue;
                }
            }

            return coll;
        }

        /// <summary>
        /// Find a variable by name
        /// </summary>
        /// <param name="name">Variable name to Find</param>
        /// <returns>Found variable or null</returns>
        public ELSAVIADebugValueVariable Find(string name)
        {
            foreach (ELSAVIADebugValueVariable item in this)
            {
                if (string.Compare(name, item.Name, true) == 0)
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a string array with variable names
        /// </summary>
        /// <returns>Variable names array</returns>
        public string[] GetVariableNames()
        {
            List<string> strList = new List<string>();

            foreach (ELSAVIADebugValueVariable item in this)
            {
                strList.Add(item.Name);
            }

            return strList.ToArray();
        }

        /// <summary>
        /// Returns the lines of a saved name file without changing this collection. Returns null
        /// when the file is missing or cannot be read.
        /// </summary>
        public string[] Load(string filename)
        {
            if (!File.Exists(filename)) { return null; }

            string[] lines = null;

            try 
            {
                lines = File.ReadAllLines(filename);
            }
            catch 
            {
                lines = null;
            }

            return lines;
        }

        /// <summary>
        /// Saves variable names to file
        /// </summary>
        /// <param name="filename">Filename</param>
        public void Save(string filename)
        {
            StringBuilder strBuilder = new StringBuilder();

            foreach (ELSAVIADebugValueVariable item in this)
            {
                strBuilder.AppendLine(item.Name);
            }

            File.WriteAllText(filename, strBuilder.ToString());
        }
      
    }
}
