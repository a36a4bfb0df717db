/*
 * Opens a project file as XML and copies the Description and Target children of a root "Progetto"
 * element into a new data object. A missing or unreadable file yields null; Path is not set here.
 */
using System.IO;
using System.Xml;

namespace LORDEZO.Core.Project.Serialization
{
    /// <summary>
    /// Classe per la lettura delle info su un progetto da formato XML
    /// </summary>
    public class ELSAVIAProjectXMLInfoReader : ELSAVIAProjectInfoReaderBase
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        public ELSAVIAProjectXMLInfoReader() : base()
        {
        }

        /// <summary>
        /// Legge le info su un progetto
        /// </summary>
        /// <returns></returns>
        public override ELSAVIAProjectInfoData ReadProjectData(string pth)
        {
            if ( !File.Exists(pth) ) return null;
            ELSAVIAProjectInfoData pd = new ELSAVIAProjectInfoData();

            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            doc.XmlResolver = null;
            try
            {
            doc.Load(pth);
            // ChildNodes of the document holds only top-level nodes, so "Progetto" matches only as
            // the root element.
            foreach ( XmlNode node in doc.ChildNodes )
            {
                if ( node.Name == "Progetto" )
                {
                    //dati
                    foreach ( XmlNode node1 in node.ChildNodes )
                    {
                        // Only direct children are read; a repeated tag overwrites the earlier
                        // value, and an absent one leaves the property null.
                        if ( node1.Name == "Description" )
                        {
                            pd.Description = node1.InnerText;
                        }
                        else if ( node1.Name == "Target" )
                        {
                            pd.TargetName = node1.InnerText;
                        }
                    }
                    break;
                }
            }
            }
            catch
            {
                // Any load or parse failure gives null, the same result as a missing file.
                pd = null;
            }

            return pd;
        }
    }
}
