/*
 * Holds the configured external tools as a list and turns them into menu entries. Tools are read
 * and written as ExtTool elements with Name, Path, Args and WaitExit attributes in an XML file.
 * FillMenu stores each tool in its entry's Tag so the click handler can pass it to Run, which
 * starts the tool's program. Load and Save swallow every exception, so a failure stops the
 * operation without any message.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using System.Diagnostics;

namespace LORDEZO.Core.Services.ExtTools
{
    public class ELSAVIAExtToolsManager:System.Collections.Generic.List<ELSAVIAExtTool>
    {
        public ELSAVIAExtToolsManager()
        {
        }

        /// <summary>
        /// The returned list is a new list holding each tool's Clone, so adding to it or removing
        /// from it does not change this manager's list.
        /// </summary>
        public List<ELSAVIAExtTool> CloneTools()
        {
            List<ELSAVIAExtTool> clonedTools = new List<ELSAVIAExtTool>();
            foreach(ELSAVIAExtTool tool in this)
            {
                ELSAVIAExtTool cloneTool = tool.Clone();
                clonedTools.Add(cloneTool);
            }
            return clonedTools;
        }
        /// <summary>
        /// Appends to the current contents without clearing them, so loading twice duplicates
        /// tools. A node missing any of the four attributes throws, which ends the loop and keeps
        /// the tools already added.
        /// </summary>
        public void Load(string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
                XmlNodeList lst = doc.GetElementsByTagName("ExtTool");

                foreach (XmlNode node in lst)
                {
                    XmlAttribute attrName = node.Attributes["Name"];
                    XmlAttribute attrPath = node.Attributes["Path"];
                    XmlAttribute attrArgs = node.Attributes["Args"];
                    XmlAttribute attrWaitExit = node.Attributes["WaitExit"];

                    ELSAVIAExtTool tool = new ELSAVIAExtTool();
                    tool.Name = attrName.Value;
                    tool.Path = attrPath.Value;
                    tool.Args = attrArgs.Value;
                    // Convert.ToBoolean reads the "True" or "False" text that Save writes.
                    tool.WaitExit = Convert.ToBoolean(attrWaitExit.Value);

                    Add(tool);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Works only on an existing file with exactly one ExtTools element. RemoveAll clears that
        /// element's children and attributes, and then every tool is written back in list order.
        /// </summary>
        public void Save(string path)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                doc.Load(path);
                XmlNodeList lst = doc.GetElementsByTagName("ExtTools");

                if (lst.Count != 1)
                    return;

                lst[0].RemoveAll();
                foreach(ELSAVIAExtTool tool in this)
                {
                    XmlNode node = doc.CreateElement("ExtTool");
                    XmlAttribute attr=doc.CreateAttribute("Name");
                    attr.Value = tool.Name;
                    node.Attributes.Append(attr);
                    
                    attr = doc.CreateAttribute("Path");
                    attr.Value = tool.Path;
                    node.Attributes.Append(attr);

                    attr = doc.CreateAttribute("Args");
                    attr.Value = tool.Args;
                    node.Attributes.Append(attr);

                    attr = doc.CreateAttribute("WaitExit");
                    attr.Value = tool.WaitExit.ToString();
                    node.Attributes.Append(attr);
                    
                    lst[0].AppendChild(node);
                }

                doc.Save(path);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Entries are added without clearing the drop-down first, so a second call adds a second
        /// set.
        /// </summary>
        public void FillMenu(ToolStripMenuItem item)
        {
            if (item == null)
                return;

            foreach (ELSAVIAExtTool tool in this)
            {
                ToolStripMenuItem newItem = new ToolStripMenuItem(tool.Name);
                item.DropDownItems.Add(newItem);
                newItem.Tag = tool;
                newItem.Click += new EventHandler(Tool_OnClick);
            }
        }
        private void Tool_OnClick(object sender,EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item == null)
                return;
            if (item.Tag == null)
                return;

            ELSAVIAExtTool tool = item.Tag as ELSAVIAExtTool;
            if (tool == null)
                return;

            Run(tool);
            
        }
        /// <summary>
        /// Starts the tool's Path with Args. When WaitExit is set, the loop polls HasExited on the
        /// calling thread until the process ends, so the caller does not continue until then. Any
        /// exception is shown in an error message box.
        /// </summary>
        public void Run(ELSAVIAExtTool tool)
        {
            if (tool == null)
                return;

            ProcessStartInfo prcStartInfo = new ProcessStartInfo();
            prcStartInfo.FileName = tool.Path;
            prcStartInfo.Arguments = tool.Args;

            try
            {
                System.Diagnostics.Process proc = System.Diagnostics.Process.Start(prcStartInfo);
                if (tool.WaitExit)
                {

                    do
                    {
                    } while (!proc.HasExited) ;
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message,ELSAVIAServiceManager.LocaleService["@_Errore"],MessageBoxButtons.OK,MessageBoxIcon.Error);
            }
        }


    }
}
