/*
 * Holds an object's drive data: a drive name, a data file name, and collections of parameters and
 * monitors. It supports deep copying and XML load and save. FromXml fills the fields from a node's
 * children and hands the Parameters and Monitors elements to their collections. ToXml writes a
 * DriveData node with the same child names. HasData reports whether anything is set: either a data
 * file name, or at least one parameter or monitor.
 */
using System;
using System.Resources;
using System.Xml;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectDriveDataManager
    {
        #region Properties

        public string DataFile { get; set; }

        public string DriveName { get; set; }

        /// <summary>
        /// Always true when DataFile is non-empty. Otherwise it is true only if Parameters or
        /// Monitors is non-null and holds at least one item. E.g. an empty DataFile, Parameters
        /// with 0 items and Monitors null give false.
        /// </summary>
        public bool HasData
        {
            get
            {
                if (string.IsNullOrEmpty(this.DataFile))
                {
                    if (this.Parameters == null && this.Monitors == null)
                    {
                        return false;
                    }
                    if ((this.Parameters == null || this.Parameters.Count <= 0) && (this.Monitors == null || this.Monitors.Count <= 0))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        public ELSAVIAObjectDriveParametersCollection Parameters { get; set; }

        public ELSAVIAObjectDriveMonitorsCollection Monitors { get; set; }

        #endregion

        #region Public Methods

        public ELSAVIAObjectDriveDataManager()
        {
            this.DriveName = "";
            this.DataFile = "";
        }

        /// <summary>
        /// dp must not be null. Empty or null names become empty strings and null collections
        /// become new empty ones, so the copy holds no nulls. The collections are copied with their
        /// Clone methods, which clone each item, so edits to the copy's items do not reach dp.
        /// </summary>
        public ELSAVIAObjectDriveDataManager(ELSAVIAObjectDriveDataManager dp)
        {
            // Clone
            if (!string.IsNullOrEmpty(dp.DriveName)) { this.DriveName = dp.DriveName; }
            else { this.DriveName = ""; }
            if (!string.IsNullOrEmpty(dp.DataFile)) { this.DataFile = dp.DataFile; }
            else { this.DataFile = ""; }
            if (dp.Parameters != null) { this.Parameters = dp.Parameters.Clone(); }
            else { this.Parameters = new ELSAVIAObjectDriveParametersCollection(); }
            if (dp.Monitors != null) { this.Monitors = dp.Monitors.Clone(); }
            else { this.Monitors = new ELSAVIAObjectDriveMonitorsCollection(); }
        }

        public ELSAVIAObjectDriveDataManager Clone()
        {
            return new ELSAVIAObjectDriveDataManager(this);
        }

        /// <summary>
        /// Reads with the codeType "1.0".
        /// </summary>
        public bool FromXml(XmlNode node)
        {
            return this.FromXml(node, "1.0");
        }

        public bool FromXml(XmlNode node, string codeType)
        {
            // Returns false and leaves every field unchanged for a null node or one without
            // children.
            if (node == null) { return false; }
            if (!node.HasChildNodes) { return false; }

            foreach (XmlNode item in node.ChildNodes)
            {
                if (item.Name == "DataFile")
                {
                    this.DataFile = item.InnerText;
                }
                else if (item.Name == "DriveName")
                {
                    this.DriveName = item.InnerText;
                }
                else
                {
                    // If a Parameters or Monitors child's collection fails to load (because it has
                    // no children), the previous collection is kept. Child names other than the
                    // four handled here are ignored.
                    if (item.Name == "Parameters")
                    {
                        ELSAVIAObjectDriveParametersCollection mTmp = new ELSAVIAObjectDriveParametersCollection();
                        if (mTmp.FromXml(item))
                        {
                            this.Parameters = mTmp;
                        }
                    }
                    if (item.Name == "Monitors")
                    {
                        ELSAVIAObjectDriveMonitorsCollection mTmp = new ELSAVIAObjectDriveMonitorsCollection();
                        if (mTmp.FromXml(item))
                        {
                            this.Monitors = mTmp;
                        }
                    }
                }
            }
            // After a successful read both collections are non-null, even when the node had
            // neither element, so callers can iterate them without null checks.
            if (this.Parameters == null)
            {
                this.Parameters = new ELSAVIAObjectDriveParametersCollection();
            }
            if (this.Monitors == null)
            {
                this.Monitors = new ELSAVIAObjectDriveMonitorsCollection();
            }
            return true;
        }

        public void ToXml(PxXmlOutput output)
        {
            // Writes DriveName and DataFile, then the Parameters and Monitors nodes, all inside
            // one DriveData node. Passing that DriveData node to FromXml works because FromXml
            // reads these names from the children of the node it is given.
            output.Node("DriveData").Within();
            output.Node("DriveName").InnerText(this.DriveName).
                Node("DataFile").InnerText(this.DataFile);
            if (this.Parameters != null) { this.Parameters.ToXml(output); }
            if (this.Monitors != null) { this.Monitors.ToXml(output); }
            output.EndWithin();
        }

        #endregion
    }
}
