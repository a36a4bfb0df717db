/*
 * Describes one input or output of a function block by name, variable and optional description. It
 * also builds the list of these from the children of an INPUTS or OUTPUTS node.
 */
using System.Collections.Generic;
using System.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Classe che descrive un input o un output di un function block
    /// </summary>
    public class ELSAVIAObjectIOFunctionBlock
    {
        public ELSAVIAObjectIOFunctionBlock()
        {

        }

        public string Name { get; set; }
        public string Variable { get; set; }
        public string Description { get; set; }
    }

    public class ELSAVIAObjectIOFunctionBlockCollection : List<ELSAVIAObjectIOFunctionBlock>
    {
        public ELSAVIAObjectIOFunctionBlockCollection()
        {
        }

        /// <summary>
        /// Returns null only for a null node. Each child needs Name and Variable attributes; a
        /// child missing either, or one without attributes such as a comment, throws inside the try
        /// and is skipped. Description stays null when absent. E.g. three children, one of them
        /// without Variable, give a list of two.
        /// </summary>
        public static ELSAVIAObjectIOFunctionBlockCollection FromNode(XmlNode node)
        {
            if (node == null) { return null; }
            ELSAVIAObjectIOFunctionBlockCollection col = new ELSAVIAObjectIOFunctionBlockCollection();

            foreach (XmlNode child in node.ChildNodes)
            {
                try
                {
                    XmlAttribute name = child.Attributes["Name"];
                    XmlAttribute variable = child.Attributes["Variable"];
                    XmlAttribute desc = child.Attributes["Description"];
                    ELSAVIAObjectIOFunctionBlock ioFB = new ELSAVIAObjectIOFunctionBlock();
                    ioFB.Name = name.Value;
                    ioFB.Variable = variable.Value;
                    if (desc != null)
                    {
                        ioFB.Description = desc.Value;
                    }
                    col.Add(ioFB);
                }
                catch { }
            }
            return col;
        }
    }
}
