/*
 * Parses alarm definitions from a text file into alarm objects, each holding a list of detail
 * items, and writes the collected alarms back out as XML. ImportFromFile reads the file line by
 * line and cuts it into blocks at #ALLARM# marker lines. It hands each block to FromStrings, which
 * builds one alarm. Save appends an Alarms element under a given parent node, with one Alarm
 * element per entry and an Items child only for alarms that have items.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace EvvaTo.Monitor.ELSAVIA
{
    /// <summary>
    /// One detail entry of an alarm, filled by FromStrings from three consecutive lines: data type,
    /// flag and description.
    /// </summary>
    public class ELSAVIAMonitorAlarmItem
    {
        public ELSAVIAMonitorAlarmItem()
        {
            
        }
        public int DataType { get; set; }

        public bool IsHexadecimal { get; set; }

        public string Description { get; set; }

    }

    public class ELSAVIAMonitorAlarmItemsCollection : List<ELSAVIAMonitorAlarmItem>
    {
        public ELSAVIAMonitorAlarmItemsCollection()
        {
        }
    }

    public class ELSAVIAMonitorAlarm
    {
        public ELSAVIAMonitorAlarm()
        {
            this.Items = new ELSAVIAMonitorAlarmItemsCollection();
        }

        public int Id { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Created in the constructor, so it is never null; the private setter keeps the same list
        /// instance while its contents can change.
        /// </summary>
        public ELSAVIAMonitorAlarmItemsCollection Items { get; private set; }

        /// <summary>
        /// Returns null for null input, for fewer than three lines, or when any step throws, such
        /// as a non-numeric first line.
        /// </summary>
        public static ELSAVIAMonitorAlarm FromStrings(string[] lines)
        {
            ELSAVIAMonitorAlarm ret = null;
            try
            {
                if (lines != null)
                {
                    List<string> strings = new List<string>();
                    strings.AddRange(lines);
                    if (strings.Count > 2)
                    {
                        // The last line of the block is dropped before parsing, so a block needs
                        // at least three lines to give an alarm with an Id and a Description.
                        strings.RemoveAt(strings.Count - 1);
                        ret = new ELSAVIAMonitorAlarm();
                        ret.Id = Convert.ToInt32(strings[0]);
                        ret.Description = strings[1];
                        // Items are read only when at least five lines remain after that drop: Id,
                        // Description and one full triple.
                        if (strings.Count >= 5)
                        {
                            int indstring = 2;
                            while (indstring < strings.Count)
                            {
                                if ((indstring + 2) >= strings.Count)
                                {
                                    break;
                                }
                                ELSAVIAMonitorAlarmItem item = new ELSAVIAMonitorAlarmItem();
                                item.DataType = Convert.ToInt32(strings[indstring++]);
                                // Exact, case-sensitive match; ImportFromFile upper-cases every
                                // line first, so an "h" in the file also counts.
                                item.IsHexadecimal = strings[indstring++] == "H";
                                item.Description = strings[indstring++];
                                ret.Items.Add(item);
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                ret = null;
            }
            return ret;
        }
    }

    public class ELSAVIAMonitorAlarmsCollection : List<ELSAVIAMonitorAlarm>
    {
        public ELSAVIAMonitorAlarmsCollection()
        {

        }

        /// <summary>
        /// Adds to this list without clearing it first, and returns false if reading or parsing
        /// throws, leaving alarms added so far in place.
        /// </summary>
        public bool ImportFromFile(string filename)
        {
            bool ret = true;
            try
            {
                string[] lines = File.ReadAllLines(filename);
                List<string> alarmStrings = new List<string>();
                bool isAlarmData = false;
                foreach (string l in lines)
                {
                    string line = l.Trim();
                    if (!string.IsNullOrEmpty(line))
                    {
                        // Upper-casing happens before the marker test, so "#allarm#" is also a
                        // marker.
                        line = line.ToUpper();
                        // Lines that begin with an apostrophe are skipped as comments.
                        if (line[0] != '\'')
                        {
                            // Each marker line closes the block gathered since the previous marker
                            // and starts a new one; blocks that FromStrings rejects are dropped
                            // silently.
                            if (line == "#ALLARM#")
                            {
                                if (alarmStrings.Count > 0)
                                {
                                    ELSAVIAMonitorAlarm alarmItem = ELSAVIAMonitorAlarm.FromStrings(alarmStrings.ToArray());
                                    if (alarmItem != null)
                                    {
                                        this.Add(alarmItem);
                                    }
                                }
                                alarmStrings.Clear();
                                isAlarmData = true;
                            }
                            else
                            {
                                // Lines before the first marker are ignored.
                                if (isAlarmData)
                                {
                                    alarmStrings.Add(line);
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Returns false without changes when doc or parent is null; the Alarms element is attached
        /// to parent before its children are built.
        /// </summary>
        public bool Save(XmlDocument doc, XmlNode parent)
        {
            if (doc == null)
            {
                return false;
            }
            if(parent==null)
            {
                return false;
            }
            XmlNode alarmChild = doc.CreateElement("Alarms");
            parent.AppendChild(alarmChild);
            foreach(ELSAVIAMonitorAlarm a in this)
            {
                XmlNode alarmData = doc.CreateElement("Alarm");
                XmlAttribute attribute = doc.CreateAttribute("Id");
                attribute.Value = a.Id.ToString();
                alarmData.Attributes.Append(attribute);
                attribute = doc.CreateAttribute("Description");
                attribute.Value = a.Description.ToString();
                alarmData.Attributes.Append(attribute);
                if (a.Items.Count > 0)
                {
                    XmlNode alarmItemChild = doc.CreateElement("Items");
                    alarmData.AppendChild(alarmItemChild);
                    foreach (ELSAVIAMonitorAlarmItem item in a.Items)
                    {
                        XmlNode singleItem = doc.CreateElement("Item");
                        attribute = doc.CreateAttribute("DataType");
                        attribute.Value = item.DataType.ToString();
                        singleItem.Attributes.Append(attribute);
                        attribute = doc.CreateAttribute("IsHexadecimal");
                        // bool.ToString writes "True" or "False", not the "H" flag used in the
                        // input file.
                        attribute.Value = item.IsHexadecimal.ToString();
                        singleItem.Attributes.Append(attribute);
                        attribute = doc.CreateAttribute("Description");
                        attribute.Value = item.Description.ToString();
                        singleItem.Attributes.Append(attribute);
                        alarmItemChild.AppendChild(singleItem);
                    }
                }
                alarmChild.AppendChild(alarmData);
            }
            return true;
        }
    }
}
