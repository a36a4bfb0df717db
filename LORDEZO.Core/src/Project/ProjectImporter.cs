/*
 * Reads a line-based project file, whose sections are marked by tags beginning with '#', into
 * in-memory collections: variables, bit variables, structures, objects, and task and page code,
 * plus hardware and project settings. Load reads every line into _defs and then runs the Find
 * parsers in a fixed order. Each parser finds its tag and copies the lines up to the next tag, and
 * Load returns false as soon as a required parser fails. Later parsers need earlier results:
 * defines feed the internal variables, the target id and the main objects feed the bit table, and
 * a sibling .cop file fills CANOpen PDO mappings that become VCB variables. After Load, callers
 * read the results through the properties and copy them into live managers with UpdateHWManager
 * and UpdateSettings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Globalization;
using ValmeTix;

using EldeTro.CANOpen;

using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project.Structures;

using LORDEZO.Core.HWConfig;
using LORDEZO.Core.HWConfig.CAN;
using EldeTro.CANOpen.DeviceInfo;

namespace LORDEZO.Core.Project
{
	/// <summary>
	/// All parse state lives in fields. The public properties return those same field instances, so
	/// callers see and share the collections the parsers filled.
	/// </summary>
	class ProjectImporter
	{
		/// <summary>
		/// Object built from the #CODICE# block whose name equals the target's OldObjectName. It
		/// stays null unless such a block with a properties section is found, and in that case
		/// UpdateHWManager keeps the imported hardware values.
		/// </summary>
		protected ELSAVIAObject _targetObj = null;

		/// <summary>
		/// Every line of the file in order. This includes the null that ReadLine returns at end of
		/// file, which the section-scanning loops use as their stop marker.
		/// </summary>
		protected ImporterDefs _defs = new ImporterDefs();

		protected ELSAVIAProjectSettings _settings = new ELSAVIAProjectSettings();
		
		/// <summary>
		/// Receives the CAN and EtherCAT settings parsed from the configuration section.
		/// _edsManager is the shared Instance, so EDS definitions loaded during the .cop import go
		/// into that shared object.
		/// </summary>
		protected VTBHWConfigManager _hwManager = new VTBHWConfigManager();
		protected VTBCANOpenDevicesDefinitionsManager _edsManager = VTBCANOpenDevicesDefinitionsManager.Instance;

		/// <summary>
		/// Target type id, read from the value after 'TOTALE MEM:'. It is -1 when that value is
		/// missing or not numeric, and it is the key used to look up the target definition.
		/// </summary>
		protected int _targetId = -1;

		protected ELSAVIAInternalVariablesCollection _variables = new ELSAVIAInternalVariablesCollection();
		protected ELSAVIABitVariablesDictionary _bitVariables = new ELSAVIABitVariablesDictionary();
		protected ELSAVIADefineVariablesCollection _defines = new ELSAVIADefineVariablesCollection();
		protected ELSAVIAStaticVariablesCollection _statics = new ELSAVIAStaticVariablesCollection();
		protected ELSAVIAFixedVariablesCollection _fixeds = new ELSAVIAFixedVariablesCollection();
		protected VTBVCBVariablesCollection _vcb = new VTBVCBVariablesCollection();

		protected ELSAVIAObjectsCollection _mainObjects = new ELSAVIAObjectsCollection();
		protected ELSAVIAObjectsCollection _taskTimeObjects = new ELSAVIAObjectsCollection();

		protected ELSAVIAStructuresManager _structures = new ELSAVIAStructuresManager();

		/// <summary>
		/// One 'Obj:{name} Id:{id}' entry for each object block that could not be resolved. Load
		/// clears it at the start.
		/// </summary>
		protected List<string> _objectsNotFound = new List<string>();

		/// <summary>
		/// Each code string is set only when its block ends at a closing tag. The one exception is
		/// the main private-sub block, which also keeps text that runs to the end of the file.
		/// </summary>
		protected string _taskPlcInitCode = string.Empty;
		protected string _taskPlcCode = string.Empty;
		protected string _taskTimeCode = string.Empty;
		protected string _mainInitCode = string.Empty;
		protected string _mainEventCode = string.Empty;
		protected string _mainCode = string.Empty;
		protected string _mainFunctionsCode = string.Empty;

        #region Main Properties

        /// <summary>
        /// Set by the caller. When it is null, FindObjects cannot recognise the target's block and
        /// reports every unresolved object as not found.
        /// </summary>
        public ELSAVIATargetManager TargetManager
        {
            get;
            set;
        }
        public int TargetId
		{
			get { return _targetId; }
		}

		public ELSAVIAInternalVariablesCollection Variables
		{
			get { return _variables; }
		}
		public ELSAVIABitVariablesDictionary BitVariables
		{
			get { return _bitVariables; }
		}

		public ELSAVIADefineVariablesCollection Defines
		{
			get { return _defines; }
		}

		public ELSAVIAStaticVariablesCollection Statics
		{
			get { return _statics; }
		}

		public ELSAVIAFixedVariablesCollection Fixeds
		{
			get { return _fixeds; }
		}

		public VTBVCBVariablesCollection VCB
		{
			get { return _vcb; }
		}

		public ELSAVIAObjectsCollection MainObjects
		{
			get { return _mainObjects; }
		}

		public ELSAVIAObjectsCollection TaskTimeObjects
		{
			get { return _taskTimeObjects; }
		}

		public ELSAVIAStructuresManager Structures
		{
			get { return _structures; }
		}

		public List<string> ObjectNotFound
		{
			get { return _objectsNotFound; }
		}

		public string TaskPlcInitCode
		{
			get { return _taskPlcInitCode; }
		}
		public string TaskPlcCode
		{
			get { return _taskPlcCode; }
		}
		public string TaskTimeCode
		{
			get { return _taskTimeCode; }
		}
		public string MainInitCode
		{
			get { return _mainInitCode; }
		}
		public string MainEventCode
		{
			get { return _mainEventCode; }
		}
		public string MainCode
		{
			get { return _mainCode; }
		}
		public string MainFunctionsCode
		{
			get { return _mainFunctionsCode; }
		}

		#endregion

		#region Update Data

		/// <summary>
		/// Copies the imported CAN and EtherCAT flags into mng. It then visits each child of each
		/// CPU record, fills it from the imported hardware data, and writes its value back into mng
		/// by name. A null mng is ignored, and the values only carry content after Load has run.
		/// </summary>
		public void UpdateHWManager(VTBHWConfigManager mng)
		{
			if (mng == null)
				return;

			mng.CanOpenManager.Enable = _hwManager.CanOpenManager.Enable;
			mng.CanOpenManager.CanBaudRate = _hwManager.CanOpenManager.CanBaudRate;
			mng.CanOpenManager.CanErrManage = _hwManager.CanOpenManager.CanErrManage;
			mng.CanOpenManager.Enable = _hwManager.CanOpenManager.Enable;
			mng.CanOpenManager.SlowPx = _hwManager.CanOpenManager.SlowPx;
			mng.CanOpenManager.Sync = _hwManager.CanOpenManager.Sync;
			mng.EthercatManager.Enable = _hwManager.EthercatManager.Enable;
			foreach (ELSAVIATargetHWItem item in mng.CPURecord)
			{
				// Only records that have children are visited; the record's own value is not
				// copied.
				if (item.Count > 0)
				{
					foreach (ELSAVIATargetHWItem hw in item)
					{
						// The imported hardware value is loaded first, so a target-object property
						// whose key equals the item Id overrides it when one exists.
						_hwManager.GetNamedData(hw.Name, hw);
						if (_targetObj != null && _targetObj.Properties.ContainsKey(hw.Id))
						{
							ELSAVIAObjectProperty prop = _targetObj.Properties[hw.Id];
							if (prop != null)
								hw.Value = prop.Value.ToString();
						}
						mng.SetNamedData(hw.Name, hw.Value);
					}
				}
			}
		}

		/// <summary>
		/// Copies only the framework, memory, start page, timing and screen-saver fields; every
		/// other field of settings keeps its current value. A null argument is ignored.
		/// </summary>
		public void UpdateSettings(ELSAVIAProjectSettings settings)
		{
			if (settings == null)
				return;

			settings.FrameworkType = _settings.FrameworkType;
			settings.FrameworkName = _settings.FrameworkName;

			settings.NumBlockMem = _settings.NumBlockMem;
			settings.NumProgMem = _settings.NumProgMem;


			settings.PaginaStart = _settings.PaginaStart;

			settings.Tau = _settings.Tau;
			settings.TaskTime = _settings.TaskTime;

			settings.ScreenSaverOn = _settings.ScreenSaverOn;
			settings.ScreenSaverTime = _settings.ScreenSaverTime;
		}

		#endregion

		#region Load

		/// <summary>
		/// Returns false when the file is missing or when any required section parser returns
		/// false. The .cop import is optional: a missing .cop file is skipped and the import's own
		/// result is not checked.
		/// </summary>
		public bool Load(string filename)
		{
			if (!File.Exists(filename))
				return false;

			_objectsNotFound.Clear();

			// Each line is added before the loop test, so the final null from ReadLine also ends
			// up in _defs as a sentinel.
			StreamReader sr = new StreamReader(filename);
			string riga = "";
			while (riga != null)
			{
				riga = sr.ReadLine();
				_defs.Add(riga);
			}
			sr.Close();
            
			// Order matters. The configuration comes first because it sets _targetId. Defines come
			// before variables because each internal variable is built against _defines. The main
			// objects are read before the .cop import, which looks its nodes up among them.
			if (!FindConfigurazione())
				return false;
			if (!FindStructures())
				return false;
			if (!FindTables())
				return false;
			if (!FindDefinesVariables())
				return false;
			if (!FindVariables())
				return false;
			if (!FindStaticsVariables())
				return false;
			if (!FindFixedsVariables())
				return false;
			if (!FindTaskCode())
				return false;
			if (!FindTaskTimeDocument())
				return false;
			if (!FindMainDocument())
				return false;
			if (!FindPagesDocuments())
				return false;

			// The .cop file is expected next to the project file with the same base name, e.g.
			// 'dir/proj.x' pairs with 'dir/proj.cop'.
			string path = Path.GetDirectoryName(filename);
			string name = Path.GetFileNameWithoutExtension(filename);
			string copfilename = Path.Combine(path, name) + ".cop";

			if (File.Exists(copfilename))
			{
				ImportCopFile(copfilename);
			}


			// Runs after the .cop import because the VCB variables come from the PDO mappings that
			// import fills. It runs before the bit table because FindVariable also searches VCB.
			if (!FindCANOpenVariables())
				return false;

			if (!FindBitVariables())
				return false;

			// Rebuilds _mainObjects from the Clone() of each entry, so callers receive the clones
			// instead of the instances built while parsing.
			ELSAVIAObjectsCollection newColl = new ELSAVIAObjectsCollection();
			foreach (ELSAVIAObject obj in _mainObjects)
			{
				newColl.Add(obj.Clone());
			}
			_mainObjects.Clear();

			_mainObjects.AddRange(newColl);
			return true;
		}
		/// <summary>
		/// Copies the lines between '#CONFIGURAZIONE#' and a line starting with '#END
		/// CONFIGURAZIONE#', then treats each label line ending in ':' as a key whose value is the
		/// next line. Returns false if the start tag is missing or the end tag is not found before
		/// the end of _defs.
		/// </summary>
		protected bool FindConfigurazione()
		{
			int idx = _defs.FindTag("#CONFIGURAZIONE#");
			if (idx < 0)
				return false;

			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#END CONFIGURAZIONE#") == 0)
					break;
				defs.Add(riga);
				idx++;
				if (idx >= _defs.Count)
					return false;

				riga = _defs[idx];
			}

			// A fixed '.' decimal separator makes TAU parse the same way under any culture once
			// commas have been turned into dots.
			NumberFormatInfo nf = new NumberFormatInfo();
			nf.NumberDecimalSeparator = ".";
			bool canSection = false;
			for (idx = 0; idx < defs.Count; idx++)
			{
				riga = defs[idx];
				// Quotes are stripped so that a quoted label such as "BAUD:" still matches the
				// plain comparisons below.
				riga = riga.Replace("\"", "");
				// The CAN block runs until a line containing '#'. idx is stepped back there so the
				// outer loop handles that line as an ordinary label.
				if (riga == "# PROTOCOLLO CAN #")
				{
					canSection = true;
					while (true)
					{
						idx++;
						if (idx >= defs.Count)
							break;
						riga = defs[idx];
						riga = riga.Replace("\"", "");
						if (riga.IndexOf("#") >= 0)
						{
							idx--;
							break;
						}

						// Any value that does not contain 'nessuno' enables CANopen; a value that
						// contains it leaves Enable as it was.
						if (riga == "PROTOCOLLO:")
						{
							idx++;
							riga = defs[idx];
							if (!riga.Contains("nessuno"))
							{
								_hwManager.CanOpenManager.Enable = true;
							}
							continue;
						}
                        
						if (riga == "PROTOCOLLO ETHCAT:")
						{
							idx++;
							riga = defs[idx];
							if (!riga.Contains("nessuno"))
							{
								_hwManager.EthercatManager.Enable = true;
							}
							continue;
						}
						// '125000' gives 125000. '500,000' becomes '500.000', which
						// Convert.ToInt32 rejects, so the rate falls back to 500000.
						if (riga == "BAUD:")
						{
							if (!canSection)
								continue;
							idx++;
							riga = defs[idx];
							riga = riga.Replace(",", ".");
							try
							{
								Int32 val = Convert.ToInt32(riga);
								_hwManager.CanOpenManager.CanBaudRate = val;
							}
							catch
							{
								_hwManager.CanOpenManager.CanBaudRate = 500000;
							}
							continue;
						}
						// '0' gives false, any other integer gives true, and non-numeric text also
						// gives true.
						if (riga == "SYNC:")
						{
							if (!canSection)
								continue;
							idx++;
							riga = defs[idx];
							riga = riga.Replace(",", ".");
							try
							{
								Int32 val = Convert.ToInt32(riga);
								_hwManager.CanOpenManager.Sync = (val != 0);
							}
							catch
							{
								_hwManager.CanOpenManager.Sync = true;
							}
							continue;
						}
						if (riga == "SLOWPX:")
						{
							if (!canSection)
								continue;
							idx++;
							riga = defs[idx];
							riga = riga.Replace(",", ".");
							try
							{
								Int32 val = Convert.ToInt32(riga);
								_hwManager.CanOpenManager.SlowPx = val;
							}
							catch
							{
								_hwManager.CanOpenManager.SlowPx = 0;
							}
							continue;
						}
						// The value is forced to 0 or 1: '0' gives 0, '5' gives 1, and non-numeric
						// text gives 0.
						if (riga == "CHECKCAN:")
						{
							if (!canSection)
								continue;
							idx++;
							riga = defs[idx];
							riga = riga.Replace(",", ".");
							int chkCan = -1;
							try
							{
								chkCan = Convert.ToInt32(riga);
								if ((chkCan != 0) && (chkCan != 1))
									chkCan = 1;
								_hwManager.CanOpenManager.CanErrManage = chkCan;
							}
							catch
							{
								_hwManager.CanOpenManager.CanErrManage = 0;
							}
						}
					}
					continue;
				}
				// Non-numeric text makes page 1 the start page.
				if (riga == "START PAGE:")
				{
					idx++;
					riga = defs[idx];
					try
					{
						_settings.PaginaStart = Convert.ToInt32(riga);
					}
					catch
					{
						_settings.PaginaStart = 1;
					}
					continue;
				}

				// A value of 0 or less turns the screen saver off. A positive value sets only the
				// time and leaves ScreenSaverOn as it was. Non-numeric text turns the saver on
				// with a time of 30.
				if (riga == "LUCE:")
				{
					idx++;
					riga = defs[idx];
					try
					{
						_settings.ScreenSaverTime = Convert.ToInt32(riga);
						if (_settings.ScreenSaverTime <= 0)
							_settings.ScreenSaverOn = false;
					}
					catch
					{
						_settings.ScreenSaverOn = true;
						_settings.ScreenSaverTime = 30;
					}
					continue;
				}
				// '2,5' becomes '2.5' and parses as 2.5 through nf; text that cannot be parsed
				// gives 2.0.
				if (riga == "TAU:")
				{
					idx++;
					riga = defs[idx];
					riga = riga.Replace(",", ".");
					try
					{
						_settings.Tau = Convert.ToDouble(riga, nf);
					}
					catch
					{
						_settings.Tau = 2.0;
					}
					continue;
				}
				else if (riga == "TOTALE MEM:")
				{
					// The value after 'TOTALE MEM:' becomes _targetId, which later selects the
					// target definition.
					idx++;
					riga = defs[idx];
					try
					{
						_targetId = Convert.ToInt32(riga);
					}
					catch
					{
						_targetId = -1;
					}
				}
				else if (riga == "BLOCCHI MEM:")
				{
					// Both memory counts fall back to 1 when their value is not numeric.
					idx++;
					riga = defs[idx];
					try
					{
						_settings.NumBlockMem = Convert.ToInt32(riga);
					}
					catch
					{
						_settings.NumBlockMem = 1;
					}
				}
				else if (riga == "PROGRAMMI MEM:")
				{
					idx++;
					riga = defs[idx];
					try
					{
						_settings.NumProgMem = Convert.ToInt32(riga);
					}
					catch
					{
						_settings.NumProgMem = 1;
					}
				}
				else if (riga == "CREA FRAMEWORK:")
				{
					// 1 selects CSharpPC and 2 selects CSharpCE; any other number, or non-numeric
					// text, gives Null.
					idx++;
					riga = defs[idx];
					try
					{
						int val = Convert.ToInt32(riga);
						if (val == 1)
							_settings.FrameworkType = CodeGenerator.FrameworkType.CSharpPC;
						else if (val == 2)
							_settings.FrameworkType = CodeGenerator.FrameworkType.CSharpCE;
						else
							_settings.FrameworkType = CodeGenerator.FrameworkType.Null;
					}
					catch
					{
						_settings.FrameworkType = CodeGenerator.FrameworkType.Null;
					}
				}
				else if (riga == "NOME OGGETTO:")
				{
					idx++;
					riga = defs[idx];
					_settings.FrameworkName = riga;
				}
			}
			return true;
		}

		/// <summary>
		/// Reads the lines after '#TABELLA STRUCT#' up to the next line starting with '#'. A
		/// two-token line whose first token is 'Type' opens a structure, a three-token line adds a
		/// member to it, and 'endtype' in any letter case stores the open structure. An empty
		/// section still returns true.
		/// </summary>
		protected bool FindStructures()
		{

			int idx = _defs.FindTag("#TABELLA STRUCT#");
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
					break;
				defs.Add(riga);
				idx++;
				riga = _defs[idx];
			}
			if (defs.Count <= 0)
				return true;

			ELSAVIAStructureItemsCollection str = null;
			foreach (string str1 in defs)
			{
				if (String.Compare(str1, "endtype", true) == 0)
				{
                    if (str != null)
						Structures.Add(str);
                    str = null;
                    continue;
				}
				// The split is on single spaces, so doubled spaces produce empty tokens and change
				// the count. Lines with any count other than two or three are ignored. For
				// example, 'a b c' adds a member from a and c, and the middle token is skipped.
				string[] vals = str1.Split(new char[] { ' ' });
				if (vals.Length == 2)
				{
					if (String.Compare(vals[0], "Type", true) == 0)
					{
						str = new ELSAVIAStructureItemsCollection();
						str.Name = vals[1];
					}
				}
				else if (vals.Length == 3)
				{
					// Member lines that appear while no Type is open are dropped.
					if (str != null)
						str.Add(vals[0], vals[2]);
				}
			}
			return true;
		}

		protected bool FindTables()
		{
			return true;
		}
		/// <summary>
		/// Each non-empty row is comma-separated: field 0 is the name, 1 the type, 3 the shared
		/// flag (non-zero means shared) and 4 the export class. Field 2 is not read. The previous
		/// contents are cleared first.
		/// </summary>
		protected bool FindVariables()
		{
			int idx = _defs.FindTag("#TABELLA VAR#");
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
					break;
				defs.Add(riga);
				idx++;
				riga = _defs[idx];
			}
			_variables.Clear();
			foreach (string str in defs)
			{
				if (String.IsNullOrEmpty(str))
					continue;
				if (str[0] == '#')
					continue;
				string[] vals = str.Split(new char[] { ',' });
				// Built against _defines, which FindDefinesVariables has already filled by this
				// point in Load.
				ELSAVIAInternalVariable v = new ELSAVIAInternalVariable(_defines);
				v.Name = vals[0];
				v.VarType = vals[1];
				Int32 val = Convert.ToInt32(vals[3]);
				v.Shared = (val != 0);
				v.ExportClass = vals[4];
				_variables.Add(v);
			}
			return true;
		}
		/// <summary>
		/// Rows have the form 'bitName,baseRef,bitIndex,sharedFlag'. Each row resolves baseRef to a
		/// base entry in _bitVariables, creating that entry when needed, and then adds or updates
		/// the bit with the given index under it.
		/// </summary>
		protected bool FindBitVariables()
		{
			int idx = _defs.FindTag("#TABELLA BIT#");
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
					break;
				defs.Add(riga);
				idx++;
				riga = _defs[idx];
			}
			_bitVariables.Clear();
			IVTBTarget target = null;
			// When a target definition is found for _targetId, the loaded target supplies the byte
			// sizes of object variables; otherwise a size of 8 is used.
			ELSAVIATargetData data = ELSAVIATargetManager.Instance.TargetsDefinitions.FindTargetFromTypeId(_targetId);
			if (data != null)
			{
				target = ELSAVIATargetManager.Instance.LoadTarget(data.Name);
			}

			foreach (string str in defs)
			{
				if (String.IsNullOrEmpty(str))
					continue;
				if (str[0] == '#')
					continue;
				string[] vals = str.Split(new char[] { ',' });
				ELSAVIAVectorVariable bvar = null;
				int tmpIdx = ELSAVIAVariable.GetIndex(vals[1]);
				// First tries the project's own variables; only when none matches is the reference
				// treated as an object member.
				ELSAVIAVariable var = FindVariable(vals[1]);
				string[] vals1 = null;
				if (var == null)
				{
					// A dotted reference splits on '.'. A reference without '.' must contain '_'
					// at or beyond the length of some main object's name, compared
					// case-insensitively. For example, 'Motor1_Speed' against object 'MOTOR1'
					// gives the pair 'Motor1' and 'Speed', while a reference with no '_' gets no
					// pair at all.
					if (vals[1].Contains("."))
					{
						vals1 = vals[1].Split(new char[] { '.' });
						if (vals1.Length <= 1)
							continue;
					}
					else
					{
						foreach (ELSAVIAObject obj in MainObjects)
						{
							int poidx = vals[1].IndexOf("_");
							if (poidx < obj.Name.Length)
								continue;
							string objName = vals[1].Substring(0, poidx);
							string objProp = vals[1].Substring(poidx + 1);
							if (String.Compare(objName, obj.Name, true) == 0)
							{
								vals1 = new string[2];
								vals1[0] = objName;
								vals1[1] = objProp;
								break;
							}
						}
					}

					// An entry already registered for this reference and index is reused.
					// Otherwise a base variable is created from the object's variable with the
					// full reference name, marked as an object variable.
					bvar = _bitVariables.FindBaseVariable(vals[1], tmpIdx);
					if (bvar == null)
					{
						if (vals1 != null)
						{
							string name = vals1[0];
							foreach (ELSAVIAObject obj in MainObjects)
							{
								if (String.Compare(obj.Name, name, true) == 0)
								{
									ELSAVIAObjectVariable ov = obj.GetVarsCollection().Find(vals[1]);
									if (ov != null)
									{
										ELSAVIAVariable var1 = new ELSAVIAVariable();
										var1.Name = vals[1];
										var1.VarType = ov.VarType;
										if (target != null)
											var1.VarDim = target.GetByteTypeDimension(ov.VarType);
										else
											var1.VarDim = 8;
										var1.IsObjectVar = true;
										bvar = new ELSAVIAVectorVariable(var1); 
										bvar.Index = ELSAVIAVariable.GetIndex(vals[1]);
										_bitVariables.AddELSAVIAVariable(bvar);
									}
								}
							}
						}
						else
						{
							vals1 = null;
							continue;
						}
					}
				}

				// bvar is still null here when the reference is a known variable. It is also null
				// when an object member could not be created; in that case var is null, and the
				// exception that follows drops the row.
				if (bvar == null)
				{
					try
					{
						bvar = _bitVariables.FindBaseVariable(var.Name, tmpIdx);
						if (bvar == null)
						{
							bvar = new ELSAVIAVectorVariable(var);
							bvar.Index = tmpIdx;
							_bitVariables.AddELSAVIAVariable(bvar);
						}
					}
					catch (Exception)
					{
						continue;
					}
				}

				// A bit already present at this index is renamed and re-flagged, so a later row
				// with the same index overrides an earlier one.
				ELSAVIABitVariablesCollection vc = _bitVariables[bvar];

				Int32 val = Convert.ToInt32(vals[2]);
				ELSAVIABitVariable bit = vc.FindVariable(val);
				if (bit == null)
				{
					bit = new ELSAVIABitVariable();
					bit.BaseVariable = bvar;
					bit.Name = vals[0];
					bit.BitIndex = val;
					Int32 val1 = Convert.ToInt32(vals[3]);
					bit.Shared = (val1 != 0);
					vc.Add(bit);
				}
				else
				{
					bit.Name = vals[0];
					bit.BitIndex = val;
					Int32 val1 = Convert.ToInt32(vals[3]);
					bit.Shared = (val1 != 0);
				}
			}
			return true;
		}
		/// <summary>
		/// Rows have the form 'name,value'; only the first two fields are read. The previous
		/// contents are cleared first.
		/// </summary>
		protected bool FindDefinesVariables()
		{
			int idx = _defs.FindTag("#TABELLA DEFINE#");
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
					break;
				defs.Add(riga);
				idx++;
				riga = _defs[idx];
			}
			_defines.Clear();
			foreach (string str in defs)
			{
				if (String.IsNullOrEmpty(str))
					continue;
				if (str[0] == '#')
					continue;
				string[] vals = str.Split(new char[] { ',' });
				ELSAVIADefineVariable v = new ELSAVIADefineVariable();
				v.Name = vals[0];
				v.Val = vals[1];
				_defines.Add(v);
			}
			return true;
		}
		/// <summary>
		/// Same row layout as the variable table but without an export class: name, type, and the
		/// shared flag in field 3.
		/// </summary>
		protected bool FindStaticsVariables()
		{
			int idx = _defs.FindTag("#TABELLA STATIC#");
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
					break;
				defs.Add(riga);
				idx++;
				riga = _defs[idx];
			}
			_statics.Clear();
			foreach (string str in defs)
			{
				if (String.IsNullOrEmpty(str))
					continue;
				if (str[0] == '#')
					continue;
				string[] vals = str.Split(new char[] { ',' });
				ELSAVIAStaticVariable v = new ELSAVIAStaticVariable();
				v.Name = vals[0];
				v.VarType = vals[1];
				Int32 val = Convert.ToInt32(vals[3]);
				v.Shared = (val != 0);
				_statics.Add(v);
			}
			return true;
		}
		/// <summary>
		/// Rows give the name, the type, the start address in field 2 and the export class in field
		/// 5. A row that fails to convert or has too few fields is skipped by the empty catch.
		/// </summary>
		protected bool FindFixedsVariables()
		{
			int idx = _defs.FindTag("#TABELLA FIXED#");
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
					break;
				defs.Add(riga);
				idx++;
				riga = _defs[idx];
			}
			_fixeds.Clear();
			foreach (string str in defs)
			{
				if (String.IsNullOrEmpty(str))
					continue;
				if (str[0] == '#')
					continue;
				string[] vals = str.Split(new char[] { ',' });
				try
				{
					ELSAVIAFixedVariable v = new ELSAVIAFixedVariable();
					v.Name = vals[0];
					v.StartAddr = Convert.ToInt32(vals[2]);
					v.VarType = vals[1];
					v.ExportClass = vals[5];
					_fixeds.Add(v);
				}
				catch
				{
				}
			}
			return true;
		}

		/// <summary>
		/// Requires '#TASK PLC#' to be present, then collects the init block after '#INIT TASK' and
		/// the cycle block after '#TASK CICLO'.
		/// </summary>
		protected bool FindTaskCode()
		{
			int idx = _defs.FindTag("#TASK PLC#");
			if (idx < 0)
				return false;

			idx = _defs.FindTag("#INIT TASK");
			if (idx < 0)
				return false;

			idx++;

			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			StringBuilder sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					// A line starting with '#' ends the block unless its text, upper-cased and
					// with '#' removed, contains 'IF'. So '#ENDIF' stays in the code while
					// '#MASTER EVENT' ends it. If the null sentinel is reached first, the field is
					// left unchanged.
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_taskPlcInitCode = sb.ToString();
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#TASK CICLO");
			if (idx < 0)
				return false;

			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_taskPlcCode = sb.ToString();
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			return true;
		}
		/// <summary>
		/// The line after '#TASK TIME#' holds the task time, which is 1 when not numeric. The cycle
		/// code comes from the first '#MASTER CICLO' after it, and the task-time objects lie
		/// between '#TASK TIME#' and '#MAIN#'.
		/// </summary>
		protected bool FindTaskTimeDocument()
		{
			int idx = _defs.FindTag("#TASK TIME#");
			if (idx < 0)
				return false;

			idx++;
			string riga = _defs[idx];
			try
			{
				_settings.TaskTime = Convert.ToInt32(riga);
			}
			catch
			{
				_settings.TaskTime = 1;
			}

            // Searching from past the task-time value means an earlier '#MASTER CICLO' in the file
            // is not picked up here.
            idx = _defs.FindTag("#MASTER CICLO", idx + 1);
			if (idx < 0)
				return false;
			idx++;
			ImporterDefs defs = new ImporterDefs();
			riga = _defs[idx];
			StringBuilder sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_taskTimeCode = sb.ToString();
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			int idx1 = _defs.FindTag("#TASK TIME#");
			int idx2 = _defs.FindTag("#MAIN#");
			if (idx2 < 0)
				return false;
			if (!FindObjects(idx1, idx2, _taskTimeObjects))
				return false;
			return true;
		}
		/// <summary>
		/// The main section spans from '#MAIN#' to the first '#PAGINA#' after it, or to the last
		/// line when the file has no pages. Both the code and the objects of main are read from
		/// that span.
		/// </summary>
		protected bool FindMainDocument()
		{
			int idx = _defs.FindTag("#MAIN#");
			if (idx < 0)
				return false;

			int idx1 = _defs.FindTag("#PAGINA#", idx + 1);
			if (idx1 < 0)
				idx1 = _defs.Count - 1;
			if (!FindMainCode(idx, idx1))
				return false;
			if (!FindObjects(idx, idx1, _mainObjects))
				return false;
			return true;
		}
		/// <summary>
		/// Reads four blocks in order: init, master event, master cycle and private subroutines.
		/// Each tag is searched from idxStart, so the first occurrence at or after the main section
		/// is the one used.
		/// </summary>
		protected bool FindMainCode(Int32 idxStart, Int32 idxEnd)
		{
			int idx = _defs.FindTag("#MAIN#");
			if (idx < 0)
				return false;

			Int32 start = idxStart;

			idx = _defs.FindTag("#INIT PAGINA", start);
			if (idx < 0)
				return false;

			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			StringBuilder sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_mainInitCode = sb.ToString();
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#MASTER EVENT", start);
			if (idx < 0)
				return false;
			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_mainEventCode = sb.ToString();
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#MASTER CICLO", start);
			if (idx < 0)
				return false;
			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_mainCode = sb.ToString();
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#PRIVATE SUB", start);
			if (idx < 0)
				return false;
			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			// The private-sub block may run to the end of the file with no closing tag. taglio
			// records whether a tag ended it, so that the collected text is still kept when no tag
			// did.
			bool taglio = false;
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						_mainFunctionsCode = sb.ToString();
						taglio = true;
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}
			if (!taglio)
				_mainFunctionsCode = sb.ToString();

			return true;
		}

		protected ELSAVIAPagesManager _pages = new ELSAVIAPagesManager();

		public ELSAVIAPagesManager Pages
		{
			get { return _pages; }
		}

		/// <summary>
		/// Each '#PAGINA#' opens a page that runs to the next '#PAGINA#', or to the last line for
		/// the final page. The page name is the line two after the tag.
		/// </summary>
		protected bool FindPagesDocuments()
		{
			int idx = 0;
			while (idx >= 0)
			{
				idx = _defs.FindTag("#PAGINA#", idx);
				if (idx < 0)
					break;

				int idx1 = _defs.FindTag("#PAGINA#", idx + 1);
				if (idx1 < 0)
					idx1 = _defs.Count - 1;

				ELSAVIAPageSourceDocument doc = new ELSAVIAPageSourceDocument();

				doc.Name = _defs[idx + 2];

				if (!FindPageCode(idx, idx1, doc))
					return false;

				if (!FindObjects(idx, idx1, doc.Objects))
					return false;

                // The first page gets Id 2 when Pages starts empty, and each following page gets
                // the next number.
                doc.Id = Pages.Count + 2;
				Pages.Add(doc);

				// Stepping back one line lets the next search find the following '#PAGINA#' at
				// idx1 itself.
				idx = idx1 - 1;
			}
			return true;
		}
		/// <summary>
		/// Works like FindMainCode but for one page, passing each block to the document. Private
		/// subroutines are appended to doc.Code instead of replacing it.
		/// </summary>
		protected bool FindPageCode(Int32 start, Int32 end, ELSAVIAPageSourceDocument doc)
		{
			int idx = _defs.FindTag("#PAGINA#");
			if (idx < 0)
				return false;

			Int32 tmpStart = start;

			idx = _defs.FindTag("#INIT PAGINA", tmpStart);
			if (idx < 0)
				return false;

			idx++;
			ImporterDefs defs = new ImporterDefs();
			string riga = _defs[idx];
			StringBuilder sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						doc.InsertInitCode(sb.ToString());
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#MASTER EVENT", tmpStart);
			if (idx < 0)
				return false;
			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						doc.InsertMasterEvent(sb.ToString());
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#MASTER CICLO", tmpStart);
			if (idx < 0)
				return false;
			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						doc.InsertMainCode(sb.ToString());
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}

			idx = _defs.FindTag("#PRIVATE SUB", tmpStart);
			if (idx < 0)
				return false;
			idx++;
			defs.Clear();
			riga = _defs[idx];
			sb = new StringBuilder();
			bool taglio = false;
			while (riga != null)
			{
				if (riga.IndexOf("#") == 0)
				{
					if(riga.ToUpper(CultureInfo.InvariantCulture).Replace("#","").Trim().IndexOf("IF") < 0)
					{
						doc.Code += sb.ToString();
						taglio = true;
						break;
					}
				}
				sb.AppendLine(riga);

				idx++;
				riga = _defs[idx];
			}
			if (!taglio)
				doc.Code += sb.ToString();

			return true;
		}
		/// <summary>
		/// Scans the '#CODICE#' blocks from start, with each block clamped to end. A block gives a
		/// name line and then an id line. Anything up to the last backslash is dropped from the
		/// name, so 'lib\Timer' becomes 'Timer', and an id that is not numeric becomes -1. Found
		/// objects are cloned with their data and added to objs; unresolved ones are logged in
		/// ObjectNotFound unless they name the target.
		/// </summary>
		protected bool FindObjects(Int32 start, Int32 end, ELSAVIAObjectsCollection objs)
		{
			if (objs == null)
				return false;

			Int32 tmpStart = start;

			while (tmpStart >= 0)
			{
				tmpStart = _defs.FindTag("#CODICE#", tmpStart);
				if (tmpStart < 0)
					return true;

				Int32 tmpEnd = _defs.FindTag("#CODICE#", tmpStart + 1);
				if (tmpEnd < 0)
					tmpEnd = _defs.Count - 1;

				if (tmpEnd > end)
					tmpEnd = end;

				// A block found past end makes tmpEnd no greater than tmpStart, and that ends the
				// scan.
				if (tmpStart >= tmpEnd)
					break;
				ELSAVIAObject newObj = null;
				for (; tmpStart < tmpEnd; tmpStart++)
				{
					if (_defs[tmpStart] == "#CODICE#")
					{
						newObj = null;
						tmpStart++;
						string name = _defs[tmpStart++];
						int idx = name.LastIndexOf('\\');
						if (idx >= 0)
							name = name.Substring(idx + 1);

						string id = _defs[tmpStart++];
						Int32 val = -1;
						try
						{
							val = Convert.ToInt32(id);
						}
						catch
						{
							val = -1;
						}


						ELSAVIAObject obj = ELSAVIAServiceManager.ObjectsService.FindObject(name, val);
						bool isTarget = false;
						if (obj == null)
						{
							if (TargetManager != null)
							{
								var tgtData = TargetManager.TargetsDefinitions.FindTargetFromTypeId(TargetId);

								// A block that names the target's OldObjectName, compared
								// case-insensitively, becomes a fresh object. Its properties go
								// into _targetObj, and it is never added to objs.
								if(tgtData != null && String.Compare(name, tgtData.OldObjectName, true) == 0)
								{
									isTarget = true;
								}
							}
							else
							{
								string objMiss = String.Format("Obj:{0} Id:{1}", name, val);
								ObjectNotFound.Add(objMiss);
								continue;
							}
						}
						if (obj == null)
						{
							if (!isTarget)
							{
								string objMiss = String.Format("Obj:{0} Id:{1}", name, val);
								ObjectNotFound.Add(objMiss);
								continue;
							}
							else
							{
								newObj = new ELSAVIAObject();
							}
						}
						else
						{
							newObj = obj.CloneAllData();
							objs.Add(newObj);
						}
						// The property lines are those strictly between '#PROPRIETA#' and '#END
						// PROPRIETA#'. They replace the object's properties, and each one is then
						// applied through SetPropertyValue.
						Int32 objPropStart = _defs.FindTag("#PROPRIETA#", tmpStart);
						if (objPropStart >= 0)
						{
							objPropStart++;
							Int32 objPropEnd = _defs.FindTag("#END PROPRIETA#", objPropStart);
							if (objPropEnd >= 0)
							{
								ELSAVIAObjectDefs objProp = new ELSAVIAObjectDefs();
								for (Int32 propIdx = objPropStart; propIdx < objPropEnd; propIdx++)
								{
									objProp.Add(_defs[propIdx]);
								}
								ELSAVIAObjectPropertiesCollection props = newObj.ExtractProperties(objProp);
								newObj.Properties.Clear();
								newObj.Properties.AddRange(props);
								foreach (ELSAVIAObjectProperty prop in props.Values)
								{
                                    
									newObj.SetPropertyValue(prop.Name, prop.Value);
								}
								if (isTarget)
								{
									_targetObj = newObj;
								}
								// Jumping to the end tag keeps the property lines from being
								// scanned again as block starts.
								tmpStart = objPropEnd;
							}
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Rebuilds VCB with one INT variable for each mapped entry of every PDO of the main
		/// objects that carry CANOpen data. Each variable is named after its mapping entry and
		/// sized by the entry's Dimension.
		/// </summary>
		protected bool FindCANOpenVariables()
		{
			VCB.Clear();
			foreach (ELSAVIAObject obj in _mainObjects)
			{
				if (obj.CANOpenData != null)
				{
					IVTBCANOpenInfo dev = obj as IVTBCANOpenInfo;
					if (dev != null)
					{
						foreach (ELSAVIAObjectCANOpenPDO pdo in dev.CANOpenData.PDOs)
						{
							foreach (ELSAVIAObjectCANOpenData nmap in pdo.Nmap)
							{
								VTBVCBVariable var = new VTBVCBVariable();
								var.Name = nmap.Name;
								var.VarDim = nmap.Dimension;
								var.VarType = "INT";
								VCB.Add(var);
							}
						}
					}
				}
			}

			return true;
		}
		#endregion

		/// <summary>
		/// A throwaway variable derives the base name of name. The search order is internal,
		/// static, define and fixed variables compared by BaseName, then VCB compared by plain
		/// Name. All comparisons ignore case, and the first match wins.
		/// </summary>
		protected ELSAVIAVariable FindVariable(string name)
		{
			ELSAVIAVariable var = new ELSAVIAVariable();
			var.Name = name;
            
			foreach (ELSAVIAVariable v in _variables)
			{
				if (String.Compare(v.BaseName, var.BaseName, true) == 0)
					return v;
			}
			foreach (ELSAVIAVariable v in _statics)
			{
				if (String.Compare(v.BaseName, var.BaseName, true) == 0)
					return v;
			}
			foreach (ELSAVIAVariable v in _defines)
			{
				if (String.Compare(v.BaseName, var.BaseName, true) == 0)
					return v;
			}
			foreach (ELSAVIAVariable v in _fixeds)
			{
				if (String.Compare(v.BaseName, var.BaseName, true) == 0)
					return v;
			}
			foreach (VTBVCBVariable v in VCB)
			{
				if (String.Compare(v.Name, var.BaseName, true) == 0)
					return v;
			}
			return null;
		}

		#region Import da file .cop

		/// <summary>
		/// Loads the .cop file and the EDS definitions from AppPath/CANOpen/EDS, and makes sure
		/// every node has a main object. Then, for each object whose 'Nodo' equals the node, it
		/// copies the config timeouts, appends parameters and fills the matching PDOs. Returns
		/// false only when the .cop file cannot be loaded.
		/// </summary>
		protected bool ImportCopFile(string filename)
		{
			ELSAVIACopFileManager manager = new ELSAVIACopFileManager();

			if (!manager.Load(filename))
				return false;
            
			string edsDirectory = 
				ELSAVIAServiceManager.SettingsService.AppPath + Path.DirectorySeparatorChar + 
				"CANOpen" + Path.DirectorySeparatorChar +
				"EDS";

			_edsManager.LoadDefs(edsDirectory);

			string txt = "";

			List<Int32> deviceIds = new List<Int32>();

            
			foreach (ELSAVIACopNodo nodo in manager.Nodes)
			{
				deviceIds.Add(nodo.IDNODO);
			}
			foreach (ELSAVIACopNodo nodo in manager.Nodes)
			{
				ELSAVIAObject obj;
				obj = GetObjectFromCANOpenNode(nodo.IDNODO);
				if (obj == null)
				{
					// A node with no main object gets a clone of the 'NGQ' object. The node is
					// skipped when that object is missing or has no CANOpen data.
					ELSAVIAObject refObj = ELSAVIAServiceManager.ObjectsService.FindObject("NGQ");
					if (refObj == null)
						continue;

					obj = refObj.Clone(false);
                    
					if (((IVTBCANOpenInfo)obj).CANOpenData == null)
						continue;

                    ((IVTBCANOpenInfo)obj).CANOpenData.Node = nodo.IDNODO;
					obj.Properties.SetValue("Nodo", nodo.IDNODO);
					// For example, node 5 produces an object named 'CANOpenNode5'.
					txt = "CANOpenNode" + nodo.IDNODO.ToString();
					obj.Properties.SetValue("Name", txt);
					obj.Name = txt;
					_mainObjects.Add(obj);
				}
				foreach (ELSAVIAObject tmpObj in _mainObjects)
				{
					if (((IVTBCANOpenInfo)tmpObj).CANOpenData == null)
						continue;

					Int16 val = Int16.MinValue;
					try
					{
						// A missing or non-numeric 'Nodo' value gives Int16.MinValue, which
						// matches only a node number of that same value.
						val = Convert.ToInt16(tmpObj.Properties.GetValue("Nodo"));
					}
					catch
					{
						val = Int16.MinValue;
					}

					if (val != nodo.IDNODO)
						continue;
					VTBCANOpenDeviceFile def = _edsManager.FindDefinitionsData(((IVTBCANOpenInfo)tmpObj).CANOpenData.EdsFile);

                    ((IVTBCANOpenInfo)tmpObj).CANOpenData.Node = val;
					if (deviceIds.Contains(val))
						deviceIds.Remove(val);

					((IVTBCANOpenInfo)tmpObj).CANOpenData.CfgTimeout.Timeout = nodo.Tmo.TOCFG.ToString();
					((IVTBCANOpenInfo)tmpObj).CANOpenData.CfgTimeout.Ripetitions = nodo.Tmo.NPCFG.ToString();
					foreach (ELSAVIACopPar cpars in nodo.Para)
					{
						ELSAVIAObjectCANOpenParameter par = new ELSAVIAObjectCANOpenParameter();
						par.Index = cpars.Idx;
						par.Subindex = cpars.SubIdx;
						// Parameter names come from the EDS entry at the same index and subindex.
						// The name is '?' when the object has no definition or the definition has
						// no such entry.
						txt = "?";
						if (def != null)
						{
							VTBCANOpenDeviceObject tmp = def.Objects.Find(par.Index, par.Subindex);
							if (tmp != null)
							{
								txt = tmp.ToString();
							}
						}
						par.Name = txt;
						par.Dimension = cpars.Nbytes;
						par.Value = cpars.Val.ToString();
						((IVTBCANOpenInfo)tmpObj).CANOpenData.Parameters.Add(par);
					}
					txt = string.Empty;
					foreach (ELSAVIACopSpdo cpdos in nodo.Pdos)
					{
						foreach (ELSAVIAObjectCANOpenPDO pdo in ((IVTBCANOpenInfo)tmpObj).CANOpenData.PDOs)
						{
							PDOType pdoType = default(PDOType);
							try
							{
								// A TYPO that does not parse as a PDOType skips this pairing. A
								// PDO is filled only when both its type and its Id match the .cop
								// entry.
								txt = cpdos.TYPO.ToUpper(CultureInfo.InvariantCulture);
								pdoType = (PDOType)Enum.Parse(typeof(PDOType), txt);
							}
							catch
							{
								continue;
							}

							if ((pdoType == pdo.PdoType) && (cpdos.INDPDO == pdo.Id))
							{
								txt = cpdos.MODO.ToUpper(CultureInfo.InvariantCulture);
								// MODO is compared in upper case; any text not listed gives NONE.
								switch (txt)
								{
									case "MANUAL":
										pdo.Mode = PDOModality.MANUAL;
										break;
									case "FAST":
										pdo.Mode = PDOModality.FAST;
										break;
									case "SLOW":
										pdo.Mode = PDOModality.SLOW;
										break;
									case "SOFT":
										pdo.Mode = PDOModality.SOFT;
										break;
									case "DISABILITATO":
										pdo.Mode = PDOModality.DISABLED;
										break;
									default:
										pdo.Mode = PDOModality.NONE;
										break;
								}
								// A COB_ID of 0 or less keeps the PDO's existing CobId.
								if (cpdos.COB_ID > 0)
								{
									pdo.CobId = cpdos.COB_ID;
								}
								// Flags start at 0, and only bits 0x1, 0x2, 0x4, 0x8 and 0x10 are
								// carried over. For example, a PCFG of 0x23 gives Flags of 0x3.
								pdo.Pcfg.Flags = 0;
								if ((cpdos.PCFG & 0x1) > 0)
									pdo.Pcfg.Flags |= 0x1;
								if ((cpdos.PCFG & 0x2) > 0)
									pdo.Pcfg.Flags |= 0x2;
								if ((cpdos.PCFG & 0x8) > 0)
									pdo.Pcfg.Flags |= 0x8;
								if ((cpdos.PCFG & 0x4) > 0)
									pdo.Pcfg.Flags |= 0x4;
								if ((cpdos.PCFG & 0x10) > 0)
									pdo.Pcfg.Flags |= 0x10;
								pdo.Pcfg.Comm = cpdos.COMM;
								pdo.Pcfg.Inh_Time = cpdos.INH;
								pdo.Pcfg.Event_Time = cpdos.EVENT;
								foreach (ELSAVIACopMap map in cpdos.Mappa)
								{
									ELSAVIAObjectCANOpenData data = new ELSAVIAObjectCANOpenData();
									data.Index = map.Idx;
									data.Subindex = map.SubIdx;
									data.Name = map.Name;
									txt = "?";
									if (def != null)
									{
										VTBCANOpenDeviceObject tmp = def.Objects.Find(data.Index, data.Subindex);
										if (tmp != null)
										{
											txt = tmp.ToString();
										}
									}
									data.ObjectName = txt;
									// The length in bits becomes bytes by integer division: 16
									// gives 2, and 12 gives 1.
									data.Dimension = map.Len / 8;
									pdo.Nmap.Add(data);
								}
							}
						}
					}
				}
			}
			return true;
		}
		#endregion

		/// <summary>
		/// Returns the first main object with CANOpen data whose 'Nodo' property converts to node,
		/// or null when there is none.
		/// </summary>
		protected ELSAVIAObject GetObjectFromCANOpenNode(Int32 node)
		{
			foreach (ELSAVIAObject obj in _mainObjects)
			{
				if (((IVTBCANOpenInfo)obj).CANOpenData == null)
					continue;
				Int16 val = Int16.MinValue;
				try
				{
					val = Convert.ToInt16(obj.Properties.GetValue("Nodo"));
				}
				catch
				{
					val = Int16.MinValue;
				}
				if (val == node)
				{
					return obj;
				}
			}
			return null;
		}
	}
}
