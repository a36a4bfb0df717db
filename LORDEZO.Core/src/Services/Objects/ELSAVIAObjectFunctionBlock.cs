/*
 * Describes one function block: an EnableENENO flag, input and output lists, and a code text.
 * FromNode fills the lists and the code from a FUNCTIONBLOCK node; the flag keeps its default.
 */
using System;
using System.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Object function block definition
    /// </summary>
    public class ELSAVIAObjectFunctionBlock
    {
        public ELSAVIAObjectFunctionBlock()
        {
        }
        public bool EnableENENO { get; set; }
        public ELSAVIAObjectIOFunctionBlockCollection Inputs { get; set; }
        public ELSAVIAObjectIOFunctionBlockCollection Outputs { get; set; }
        public string Code { get; set; }

        public static ELSAVIAObjectFunctionBlock FromNode(XmlNode node)
        {
            if (node == null) { return null; }
            // Node names are compared ignoring case, so "FunctionBlock" also matches. Any other
            // node gives null, which lets callers pass in every child of a parent.
            if (String.Compare(node.Name, "FUNCTIONBLOCK", true) != 0) { return null; }

            ELSAVIAObjectFunctionBlock fb = new ELSAVIAObjectFunctionBlock();

            // A missing INPUTS, OUTPUTS or CODE child leaves the matching property null; when one
            // occurs twice, the last one wins.
            foreach (XmlNode fnode in node.ChildNodes)
            {
                if (String.Compare(fnode.Name, "INPUTS", true) == 0)
                {
                    fb.Inputs = ELSAVIAObjectIOFunctionBlockCollection.FromNode(fnode);
                }
                else if (String.Compare(fnode.Name, "OUTPUTS", true) == 0)
                {
                    fb.Outputs = ELSAVIAObjectIOFunctionBlockCollection.FromNode(fnode);
                }
                else if (String.Compare(fnode.Name, "CODE", true) == 0)
                {
                    fb.Code = fnode.InnerText;
                }
            }
            return fb;
        }
    }
}
