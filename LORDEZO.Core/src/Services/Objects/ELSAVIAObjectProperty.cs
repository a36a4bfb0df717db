/*
 * Keeps an object's properties in a dictionary keyed mostly by id, with a second map from section
 * names to tab-prefixed display names. XML loading runs the static per-node FromXml for every
 * Property element, keys each result by its Id, and then rebuilds the section map from the loaded
 * properties. ToXml writes the same attributes back, one Property node per entry, inside a
 * Properties node. Lookups by name or id scan all values with case-insensitive comparison rather
 * than using the dictionary key. ParseDefs builds a property from one comma-separated definition
 * line.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Velrazo.Core.Xml;
using Velrazo.Core.Extensions;

namespace LORDEZO.Core.Services.Objects
{
	/// <summary>
	/// Keys are CodeId everywhere here except CreateDefault, which uses Name as the key, so lookups
	/// by id do not find those default entries.
	/// </summary>
	public class ELSAVIAObjectPropertiesCollection : Dictionary<string, ELSAVIAObjectProperty>
	{
		/// <summary>
		/// Only FromXml rebuilds this map, through Update, and Clone replaces it with a copy; Add,
		/// AddRange and SetValue leave it unchanged.
		/// </summary>
		private ELSAVIAObjectPropertySections _sectionNames = new ELSAVIAObjectPropertySections();

		public ELSAVIAObjectPropertiesCollection()
		{
		}

		public ELSAVIAObjectPropertySections SectionNames
		{
			get
			{
				return _sectionNames;
			}
		}

		public void CreateDefault(bool addNode)
		{
			// Add throws on a key that is already present, so calling this twice, or on a
			// collection that already holds a "Name" key, raises an exception.
			ELSAVIAObjectProperty prop = new ELSAVIAObjectProperty();
			prop.CodeId = "p1";
			prop.Name = "Name";
			prop.Value = "";
			this.Add(prop.Name, prop);

			prop = new ELSAVIAObjectProperty();
			prop.CodeId = "p100";
			prop.Name = "Description";
			prop.Value = "";
			this.Add(prop.Name, prop);

			if (addNode)
			{
				prop = new ELSAVIAObjectProperty();
				prop.CodeId = "p2";
				prop.Name = "Nodo";
				prop.Value = "1";
				this.Add(prop.Name, prop);
			}

		}

		// This method can be used for copy property with same Id
		public void AddRange(ELSAVIAObjectPropertiesCollection pr)
		{
			// Each entry is stored under the incoming property's CodeId, not under its key in pr,
			// so an entry that CreateDefault keyed as "Name" lands here under "p1". The property
			// objects are shared with pr, not cloned.
			foreach (ELSAVIAObjectProperty prop in pr.Values)
			{
				if (this.ContainsKey(prop.CodeId))
				{
					this[prop.CodeId] = prop;
				}
				else
				{
					this.Add(prop.CodeId, prop);
				}
			}
		}

		/// <summary>
		/// Unknown names are ignored on set. GetValue returns "" when the name is not found.
		/// </summary>
		public void SetValue(string name, object val)
		{
			// With alternatives such as "Nome|Name", only the first matching property receives the
			// value.
			ELSAVIAObjectProperty prop = this.FindFromName(name);
			if (prop == null)
			{
				return;
			}
			prop.Value = val;

		}

		public object GetValue(string name)
		{
			ELSAVIAObjectProperty prop = this.FindFromName(name);
			if (prop == null)
			{
				// A missing property and a property whose value is "" both give "" here.
				return "";
			}
			return prop.Value;
		}

		/// <summary>
		/// Name may list alternatives separated by '|', for example "Nome|Name". The match ignores
		/// case, and the first property in dictionary order wins.
		/// </summary>
		public ELSAVIAObjectProperty FindFromName(string name)
		{
			// A null name throws on Split. The name test is case-insensitive, so "NAME" also
			// matches a property named "Name".
			string[] names = name.Split('|');
			foreach (ELSAVIAObjectProperty prop in this.Values)
			{
				foreach (string n in names)
				{
					if (string.Compare(prop.Name, n, true) == 0)
					{
						return prop;
					}
				}
			}
			return null;
		}

		public ELSAVIAObjectProperty FindFromId(string id)
		{
			foreach (ELSAVIAObjectProperty prop in this.Values)
			{
				// This matches ids in any case, so "P100" finds "p100", although ContainsKey uses
				// the dictionary's default case-sensitive comparer and would not.
				if (string.Compare(prop.CodeId, id, true) == 0)
				{
					return prop;
				}
			}
			return null;
		}

		/// <summary>
		/// Clones each property and the section map. Values and ParentObject are shared references.
		/// </summary>
		public ELSAVIAObjectPropertiesCollection Clone()
		{
			ELSAVIAObjectPropertiesCollection proc = new ELSAVIAObjectPropertiesCollection();
			foreach (string key in this.Keys)
			{
				// Keys are copied unchanged, so entries keyed by Name stay keyed by Name in the
				// copy.
				ELSAVIAObjectProperty prop = this[key].Clone();

				proc.Add(key, prop);
			}

			proc._sectionNames = this.SectionNames.Clone();
			return proc;
		}

		/// <summary>
		/// Later duplicates of an Id replace earlier ones. Section names are rebuilt afterwards.
		/// </summary>
		public void FromXml(XmlDocument doc)
		{
			// A null document leaves the collection empty.
			this.Clear();
			if (doc == null)
			{
				return;
			}
			// GetElementsByTagName finds Property elements at any depth in the document, not only
			// under a Properties node.
			XmlNodeList nodes = doc.GetElementsByTagName("Property");
			foreach (XmlNode node in nodes)
			{
				ELSAVIAObjectProperty prop = ELSAVIAObjectProperty.FromXml(node);
				if (prop != null)
				{
					if (!this.ContainsKey(prop.CodeId))
					{
						this.Add(prop.CodeId, prop);
					}
					else
					{
						this[prop.CodeId] = prop;
					}
				}
			}
			// This must run after every property is loaded, because the tab prefixes depend on the
			// total number of distinct sections.
			this.SectionNames.Update(this);
		}


		public void ToXml(PxXmlOutput output)
		{
			output.Node("Properties").Within();
			foreach (ELSAVIAObjectProperty prop in this.Values)
			{
				prop.ToXml(output);
			}
			output.EndWithin();
		}
	}

	public class ELSAVIAObjectProperty
	{
		public const string BoolTypeConverter = "BOOL";
		public const string VariableTypeConverter = "VARIABLE";
		public const string VariableBitTypeConverter = "VARIABLE_BIT";
		public const string VariableVCBTypeConverter = "VARIABLE_VCB";
		public const string FunctionTypeConverter = "FUNCTION";
		public const string ObjectTypeConverter = "OBJECT";

		/// <summary>
		/// FromXml and ParseDefs store strings here, while SetValue can store any object. ToXml
		/// writes the value through Convert.ToString.
		/// </summary>
		private object _value;
		private string _section = string.Empty;
		private string _name = string.Empty;
		private string _codeId = string.Empty;
		private string _description = string.Empty;
		private string _typeConverter = string.Empty;
		/// <summary>
		/// IsVariable and ImgProperty are not written by ToXml or read by FromXml, so after an XML
		/// round trip they return to their defaults.
		/// </summary>
		private bool _isVariable = true;
		protected ELSAVIAObject _parentObject;
		private bool _isVisible = true;
		/// <summary>
		/// This has no setter. Only ParseDefs, with flag "B", and Clone can set it.
		/// </summary>
		private bool _imgProperty;

		/* CAN OPEN CONFIG */
		private string _enableCANOpenConfigValue = "";
		private string _enableEthercatConfigValue = "";


		public ELSAVIAObjectProperty()
		{
			this.Section = "";
		}

		public string Section
		{
			get { return _section; }
			set { _section = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public object Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public ELSAVIAObject ParentObject
		{
			get { return _parentObject; }
			set { _parentObject = value; }
		}

		public string CodeId
		{
			get { return _codeId; }
			set { _codeId = value; }
		}

		public string Description
		{
			get { return _description; }
			set { _description = value; }
		}

		public string TypeConverter
		{
			get { return _typeConverter; }
			set { _typeConverter = value; }
		}

		public bool IsVisible
		{
			get { return _isVisible; }
			set { _isVisible = value; }
		}

		public bool IsVariable
		{
			get { return _isVariable; }
			set { _isVariable = value; }
		}

		public bool ImgProperty
		{
			get { return _imgProperty; }
		}

		public string EnableCANOpenConfigValue
		{
			get { return _enableCANOpenConfigValue; }
			set { _enableCANOpenConfigValue = value; }
		}

		public string EnableEthercatConfigValue
		{
			get { return _enableEthercatConfigValue; }
			set { _enableEthercatConfigValue = value; }
		}

		public bool IsDefault
		{
			get
			{
				// Both comparisons ignore case, so "p1", "P1", "p100" and "P100" all count as
				// default ids.
				if (string.Compare("P1", this.CodeId, true) == 0)
				{
					return true;
				}
				else if (string.Compare("P100", this.CodeId, true) == 0)
				{
					return true;
				}
				return false;
			}
		}

		public ELSAVIAObjectProperty Clone()
		{
			// The initializer can assign the private _imgProperty because it runs inside the same
			// class, which keeps the read-only flag in the copy.
			return new ELSAVIAObjectProperty()
			{
				Section = this.Section,
				CodeId = this.CodeId,
				Name = this.Name,
				Description = this.Description,
				Value = this.Value,
				IsVisible = this.IsVisible,
				_imgProperty = this._imgProperty,
				ParentObject = this.ParentObject,
				IsVariable = this.IsVariable,
				TypeConverter = this.TypeConverter,
				EnableCANOpenConfigValue = this.EnableCANOpenConfigValue,
				EnableEthercatConfigValue = this.EnableEthercatConfigValue
			};
		}

		/// <summary>
		/// Format: "name",value,x,flag. Example: "\"Descrizione\",,V,T" gives name Descrizione, an
		/// empty value, and flag T.
		/// </summary>
		public void ParseDefs(string defs)
		{
			if (string.IsNullOrEmpty(defs))
			{
				return;
			}

			// Split ignores quotes, so a comma inside the name breaks the fields. Example:
			// "\"a,b\",1" gives name "a" and value "b\"".
			string[] vals = defs.Split(',');
			// Split always returns at least one element, so the name is always set, even if only
			// to an empty string.
			if (vals.Length >= 1)
			{
				string name = vals[0].Trim(new char[] { '\"' });
				this.Name = name;
			}
			if (vals.Length >= 2)
			{
				// The value is kept untrimmed, so " 5" stays " 5". The third field is not read.
				this.Value = vals[1];
			}
			if (vals.Length >= 4)
			{
				// Flags are compared exactly and are case-sensitive, so "b" does not set the image
				// flag.
				if (vals[3] == "B")
				{
					_imgProperty = true;
				}
				// IsVariable already defaults to true, so "V" changes nothing on a new property.
				if (vals[3] == "V")
				{
					_isVariable = true;
				}
			}

			// A property without a name is hidden from display.
			if (string.IsNullOrEmpty(this.Name))
			{
				// Nothing here sets IsVisible back to true, so a property that was already hidden
				// stays hidden even when a name is parsed.
				this.IsVisible = false;
			}
		}

		public static ELSAVIAObjectProperty FromXml(XmlNode node)
		{
			ELSAVIAObjectProperty prop = null;
			if (node == null)
			{
				return null;
			}
			prop = new ELSAVIAObjectProperty();
			foreach (XmlAttribute attr in node.Attributes)
			{
				// Attribute names are matched case-sensitively. Type and DefaultValue are accepted
				// but discarded, and unknown attributes are ignored.
				if (attr.Name == "Section")
				{
					prop.Section = attr.Value;
				}
				else if (attr.Name == "Name")
				{
					prop.Name = attr.Value;
				}
				else if (attr.Name == "Id")
				{
					prop.CodeId = attr.Value;
				}
				else if (attr.Name == "Type")
				{
				}
				else if (attr.Name == "Value")
				{
					prop.Value = attr.Value;
				}
				else if (attr.Name == "Description")
				{
					prop.Description = attr.Value;
				}
				else if (attr.Name == "DefaultValue")
				{
				}
				else if (attr.Name == "Visible")
				{
					// A missing or unparsable Visible attribute falls back to visible.
					try
					{
						if (!string.IsNullOrEmpty(attr.Value))
						{
							// Convert.ToBoolean accepts "True" or "false" in any case. A value
							// such as "1" throws, and the catch below makes the property visible.
							prop.IsVisible = Convert.ToBoolean(attr.Value);
						}
						else
						{
							prop.IsVisible = true;
						}
					}
					catch
					{
						prop.IsVisible = true;
					}
				}
				else if (attr.Name == "TypeConverter")
				{
					prop.TypeConverter = attr.Value;
				}
				else if (attr.Name == "EnableCANOpenConfigValue")
				{
					prop.EnableCANOpenConfigValue = attr.Value;
				}
				else if (attr.Name == "EnableEthercatConfigValue")
				{
					prop.EnableEthercatConfigValue = attr.Value;
				}
			}
			return prop;
		}

		public void ToXml(PxXmlOutput output)
		{
			// A null Value is written as an empty string.
			output.Node("Property")
			    .Attribute("Section", Section)
			    .Attribute("Name", this.Name)
			    .Attribute("Id", this.CodeId)
			    .Attribute("Type", "")
			    .Attribute("Value", Convert.ToString(this.Value))
			    .Attribute("Description", this.Description)
			    .Attribute("DefaultValue", "")
				.Attribute("Visible", this.IsVisible.ToString())
				.Attribute("TypeConverter", this.TypeConverter)
				.Attribute("EnableCANOpenConfigValue", this.EnableCANOpenConfigValue)
			    .Attribute("EnableEthercatConfigValue", this.EnableEthercatConfigValue);
		}

	}

	public class ELSAVIAObjectPropertySections : Dictionary<string, string>
	{
		public ELSAVIAObjectPropertySections Clone()
		{
			// The section names are strings, so copying the entries gives a map that does not
			// share its pairs with the source.
			ELSAVIAObjectPropertySections sections = new ELSAVIAObjectPropertySections();
			foreach (string id in this.Keys)
			{
				sections.Add(id, this[id]);
			}
			return sections;
		}

		/// <summary>
		/// Maps each distinct upper-case section name to a copy prefixed with tabs. Example: with 3
		/// names, the first gets 3 tabs, then 2, then 1, which sets the order used when sorting.
		/// </summary>
		public void Update(ELSAVIAObjectPropertiesCollection props)
		{
			this.Clear();
			int count = 0;
			Dictionary<string, int> names = new Dictionary<string, int>();
			foreach (ELSAVIAObjectProperty prop in props.Values)
			{
				if (string.IsNullOrEmpty(prop.Section))
				{
					continue;
				}
				// Upper-casing with the invariant culture groups "Motor" and "MOTOR" into one
				// section, whatever the machine's culture.
				string name = prop.Section.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
				if (!names.ContainsKey(name))
				{
					names.Add(name, count++);
				}
			}
			int ind = 0;
			foreach (string name in names.Keys)
			{
				// A tab sorts before every printable character under ordinal comparison, so names
				// with more leading tabs sort first.
				string name2 = name.AddCharsAtPosition("\t", names.Count - ind, 0);
				ind++;
				this.Add(name, name2);
			}
		}
	}

}
