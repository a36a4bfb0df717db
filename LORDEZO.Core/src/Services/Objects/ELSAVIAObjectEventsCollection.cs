/*
 * Holds an object's events, with deep copying, lookup by name or by a '?'-separated reference, and
 * XML reading and writing. FromXml reads the children of the first Events element in a document
 * and keeps each event that ELSAVIAObjectEvent.FromXml returns. ToXml writes an Events node
 * holding each event's output.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Velrazo.Core.Xml;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Collection of Object Events
    /// </summary>
    public class ELSAVIAObjectEventsCollection : List<ELSAVIAObjectEvent>
    {
        #region Public Methods

        public ELSAVIAObjectEventsCollection()
        {
        }

        public ELSAVIAObjectEventsCollection Clone()
        {
            ELSAVIAObjectEventsCollection th = new ELSAVIAObjectEventsCollection();
            foreach (ELSAVIAObjectEvent mEvent in this)
            {
                th.Add(mEvent.Clone());
            }
            return th;
        }

        public ELSAVIAObjectEvent FindFromName(string name)
        {
            // Find event from its name
            foreach (ELSAVIAObjectEvent mEvent in this)
            {
                // Exact, case-sensitive match; when several events share a name, the first one
                // wins.
                if (mEvent.Name == name)
                {
                    return mEvent;
                }
            }

            return null;
        }

        /// <summary>
        /// Takes the text after the last '?', drops one leading underscore, and compares the rest
        /// with each event name, ignoring case. It returns the matching event's Value as text, or
        /// an empty string when Value is null. E.g. "obj?_Click" finds the event "click". It also
        /// returns an empty string when there is no '?', the '?' is at position 0, nothing follows
        /// it, or no event matches.
        /// </summary>
        public string FindEventMethod(string name)
        {
            int segno = name.LastIndexOf('?');
            if (segno > 0)
            {
                string eName = name.Substring(segno + 1);
                if (string.IsNullOrEmpty(eName)) { return string.Empty; }
                if (eName[0] == '_') { eName = eName.Substring(1); }
                foreach (ELSAVIAObjectEvent mEvent in this)
                {
                    if (string.Compare(mEvent.Name, eName, true) == 0)
                    {
                        return Convert.ToString(mEvent.Value);
                    }
                }
            }
            return string.Empty;
        }

        #endregion

        #region XML Stuff

        public void FromXml(XmlDocument doc)
        {
            // Cleared first, so a null document, or one without an Events element, leaves the list
            // empty. When there are several Events elements, only the first is read.
            this.Clear();
            if (doc == null) { return; }
            XmlNodeList events = doc.GetElementsByTagName("Events");
            if (events.Count <= 0) { return; }
            if (events[0].ChildNodes.Count <= 0) { return; }

            foreach (XmlNode node in events[0].ChildNodes)
            {
                ELSAVIAObjectEvent mEvent = ELSAVIAObjectEvent.FromXml(node);
                if (mEvent != null)
                {
                    this.Add(mEvent);
                }
            }
        }

        public void ToXml(PxXmlOutput output)
        {
            output.Node("Events").Within();

            foreach (ELSAVIAObjectEvent mEvent in this)
            {
                mEvent.ToXml(output);
            }

            output.EndWithin();
        }

        #endregion

    }
}
