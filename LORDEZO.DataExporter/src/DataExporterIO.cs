/*
 * Holds the I/O variable definitions: each IOData ties a variable name, address and type to
 * per-bit texts, and DataExporterIOsCollection lists those variables. Entries come from AddIOData
 * with placeholder texts, or from FromBitsVars with bit variable names. Changed flags sit on each
 * Bit. The Changed properties above it report any flagged bit, and setting them writes the flag to
 * every bit.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Velrazo.Core.Globalization;

namespace LORDEZO.DataExporter
{
  public class Bit
  {
    [XmlIgnore]
    public bool Changed = false;

    public Bit()
    { }

    [XmlAttribute("Id")]
    public int Id { get; set; }

    [XmlAttribute("Text")]
    public string Text { get; set; }
  }

  public class BitsCollection : List<Bit>
  {
    public BitsCollection() { }

		/// <summary>
		/// Creates Ids 0 to size-1 with text Bit_i, all flagged as changed; a size of zero or less
		/// leaves the list empty.
		/// </summary>
		public BitsCollection(int size)
		{
			for (int i = 0; i < size; i++)
			{
				Bit b = new Bit();
				b.Id = i;
				b.Text = "Bit_" + i;
				b.Changed = true;
				Add(b);
			}
		}

		/// <summary>
		/// Keeps one Bit per Id: a duplicate overwrites the text, and flags it, only when the texts
		/// differ ignoring case. Adds made through a List&lt;Bit&gt; reference bypass this check.
		/// </summary>
		public new void Add(Bit b)
		{
			foreach (Bit t in this)
			{
				if (t.Id == b.Id)
				{
					if (string.Compare(t.Text, b.Text, true) != 0)
					{
						t.Text = b.Text;
						t.Changed = true;
					}
					return;
				}
			}
			base.Add(b);
		}
  }

	public class IOData
	{
		public IOData()
		{
			Bits = new BitsCollection();
		}

    public string VarName { get; set; }

    public int VarAddr { get; set; }

    public string VarType { get; set; }

    public BitsCollection Bits { get; set; }

    public bool Changed
    {
      get
      {
        foreach (Bit p in Bits)
        {
          if (p.Changed) return true;
        }

        return false;
      }
      set
      {
        foreach (Bit p in Bits)
        {
          p.Changed = value;
        }
      }
    }

    public override string ToString()
    {
			// Shown as the name followed by the type in parentheses, for example X1(Input).
			return VarName + "(" + VarType + ")";
    }
	}

	public class DataExporterIOsCollection : List<IOData>, IComparer<IOData>
	{		
		public DataExporterIOsCollection()
		{}

    /// <summary>
    /// There is no FindIO check, so a VarName can appear twice; the method always returns true.
    /// </summary>
    public bool AddIOData(string varName, int varAddr, string varType, int bitsNum)
    {
      IOData io = new IOData();
      io.VarName = varName;
      io.VarAddr = varAddr;
      io.VarType = varType;
      io.Bits = new BitsCollection(bitsNum);
      Add(io);
      return true;
    }

    public bool Changed
    {
      get
      {
        foreach (IOData p in this)
        {
          if (p.Changed) return true;
        }

        return false;
      }
      set
      {
        foreach (IOData p in this)
        {
          p.Changed = value;
        }
      }
    }

		public IOData FindIO(string name)
		{
			foreach(IOData i in this)
			{
				if(string.Compare(i.VarName, name) == 0) return i;
			}
			return null;
		}

		public void Sort()
		{
		}

    public void UpdateFromList(DataExporterIOsCollection IOs)
    {
    }

		/// <summary>
		/// Works like the alarms import: parentheses are dropped from vector element names, an
		/// existing name stops the import, and new bits keep Changed false.
		/// </summary>
		public void FromBitsVars(LORDEZO.Core.Project.Variables.ELSAVIAVectorVariable v, LORDEZO.Core.Project.Variables.ELSAVIABitVariablesCollection bits, string vType)
		{
			if (bits == null) return;
			if (v == null) return;
			string name = v.Name;
			if (v.Parent.IsVector)
			{
				name = name.Replace("(", "");
				name = name.Replace(")", "");
			}
			
			IOData search = FindIO(name);
			if (search != null) return;
			search = new IOData();
			search.VarAddr = 0;
			search.VarName = name;
			search.VarType = vType;
			foreach (LORDEZO.Core.Project.Variables.ELSAVIABitVariable v1 in bits)
			{
				Bit par = new Bit();
				par.Id = v1.BitIndex;
				par.Text = v1.Name;
				search.Bits.Add(par);
			}
			Add(search);
		}

		#region IComparer<IOData>

		/// <summary>
		/// Puts Input entries before entries of any other type, and treats equal types as 0.
		/// </summary>
		public int Compare(IOData x, IOData y)
		{
			if (x.VarType == y.VarType) return 0;
			if (x.VarType == "Input") return -1;
			return 1;
		}

		#endregion

		public override string ToString()
		{
      return Locale.Instance["@_I/O"];
		}
	}
}
