using System.Collections.Generic;
using System.Xml;

namespace Velrazo.Core.Xml
{
    /// <summary>
    /// Chainable XML builder. Node adds an element to the current parent and makes it the current
    /// node; Within makes the current node the parent of the next nodes, EndWithin goes back to
    /// the previous parent; Attribute and InnerText act on the current node.
    /// </summary>
    public class PxXmlOutput
    {
        private readonly XmlDocument _document = new XmlDocument();
        private readonly Stack<XmlNode> _parents = new Stack<XmlNode>();
        private XmlNode _currentNode;

        public PxXmlOutput()
        {
            _parents.Push(_document);
            _currentNode = _document;
        }

        public PxXmlOutput XmlDeclaration()
        {
            return XmlDeclaration("1.0", "utf-8", "");
        }

        public PxXmlOutput XmlDeclaration(string version, string encoding, string standalone)
        {
            _document.AppendChild(_document.CreateXmlDeclaration(version, encoding, standalone));
            return this;
        }

        public PxXmlOutput Node(string name)
        {
            XmlElement element = _document.CreateElement(name);
            _parents.Peek().AppendChild(element);
            _currentNode = element;
            return this;
        }

        public PxXmlOutput Within()
        {
            _parents.Push(_currentNode);
            return this;
        }

        public PxXmlOutput EndWithin()
        {
            _currentNode = _parents.Pop();
            return this;
        }

        public PxXmlOutput Attribute(string name, string value)
        {
            ((XmlElement)_currentNode).SetAttribute(name, value);
            return this;
        }

        public PxXmlOutput InnerText(string text)
        {
            return InnerText(text, false);
        }

        /// <summary>
        /// Sets the text of the current node; with cdata the text goes in a CDATA section. An
        /// empty text leaves the node empty.
        /// </summary>
        public PxXmlOutput InnerText(string text, bool cdata)
        {
            if (cdata)
                _currentNode.AppendChild(_document.CreateCDataSection(text));
            else if (!string.IsNullOrEmpty(text))
                _currentNode.InnerText = text;
            return this;
        }

        public XmlDocument GetXmlDocument()
        {
            return _document;
        }
    }
}
