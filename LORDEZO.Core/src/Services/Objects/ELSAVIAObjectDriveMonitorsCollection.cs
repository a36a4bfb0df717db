/*
 * Holds the monitors a drive offers, with deep copying, lookup by name and XML reading and
 * writing. FromXml builds one monitor per child node through ELSAVIAObjectDriveMonitor.FromXml and
 * keeps only those that parse. ToXml writes a Monitors node with each monitor's own output inside
 * it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Contenitore per i dati dei monitor gestiti con il driver
    /// </summary>
    public class ELSAVIAObjectDriveMonitorsCollection : List<ELSAVIAObjectDriveMonitor>
    {
        /// <summary>
        /// Each monitor is cloned, so the copy shares no items with this list.
        /// </summary>
        public ELSAVIAObjectDriveMonitorsCollection Clone()
        {
            ELSAVIAObjectDriveMonitorsCollection mTmp = new ELSAVIAObjectDriveMonitorsCollection();
            foreach (ELSAVIAObjectDriveMonitor prm in this)
            {
                mTmp.Add(prm.Clone());
            }

            return mTmp;
        }

        #region Public Methods

        /// <summary>
        /// Returns the first monitor whose name matches exactly, or null. When names are
        /// duplicated, the later entries are never returned.
        /// </summary>
        public ELSAVIAObjectDriveMonitor FindMonitor(string name)
        {
            foreach (ELSAVIAObjectDriveMonitor mon in this)
            {
                if (mon.Name == name)
                {
                    return mon;
                }
            }

            return null;
        }

        public string[] GetMonitorsNames()
        {
            List<string> names = new List<string>();
            foreach (ELSAVIAObjectDriveMonitor prm in this)
            {
                names.Add(prm.Name);
            }

            return names.ToArray();
        }

        #endregion

        #region XML Serialization

        public bool FromXml(XmlNode node)
        {
            return this.FromXml(node, "1.0");
        }

        /// <summary>
        /// The list is cleared first, so a null or childless node returns false and leaves the list
        /// empty. Children that fail to parse are skipped, and the result is still true even if
        /// none of them parsed.
        /// </summary>
        public bool FromXml(XmlNode node, string version)
        {
            this.Clear();
            if (node == null) { return false; }
            if (node.ChildNodes.Count <= 0) { return false; }

            foreach (XmlNode item in node.ChildNodes)
            {
                ELSAVIAObjectDriveMonitor mPar = ELSAVIAObjectDriveMonitor.FromXml(item);
                if (mPar != null)
                {
                    this.Add(mPar);
                }
            }

            return true;
        }

        public void ToXml(PxXmlOutput output)
        {
            output.Node("Monitors").Within();
            foreach (ELSAVIAObjectDriveMonitor mon in this)
            {
                mon.ToXml(output);
            }
            output.EndWithin();
        }

        #endregion
    }
}
