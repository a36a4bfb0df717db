/*
 * Holds the find options and the list of past search strings, and stores them in the single
 * FindData element of an existing XML file. ELSAVIAFindLastStrings keeps those strings free of
 * duplicates and trims the list to MaxSize when a new one is added. Load reads each known child
 * element of FindData and falls back to the default for any value that does not parse. Save
 * rewrites all children of that element from the current values.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace LORDEZO.Core.Services.Finder
{
    public class ELSAVIAFindLastStrings:System.Collections.Generic.List<string>
    {
        public ELSAVIAFindLastStrings()
        {
            this.MaxSize = 50;
        }

        /// <summary>
        /// Limit applied by AddFindString, 50 by default; zero or a negative value turns trimming
        /// off.
        /// </summary>
        public int MaxSize
        {
            get;set;
        }
        /// <summary>
        /// Example with MaxSize 50 and 50 strings: adding a new one gives 51, and RemoveRange(49,
        /// 1) drops the item at index 49, the one added just before it, leaving 50 with the new
        /// string last. The duplicate test is List.Contains, which is case-sensitive.
        /// </summary>
        public void AddFindString(string str)
        {
            if (this.Contains(str))
                return;

            this.Add(str);

            if(MaxSize>0)
                if(this.Count>MaxSize)
                {
                    this.RemoveRange(MaxSize-1,this.Count-MaxSize);
                }
        }
    }

    public class ELSAVIAFindSettings
    {
        protected ELSAVIAFindLastStrings _findStrings = new ELSAVIAFindLastStrings();
        /// <summary>
        /// Defaults are all source kinds and project scope; CaseSensitive and WholeWord start
        /// false.
        /// </summary>
        public ELSAVIAFindSettings()
        {
            this.FindSourceType = LORDEZO.Core.Services.Finder.FindSourceType.fstAll;
            this.FindType = LORDEZO.Core.Services.Finder.FindType.ftProject;
        }

        public FindSourceType FindSourceType
        {
            get;set;
        }
        public FindType FindType
        {
            get;set;
        }
        public ELSAVIAFindLastStrings FindStrings
        {
            get
            {
                return _findStrings;
            }
        }

        public bool CaseSensitive
        {
            get;set;
        }
        public bool WholeWord
        {
            get;set;
        }

        /// <summary>
        /// Nothing is read unless exactly one FindData element exists, and child names it does not
        /// know are ignored. Existing strings are kept, and loaded ones are added through Add,
        /// skipping empty and duplicate text, so AddFindString's MaxSize limit is not applied here.
        /// </summary>
        public void Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
                XmlNodeList lst = doc.GetElementsByTagName("FindData");

                if (lst.Count == 1)
                {
                    foreach (XmlNode node in lst[0].ChildNodes)
                    {
                        if (node.Name == "FindStrings")
                        {
                            foreach (XmlNode item in node.ChildNodes)
                            {
                                string str = item.InnerText;
                                if (!string.IsNullOrEmpty(str))
                                {
                                    if (!FindStrings.Contains(str))
                                        FindStrings.Add(str);
                                }
                            }
                        }
                        else if (node.Name == "FindSourceType")
                        {
                            // A name that Enum.Parse rejects resets the field to its default
                            // instead of keeping the earlier value.
                            try
                            {
                                this.FindSourceType = (FindSourceType)Enum.Parse(typeof(FindSourceType), node.InnerText);
                            }
                            catch
                            {
                                this.FindSourceType = LORDEZO.Core.Services.Finder.FindSourceType.fstAll;
                            }
                        }
                        else if (node.Name == "FindType")
                        {
                            try
                            {
                                this.FindType = (FindType)Enum.Parse(typeof(FindType), node.InnerText);
                            }
                            catch
                            {
                                this.FindType = LORDEZO.Core.Services.Finder.FindType.ftProject;
                            }
                        }
                        else if (node.Name == "CaseSensitive")
                        {
                            try
                            {
                                CaseSensitive = Convert.ToBoolean(node.InnerText);
                            }
                            catch
                            {
                                CaseSensitive = false;
                            }
                        }
                        else if (node.Name == "WholeWord")
                        {
                            try
                            {
                                WholeWord= Convert.ToBoolean(node.InnerText);
                            }
                            catch
                            {
                                WholeWord = false;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Requires an existing file with exactly one FindData element and otherwise returns
        /// without writing. The children are rebuilt from scratch, and each enum is stored as its
        /// ToString text, which Enum.Parse in Load reads back.
        /// </summary>
        public void Save(string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
                XmlNodeList lst = doc.GetElementsByTagName("FindData");

                if (lst.Count != 1)
                    return;

                lst[0].RemoveAll();
                XmlNode node = doc.CreateElement("FindStrings");
                foreach (string str in FindStrings)
                {
                    XmlNode item = doc.CreateElement("FindString");
                    item.InnerText = str;
                    node.AppendChild(item);
                }
                lst[0].AppendChild(node);

                node = doc.CreateElement("FindSourceType");
                node.InnerText = this.FindSourceType.ToString();
                lst[0].AppendChild(node);

                node = doc.CreateElement("FindType");
                node.InnerText = this.FindType.ToString();
                lst[0].AppendChild(node);

                node = doc.CreateElement("CaseSensitive");
                node.InnerText = this.CaseSensitive.ToString();
                lst[0].AppendChild(node);

                node = doc.CreateElement("WholeWord");
                node.InnerText = this.WholeWord.ToString();
                lst[0].AppendChild(node);

                doc.Save(path);
            }
            catch
            {
            }
        }
    }
}
