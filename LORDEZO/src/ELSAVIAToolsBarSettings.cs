/*
 * Writes the layout of a ToolStripContainer into the settings XML file while keeping the rest of
 * the file. An existing file is loaded, and otherwise a document with a Settings root is created.
 * The ToolStrips element is rebuilt from scratch each time, so a strip that no longer exists also
 * disappears from the file.
 */
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace LORDEZO
{
    /// <summary>
    /// Stato delle toolbar (nome, pannello, posizione, visibilità) nel file delle impostazioni.
    /// </summary>
    public static class ELSAVIAToolsBarSettings
    {
        public static void SaveToolstripState(string iniFile, ToolStripContainer container)
        {
            XmlDocument doc = new XmlDocument();
            if (File.Exists(iniFile))
                doc.Load(iniFile);
            else
                doc.AppendChild(doc.CreateElement("Settings"));

            // The old element is removed so the root keeps a single ToolStrips element.
            XmlNode old = doc.DocumentElement.SelectSingleNode("ToolStrips");
            if (old != null)
                doc.DocumentElement.RemoveChild(old);
            XmlElement node = doc.CreateElement("ToolStrips");
            doc.DocumentElement.AppendChild(node);

            // The content panel is also scanned, so a strip placed there is saved with that
            // panel's name.
            foreach (Control panel in new Control[] { container.ContentPanel, container.TopToolStripPanel, container.LeftToolStripPanel, container.RightToolStripPanel, container.BottomToolStripPanel })
            {
                foreach (Control ctrl in panel.Controls)
                {
                    // Only direct ToolStrip children are saved; other controls are skipped.
                    if (!(ctrl is ToolStrip))
                        continue;
                    XmlElement strip = doc.CreateElement("ToolStrip");
                    strip.SetAttribute("Name", ctrl.Name);
                    strip.SetAttribute("Panel", panel.Name);
                    // Left and Top are relative to the panel that holds the strip.
                    strip.SetAttribute("X", ctrl.Left.ToString());
                    strip.SetAttribute("Y", ctrl.Top.ToString());
                    strip.SetAttribute("Visible", ctrl.Visible.ToString());
                    node.AppendChild(strip);
                }
            }
            doc.Save(iniFile);
        }
    }
}
