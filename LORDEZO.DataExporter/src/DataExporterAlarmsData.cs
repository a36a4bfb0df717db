/*
 * Holds alarm definitions: each AlarmData ties a variable name and address to per-bit alarms, and
 * DataExporterAlarmsData lists those variables. AddAlarmsData fills in placeholder texts, while
 * FromBitsVars copies bit variable names. Changed flags live on each Alarm. The Changed properties
 * above it report whether any alarm is flagged, and setting them writes the value to every alarm.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velrazo.Core.Globalization;

namespace LORDEZO.DataExporter
{		
  public class Alarm
  {
    /// <summary>
    /// Kept out of the XML, so a loaded alarm starts unchanged; it is set when a text is generated
    /// or replaced.
    /// </summary>
    [XmlIgnore]
    public bool Changed = false;

    public Alarm()
    { }

    [XmlAttribute("Id")]
    public int Id { get; set; }

    [XmlAttribute("Bit")]
    public int Bit { get; set; }

    [XmlAttribute("Text")]
    public string Text { get; set; }

    [XmlAttribute("Group")]
    public string Group { get; set; }
  }

  public class AlarmsCollection : List<Alarm>
  {
    public AlarmsCollection() { }

		/// <summary>
		/// Fills bits 0 to size-1 with Id and Bit equal to the index and text Bit_i, all marked
		/// changed; size 3 gives Bit_0, Bit_1 and Bit_2, and zero or a negative size gives an empty
		/// list.
		/// </summary>
		public AlarmsCollection(int size, string group)
		{
			for (int i = 0; i < size; i++)
			{
				Alarm a = new Alarm();
				a.Id = i;
				a.Bit = i;
				a.Text = "Bit_" + i;
				a.Group = group;
				a.Changed = true;
				Add(a);
			}
		}

		/// <summary>
		/// Keeps one alarm per Bit: a duplicate replaces the stored text only when the two differ
		/// ignoring case, so Motor followed by MOTOR keeps Motor and stays unchanged. Calls made
		/// through a List&lt;Alarm&gt; reference skip this check.
		/// </summary>
		public new void Add(Alarm a)
		{
			foreach (Alarm t in this)
			{
				if (t.Bit == a.Bit)
				{
					if (string.Compare(t.Text, a.Text, true) != 0)
					{
						t.Text = a.Text;
						t.Changed = true;
					}
					return;
				}
			}
			base.Add(a);
		}
  }

  public class AlarmData
  {
    public AlarmData()
    {
      Alarms = new AlarmsCollection();
    }

    public string VarName { get; set; }

    public int VarAddr { get; set; }

    public AlarmsCollection Alarms { get; set; }

    public bool Changed
    {
      get
      {
        foreach (Alarm a in Alarms)
        {
          if (a.Changed) return true;
        }

        return false;
      }
      set
      {
        foreach (Alarm p in Alarms)
        {
          p.Changed = value;
        }
      }
    }

    public override string ToString()
    {
      return VarName;
    }
  }

	public class DataExporterAlarmsData : List<AlarmData>
	{		
    public DataExporterAlarmsData()
		{}

    public bool AddAlarmsData(string varName, int varAddr, int bitsNum, string group)
    {
      AlarmData alarms = new AlarmData();
      alarms.VarName = varName;
      alarms.VarAddr = varAddr;
      alarms.Alarms = new AlarmsCollection(bitsNum, group);
      Add(alarms);
      return true;
    }

		public bool Changed
		{
			get
			{
				foreach (AlarmData a in this)
				{
					if (a.Changed) return true;
				}
				return false;
			}
			set
			{
				foreach (AlarmData a in this)
				{
					a.Changed = value;
				}
			}
		}

		public AlarmData FindAlarmData(string name)
		{
			foreach(AlarmData a in this)
			{
				if(string.Compare(a.VarName, name) == 0) return a;
			}
			return null;
		}

    public void FromBitsVars(LORDEZO.Core.Project.Variables.ELSAVIAVectorVariable v, LORDEZO.Core.Project.Variables.ELSAVIABitVariablesCollection bits)
    {
      if (bits == null) return;
      if (v == null) return;
      string name = v.Name;
      // A vector element name such as A(3) becomes A3 before the lookup; an existing entry with
      // that name ends the import without changes, and imported alarms keep Changed false.
      if (v.Parent.IsVector)
      {
        name = name.Replace("(", "");
        name = name.Replace(")", "");
      }

      AlarmData search = FindAlarmData(name);
      if (search != null) return;
      search = new AlarmData();
      search.VarAddr = 0;
      search.VarName = name;
      foreach (LORDEZO.Core.Project.Variables.ELSAVIABitVariable v1 in bits)
      {
        Alarm par = new Alarm();
        par.Bit = v1.BitIndex;
        par.Id = par.Bit;
        par.Text = v1.Name;
        search.Alarms.Add(par);
      }
      Add(search);
    }

		public override string ToString()
		{
      return Locale.Instance["@_Allarmi"];
		}
	}
}
