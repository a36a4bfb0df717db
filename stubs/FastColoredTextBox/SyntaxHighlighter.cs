// Stand-in for FastColoredTextBox's SyntaxHighlighter and SyntaxDescriptor (outside library, not
// served by any registry here). Written from LORDEZO.Core's
// ELSAVIASyntaxHighlighter, which derives from it.
//
// A syntax description (DescriptionFile: a file name here, the XML text itself in LORDEZO.Core's
// override)
// is plain XML of this stand-in's own form:
//   <doc>
//     <brackets left="(" right=")" />
//     <style name="Keyword" color="Blue" backColor="" fontStyle="Bold" />
//     <rule style="Keyword" options="IgnoreCase|Multiline">\b(If|Then|EndIf)\b</rule>
//   </doc>
// Rules are applied in order; colours are System.Drawing colour names or #RRGGBB.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Xml;

namespace FastColoredTextBoxNS
{
    public class SyntaxDescriptor : IDisposable
    {
        public char LeftBracket = '(';
        public char RightBracket = ')';
        public readonly Dictionary<string, Style> Styles = new Dictionary<string, Style>();
        public readonly List<KeyValuePair<Regex, Style>> Rules = new List<KeyValuePair<Regex, Style>>();

        public void Dispose()
        {
            foreach (Style s in Styles.Values)
                s.Dispose();
        }
    }

    public class SyntaxHighlighter : IDisposable
    {
        /// <summary>Parsed descriptions by the name they were loaded under.</summary>
        protected readonly Dictionary<string, SyntaxDescriptor> descByXMLfileNames = new Dictionary<string, SyntaxDescriptor>();

        /// <summary>The base highlighter has no rules for the languages it knows; a derived one
        /// supplies them.</summary>
        public virtual void HighlightSyntax(Language language, Range range)
        {
        }

        /// <summary>Highlights with the description in the named XML file, read once.</summary>
        public virtual void HighlightSyntax(string XMLdescriptionFile, Range range)
        {
            SyntaxDescriptor desc;
            if (!descByXMLfileNames.TryGetValue(XMLdescriptionFile, out desc))
            {
                XmlDocument dom = new XmlDocument();
                dom.XmlResolver = null;
                dom.Load(XMLdescriptionFile);
                desc = ParseXmlDescription(dom);
                descByXMLfileNames[XMLdescriptionFile] = desc;
            }
            HighlightSyntax(desc, range);
        }

        public virtual void HighlightSyntax(SyntaxDescriptor desc, Range range)
        {
            range.tb.LeftBracket = desc.LeftBracket;
            range.tb.RightBracket = desc.RightBracket;
            range.ClearStyle(new List<Style>(desc.Styles.Values).ToArray());
            foreach (KeyValuePair<Regex, Style> rule in desc.Rules)
                range.SetStyle(rule.Value, rule.Key);
        }

        public static SyntaxDescriptor ParseXmlDescription(XmlDocument doc)
        {
            SyntaxDescriptor desc = new SyntaxDescriptor();
            XmlNode brackets = doc.SelectSingleNode("doc/brackets");
            if (brackets != null)
            {
                desc.LeftBracket = Attr(brackets, "left", "(")[0];
                desc.RightBracket = Attr(brackets, "right", ")")[0];
            }
            foreach (XmlNode node in doc.SelectNodes("doc/style"))
            {
                string fore = Attr(node, "color", ""), back = Attr(node, "backColor", "");
                string fontStyle = Attr(node, "fontStyle", "");
                desc.Styles[Attr(node, "name", "")] = new TextStyle(
                    fore == "" ? null : new SolidBrush(ParseColor(fore)),
                    back == "" ? null : new SolidBrush(ParseColor(back)),
                    fontStyle == "" ? FontStyle.Regular : (FontStyle)Enum.Parse(typeof(FontStyle), fontStyle.Replace('|', ','), true));
            }
            foreach (XmlNode node in doc.SelectNodes("doc/rule"))
            {
                string options = Attr(node, "options", "");
                RegexOptions opts = options == "" ? RegexOptions.None : (RegexOptions)Enum.Parse(typeof(RegexOptions), options.Replace('|', ','), true);
                desc.Rules.Add(new KeyValuePair<Regex, Style>(new Regex(node.InnerText, opts), desc.Styles[Attr(node, "style", "")]));
            }
            return desc;
        }

        private static string Attr(XmlNode node, string name, string def)
        {
            XmlAttribute a = node.Attributes[name];
            return a == null || a.Value == "" ? def : a.Value;
        }

        private static Color ParseColor(string s)
        {
            return s.StartsWith("#") ? ColorTranslator.FromHtml(s) : Color.FromName(s);
        }

        /// <summary>The base highlighter leaves indentation as the previous line has it.</summary>
        public virtual void AutoIndentNeeded(object sender, AutoIndentEventArgs args)
        {
        }

        public virtual void Dispose()
        {
            foreach (SyntaxDescriptor d in descByXMLfileNames.Values)
                d.Dispose();
            descByXMLfileNames.Clear();
        }
    }
}
