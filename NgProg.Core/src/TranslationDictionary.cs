/*
 * Loads the table that NgProgLocalizer.Translate reads. Each key, with its @_ prefix removed, maps
 * to text for one language, or to the key itself when no translation exists.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace NgProg.Core
{
    /// <summary>
    /// Class for translate strings
    /// </summary>
    public class TranslationDictionary : Dictionary<string, string>
    {
        public TranslationDictionary()
        {
        }

        /// <summary>
        /// Load the language file
        /// </summary>
        /// <param name="lang"></param>
        public void LoadTranslation( string lang)
        {
            // The file is looked up in the process's current directory, not necessarily beside the
            // executable.
            string filename = System.IO.Path.Combine(Environment.CurrentDirectory, "NgProg.lang");
            XmlDocument doc = new XmlDocument();
            // With a null XmlResolver, loading does not fetch external resources referenced by the
            // file, such as DTDs.
            doc.XmlResolver = null;

            // Cleared first, so a missing file leaves the table empty and Translate returns keys
            // unchanged.
            Clear();

            try
            {
                doc.Load(filename);
  
                var nodeList = doc.GetElementsByTagName("String");
                
                foreach (XmlNode node in nodeList)
                {
                    var attributo = node.Attributes["Text"];

                    if (attributo != null)
                    {
                        string key = attributo.Value;
                        if (!string.IsNullOrEmpty(key))
                        {
                            key = key.Replace("@_", "");
                            if (!ContainsKey(key))
                                Add(key, key);
                                                        
                            if (node.HasChildNodes)
                            {
                                foreach (XmlNode childNode in node.ChildNodes)
                                {
                                    // With lang eng, the element <String
                                    // Text="@_Key"><eng>Value</eng></String> maps Key to Value. A
                                    // later String with the same key and a matching child replaces
                                    // the earlier text.
                                    if (childNode.Name == lang)
                                    {
                                        this[key] = childNode.InnerText;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are logged rather than thrown, and entries read before the error remain.
                NgProgServices.Logger.Log(LoggerType.ERROR, ex.Message);
            }

        }
    }
}
