/*
 * Holds the function blocks read from the children of one node, keeping only the children that
 * ELSAVIAObjectFunctionBlock.FromNode accepts as FUNCTIONBLOCK nodes.
 */
using System.Collections.Generic;
using System.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Raccolta dei function block
    /// </summary>
    public class ELSAVIAObjectFunctionBlocksCollection : List<ELSAVIAObjectFunctionBlock>
    {
        public ELSAVIAObjectFunctionBlocksCollection()
            : base()
        {
        }

        public void FromNode(XmlNode node)
        {
            // Cleared first, so a null node leaves an empty list.
            this.Clear();
            if (node == null) { return; }

            foreach (XmlNode child in node.ChildNodes)
            {
                ELSAVIAObjectFunctionBlock fblk = ELSAVIAObjectFunctionBlock.FromNode(child);
                if (fblk != null)
                {
                    this.Add(fblk);
                }
            }
        }
    }
}
