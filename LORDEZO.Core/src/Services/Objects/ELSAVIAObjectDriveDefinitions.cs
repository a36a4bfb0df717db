/*
 * Loads the parameters and monitors a drive offers from an XML file into two collections, which
 * the constructor creates empty. Load returns false when the file cannot be read or parsed, or
 * when a single Parameters or Monitors element has no children. A missing or repeated element is
 * skipped, and its collection stays as it was.
 */
using System.Security.Cryptography;
using System.Xml;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectDriveDefinitions
    {
        #region Properties

        public ELSAVIAObjectDriveParametersCollection Parameters { get; set; }
        
        public ELSAVIAObjectDriveMonitorsCollection Monitors { get; set; }
        
        #endregion

        #region Public Methods

        public ELSAVIAObjectDriveDefinitions()
            : base()
        {
            this.Parameters = new ELSAVIAObjectDriveParametersCollection();
            this.Monitors = new ELSAVIAObjectDriveMonitorsCollection();
        }

        public bool Load(string filename)
        {
            bool bRet = true;

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(filename);
                XmlNodeList nodes = doc.GetElementsByTagName("Parameters");
                // Only an element that occurs exactly once is read, and it is searched for
                // anywhere in the document by tag name. A failure on Parameters returns before
                // Monitors is read.
                if (nodes != null && nodes.Count == 1)
                {
                    if (!this.Parameters.FromXml(nodes[0])) { return false; }
                }
                nodes = doc.GetElementsByTagName("Monitors");
                if (nodes != null && nodes.Count == 1)
                {
                    if (!this.Monitors.FromXml(nodes[0])) { return false; }
                }
            }
            catch
            {
                bRet = false;
            }
            return bRet;
        }

        #endregion
        
    }
}
