/*
 * Reads and writes a project as one XML document whose root element is Progetto. The root holds
 * version, target, description and build count, plus one element per section: settings,
 * configurations, tasks, variables, structures, libraries, project objects, external files and POU
 * data. Load reads the header children first and loads the named target and the hardware
 * configuration. Only then does it fill each section through a Load method, so task merging and
 * variable sizes can use CurrentTarget. Save drives a PxXmlOutput builder through the matching
 * Save methods and writes the file after every section has been emitted. The version that Load
 * reads is kept in _loadVersion and passed to the hardware, CANopen and drive data readers.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Velrazo.Core.Xml;
using System.Xml;
using System.Linq;
using LORDEZO.Core.CodeGenerator;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Tasks;
using LORDEZO.Core.Project;
using LORDEZO.Core.Project.Structures;

using EldeTro.CANOpen;


namespace LORDEZO.Core.Project.Serialization
{
	/// <summary>
	/// Most section readers handle malformed input one entry at a time: a bad value falls back to a
	/// default, or that single entry is skipped. A few accesses are not guarded, such as a Task
	/// without a Name attribute, and their exceptions leave Load.
	/// </summary>
	public class ELSAVIAProjectXMLSerializer : ELSAVIAProjectSerializerBase
	{
		/// <summary>
		/// Holds the Versione text of the last file loaded, starting at "1.0" for files that have
		/// no Versione element. Load does not reset it, so if the same instance then loads a second
		/// file without Versione, the earlier value stays.
		/// </summary>
		public string _loadVersion = "1.0";
		
		
		public ELSAVIAProjectXMLSerializer() : base()
		{
		}
		
		public ELSAVIAProjectXMLSerializer(ELSAVIAProjectManager prj) : base(prj)
		{

		}
		
		
		/// <summary>
		/// Returns false only when the Target element names a target that cannot be loaded.
		/// Malformed XML, which makes XmlDocument.Load throw, and other uncaught exceptions reach
		/// the caller instead of producing false.
		/// </summary>
		public override bool Load(string filename)
		{
            XmlDocument doc = new XmlDocument();
			doc.Load(filename);
			
			// Only the direct children of the first Progetto element found among the document's
			// children are scanned for header values; the break below ends the scan after it.
			foreach(XmlNode nodo in doc.ChildNodes)
			{
				if (nodo.Name == "Progetto")
				{
					foreach(XmlNode impostazionenode in nodo.ChildNodes)
                    {
						// The whole header loop finishes before the hardware, CANopen and drive
						// data are read, so Versione may appear anywhere among Progetto's children
						// and still reach those readers.
						if (impostazionenode.Name == "Versione")
						{
							this._loadVersion = impostazionenode.InnerText;
						}
						else if (impostazionenode.Name == "Description")
						{
							this.Project.Description = impostazionenode.InnerText;
						}
						else if (impostazionenode.Name == "BuildCount")
						{
							// Non-numeric, empty or out-of-range text makes Convert.ToInt32 throw,
							// and the count resets to 0. For example, "12a" or "3000000000" both
							// yield 0.
							try
							{
                                this.Project.BuildCount = Convert.ToInt32(impostazionenode.InnerText);
							}
							catch
							{
                                this.Project.BuildCount = 0;
							}
						}
						else if (impostazionenode.Name == "Target")
						{
                            // The text is the target name that Save writes, passed unchanged to
                            // TargetManager.LoadTarget.
                            string targetFile = impostazionenode.InnerText;
                            this.Project.ProjectSettings.CurrentTarget = this.Project.TargetManager.LoadTarget(targetFile);
                            // When no current target results, a localized failure line is printed
                            // and Load stops here. Every later section, including the hardware
                            // configuration, is then left unread.
                            if (this.Project.CurrentTarget == null)
                            {
								ELSAVIAServiceManager.SettingsService.Output.PrintLine(ELSAVIAServiceManager.LocaleService["@_Fallito. Target non valido"], false);
								return false;
                            }
 						}
                    }
					
					break;
				}
			}

            //update target in managers
            this.Project.UpdateTargetsToManagers();

            //// Update config HW
            ELSAVIATargetHWManager newHWManager = this.Project.CurrentTarget.HWManager;
            // The hardware manager is updated from the current target's template before its own
            // file is read. That read receives the version taken from the header.
            this.Project.HWManager.UpdateFromTemplate(newHWManager);
            this.Project.HWManager.Load(this.Project.HWFileName, this._loadVersion);

			
			// GetElementsByTagName searches the whole document at any depth, so each section is
			// loaded only when exactly one element of that name exists. A missing or duplicated
			// section is skipped without a message, and the project keeps what it held for that
			// part.
			XmlNodeList impostazioniNodes = doc.GetElementsByTagName("Impostazioni");
			if (impostazioniNodes.Count == 1)
			{
				LoadProjectSettings(impostazioniNodes[0]);
			}
										
			XmlNodeList configurationsList = doc.GetElementsByTagName("Configurations");
			if (configurationsList.Count == 1)
			{
				LoadProjectConfigurations(configurationsList[0]);
			}

			XmlNodeList tasksList = doc.GetElementsByTagName("Tasks");
			if (tasksList.Count == 1)
			{
				LoadProjectTasks(tasksList[0]);
			}
			
					
			// Objects are loaded before the CANopen data manager is refreshed from
			// ProjectObjects.CANOpenInfos, so that refresh sees the objects just read.
			XmlNodeList objectsList = doc.GetElementsByTagName("OggettiProgetto");
			if (objectsList.Count == 1)
			{
				LoadProjectObjects(objectsList[0]);
			}
            
            // Load CANOpen
            this.Project.HWManager.CanOpenManager.CANOpenDataManager.UpdateFromObjects(this.Project.ProjectObjects.CANOpenInfos);
			
			// Variables are read after the target is set because their byte sizes come from
			// CurrentTarget.
			XmlNodeList variablesNodes = doc.GetElementsByTagName("Variabili");
			if (variablesNodes.Count == 1)
			{
				LoadProjectVariables(variablesNodes[0]);
			}
			
			XmlNodeList structuresNodes = doc.GetElementsByTagName("Strutture");
			if (structuresNodes.Count == 1)
			{
				LoadProjectStructures(structuresNodes[0]);
			}
			
			XmlNodeList extFilesNodes = doc.GetElementsByTagName("ExtFiles");
			if (extFilesNodes.Count == 1)
			{
				LoadProjectExtFiles(extFilesNodes[0]);
			}

            // The POUDocuments collection deserializes itself from the single POUDatas element,
            // mirroring its own Serialize call in Save.
            XmlNodeList poudatasNodes = doc.GetElementsByTagName("POUDatas");
            if (poudatasNodes.Count == 1)
            {
                this.Project.POUDocuments.Deserialize(poudatasNodes[0]);
            }
			
			return true;
		}
		
		/// <summary>
		/// Merges saved program assignments into the tasks and sections that the current target
		/// already defines. Tasks or sections named in the file but absent from the target are
		/// dropped. Program names are appended to ProgramObjects without clearing it first. For
		/// example, a Task named Fast holding a Section named Main with two Program elements adds
		/// both names only if the target has a Fast task with a Main section.
		/// </summary>
		protected void LoadProjectTasks(XmlNode node)
		{
			if (this.Project == null)
				return;
			
			foreach (XmlNode childNode in node.ChildNodes)
            {
				if (childNode.Name != "Task")
					continue;
				
                // A Task element without a Name attribute leaves nodeNameAttr null. The Value
                // access then throws, and that exception is not caught here, so it leaves Load.
                XmlAttribute nodeNameAttr = childNode.Attributes["Name"];
                
                if (this.Project.CurrentTarget.Tasks.Keys.Contains(nodeNameAttr.Value))
                {
                	ELSAVIATask targetTask = this.Project.CurrentTarget.Tasks[nodeNameAttr.Value];
                    if (childNode.ChildNodes.Count > 0)
                    {
                        foreach (XmlNode sectionNode in childNode.ChildNodes)
                        {
		                    if (sectionNode.Name != "Section")
		                        continue;
		                    
		                    // Section names are matched the same way against the sections the
		                    // target task defines; other children of the Task are passed over.
		                    XmlAttribute sectionNameAttr = sectionNode.Attributes["Name"];
		                    
		                    if (targetTask.Sections.Keys.Contains(sectionNameAttr.Value))
		                    {
		                        ELSAVIATargetTaskSection targetTaskSection = (ELSAVIATargetTaskSection)targetTask.Sections[sectionNameAttr.Value];
                                foreach (XmlNode progNode in sectionNode.ChildNodes)
                                {
                                    if (progNode.Name != "Program")
                                        continue;

                                    // Each Program's text is stored as a plain string, and
                                    // SaveProjectTasks writes these back through ToString.
                                    targetTaskSection.ProgramObjects.Add(progNode.InnerText);
                                }
		                        
		                    }
                        }
                    }
                }
            }
		}
		
		
		/// <summary>
		/// Each Configuration element produces a new configuration, which is added even when its
		/// Name is empty. Save omits configurations without a name, so such an entry does not
		/// survive a save and reload.
		/// </summary>
		protected void LoadProjectConfigurations(XmlNode node)
		{
			if (this.Project == null)
				return;
			
			foreach (XmlNode childNode in node.ChildNodes)
            {
                // The current configuration is stored as raw text and is not checked against the
                // configuration names loaded after it.
                if (childNode.Name == "Current")
                {
                    this.Project.Configurations.Current = childNode.InnerText;
                }
                else if (childNode.Name == "Configuration")
                {
                    ELSAVIAProjectConfiguration configuration = new ELSAVIAProjectConfiguration();
                    foreach (XmlNode propertyNode in childNode.ChildNodes)
                    {
		                if (propertyNode.Name == "Name")
		                {
		                    configuration.Name = propertyNode.InnerText;
		                }
                        else if (propertyNode.Name == "TargetPath")
                        {
                            configuration.TargetPath = propertyNode.InnerText;
                        }
                        else if (propertyNode.Name == "Conditions")
		                {
                            foreach (XmlNode conditionNode in propertyNode.ChildNodes)
                            {
                                ELSAVIAConfigurationCodition configCondition = new ELSAVIAConfigurationCodition();
                                // A condition needs both Name and Value attributes. If either is
                                // missing, or the child is not an element and has no attribute
                                // collection, the access throws, the catch blanks the name and the
                                // condition is skipped. For example, Name="DEBUG" without a Value
                                // sets Name first, then fails on Value and is discarded.
                                try
		                        {
			                        XmlAttribute nomeXmlAttribute = conditionNode.Attributes["Name"];
			                        XmlAttribute valXmlAttribute = conditionNode.Attributes["Value"];
			                        configCondition.Name = nomeXmlAttribute.Value;
			                        configCondition.Value = valXmlAttribute.Value;
		                        }
		                        catch
		                        {
			                        configCondition.Name = "";
		                        }
		                        if (!string.IsNullOrEmpty(configCondition.Name))
		                        {
                                    // Conditions are keyed by their name, the same name that
                                    // SaveProjectConfigurations writes as the Name attribute.
                                    configuration.Conditions.Add(configCondition.Name, configCondition);
		                        }
                            }
		                }
		            }
					this.Project.Configurations.Add(configuration);
                }
            }
		}


		/// <summary>
		/// Assigns each recognized child to ProjectSettings, falling back to a fixed default when
		/// parsing fails. Unknown children are ignored, and absent ones leave the current settings
		/// untouched.
		/// </summary>
		protected void LoadProjectSettings(XmlNode node)
		{
			if (this.Project == null)
				return;
			
			foreach(XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "CodeLanguage")
                {
                    // For a plain string assignment like this one, the catch default applies only
                    // if the property setter itself throws.
                    try
                    {
                        this.Project.ProjectSettings.CodeLanguage = childNode.InnerText;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.CodeLanguage = "ELSAVIA";
                    }
                }
                else if (childNode.Name == "Tau")
                {
                    try
                    {
                        // Tau is parsed with the current culture and NumberStyles.Float, which
                        // allows a decimal point but no group separator. Save writes it with the
                        // same current culture. A file holding "2,5", read where the decimal
                        // separator is a dot, therefore fails to parse, and Tau becomes 2.0.
                        this.Project.ProjectSettings.Tau = double.Parse(childNode.InnerText, NumberStyles.Float, CultureInfo.CurrentCulture);
                    }
                    catch
                    {
                        this.Project.ProjectSettings.Tau = 2.0;
                    }
                }
                else if (childNode.Name == "TaskTime")
                {
                    try
                    {
                        // TaskTime follows the same culture rule as Tau, with the same 2.0
                        // fallback.
                        this.Project.ProjectSettings.TaskTime = double.Parse(childNode.InnerText, NumberStyles.Float, CultureInfo.CurrentCulture);
                    }
                    catch
                    {
                        this.Project.ProjectSettings.TaskTime = 2.0;
                    }
                }
                else if (childNode.Name == "PaginaStart")
                {
                    try
                    {
                        // The start page and the two memory block counts fall back to 1 when their
                        // text is not a valid Int32.
                        this.Project.ProjectSettings.PaginaStart = Convert.ToInt32(childNode.InnerText);
                    }
                    catch
                    {
                        this.Project.ProjectSettings.PaginaStart = 1;
                    }
                }
                else if (childNode.Name == "NumBlockMem")
                {
                    try
                    {
                        this.Project.ProjectSettings.NumBlockMem = Convert.ToInt32(childNode.InnerText);
                    }
                    catch
                    {
                        this.Project.ProjectSettings.NumBlockMem = 1;
                    }
                }
                else if (childNode.Name == "NumProgMem")
                {
                    try
                    {
                        this.Project.ProjectSettings.NumProgMem = Convert.ToInt32(childNode.InnerText);
                    }
                    catch
                    {
                        this.Project.ProjectSettings.NumProgMem = 1;
                    }
                }
				else if (childNode.Name == "DynamicMemSize")
				{
					try
					{
						// An invalid dynamic memory size falls back to 0 rather than to 1 like the
						// counts above.
						this.Project.ProjectSettings.DynamicMemSize = Convert.ToInt32(childNode.InnerText);
					}
					catch
					{
						this.Project.ProjectSettings.DynamicMemSize = 0;
					}
				}
				else if (childNode.Name == "ScreenSaverOn")
				{
					try
					{
						// Convert.ToBoolean accepts "True" or "False" in any letter case, which is
						// what Save produces through bool.ToString. Other text, such as "1",
						// throws and selects false.
						this.Project.ProjectSettings.ScreenSaverOn = Convert.ToBoolean(childNode.InnerText);
					}
					catch
					{
						this.Project.ProjectSettings.ScreenSaverOn = false;
					}
				}
				else if (childNode.Name == "ScreenSaverTime")
				{
					try
					{
						// An invalid screen saver time falls back to 30.
						this.Project.ProjectSettings.ScreenSaverTime = Convert.ToInt32(childNode.InnerText);
					}
					catch
					{
						this.Project.ProjectSettings.ScreenSaverTime = 30;
					}
				}
                else if (childNode.Name == "CommType")
                {
                    try
                    {
                        // Enum.Parse is called without ignoring case, so only an exact member name
                        // or a numeric string is accepted. Any other text, such as "com", falls
                        // back to COM.
                        CommunicationType commtype = (CommunicationType)Enum.Parse(typeof(CommunicationType), childNode.InnerText);
                        this.Project.ProjectSettings.CommType = commtype;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.CommType = CommunicationType.COM;
                    }
                }
                else if (childNode.Name == "CommPort")
                {
                    try
                    {
                        this.Project.ProjectSettings.CommPort = childNode.InnerText;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.CommPort = "COM1";
                    }
                }
                else if (childNode.Name == "IpAddress")
                {
                    try
                    {
                        this.Project.ProjectSettings.IpAddress = childNode.InnerText;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.IpAddress = "10.0.0.80";
                    }
                }
                else if (childNode.Name == "DebugCommType")
                {
                    try
                    {
                        // The debug channel type uses the same parse and the same COM fallback as
                        // the main channel.
                        CommunicationType commtype = (CommunicationType)Enum.Parse(typeof(CommunicationType), childNode.InnerText);
                        this.Project.ProjectSettings.DebugCommType = commtype;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.DebugCommType = CommunicationType.COM;
                    }
                }
                else if (childNode.Name == "DebugCommPort")
                {
                    try
                    {
                        this.Project.ProjectSettings.DebugCommPort = childNode.InnerText;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.DebugCommPort = "COM1";
                    }
                }
                else if (childNode.Name == "DebugIpAddress")
                {
                    try
                    {
                        this.Project.ProjectSettings.DebugIpAddress = childNode.InnerText;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.DebugIpAddress = "10.0.0.80";
                    }
                }
				
				else if (childNode.Name == "FrameworkType")
				{
					try
					{
                        // Text that names no FrameworkType member falls back to the Null member.
                        this.Project.ProjectSettings.FrameworkType = (LORDEZO.Core.CodeGenerator.FrameworkType)Enum.Parse(typeof(LORDEZO.Core.CodeGenerator.FrameworkType), childNode.InnerText);
					}
					catch
					{
						this.Project.ProjectSettings.FrameworkType = LORDEZO.Core.CodeGenerator.FrameworkType.Null;
					}
				}
				else if (childNode.Name == "FrameworkTarget")
				{
					// FrameworkTarget and FrameworkName are copied without any fallback.
					this.Project.ProjectSettings.FrameworkTarget = childNode.InnerText;
				}
				else if (childNode.Name == "FrameworkName")
				{
					this.Project.ProjectSettings.FrameworkName = childNode.InnerText;
				}
				else if (childNode.Name == "FrameworkNameToUpper")
				{
					try
					{
						// Unlike the other booleans here, an unreadable FrameworkNameToUpper falls
						// back to true.
						this.Project.ProjectSettings.FrameworkNameToUpper = Convert.ToBoolean(childNode.InnerText);
					}
					catch
					{
						this.Project.ProjectSettings.FrameworkNameToUpper = true;
					}
				}
                else if (childNode.Name == "UploadCodeOnBuild")
                {
                    try
                    {
                        this.Project.ProjectSettings.UploadCodeOnBuild = Convert.ToBoolean(childNode.InnerText);
                    }
                    catch
                    {
                        this.Project.ProjectSettings.UploadCodeOnBuild = false;
                    }
                }
                else if (childNode.Name == "UploadCodePassword")
                {
                    try
                    {
                        // The upload password is read back exactly as SaveProjectSettings writes
                        // it, as the element's text.
                        this.Project.ProjectSettings.UploadCodePassword = childNode.InnerText;
                    }
                    catch
                    {
                        this.Project.ProjectSettings.UploadCodePassword = "";
                    }
                }
            }		
		}
		
		/// <summary>
		/// Clears the variable manager and binds it to the current target, then sends each child to
		/// its reader in document order. Order matters for bits: LoadBits resolves base names
		/// through FindVariable, so VariabiliBit must follow the elements that define those
		/// variables. SaveVariables writes them in that order.
		/// </summary>
		protected void LoadProjectVariables(XmlNode node)
		{
			if (this.Project == null)
				return;
			
			if (node == null)
				return;
			
			// Clearing first lets the lists below be refilled from the file alone rather than on
			// top of the previous project's variables.
			this.Project.VariablesManager.Clear();
            this.Project.VariablesManager.Target = this.Project.CurrentTarget;
			
			foreach(XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name == "VariabiliGlobali")
                {
					LoadGlobalVars(childNode);
                }
				
				if (childNode.Name == "Defines")
				{
					LoadDefines(childNode);
				}
															
				if (childNode.Name == "Statics")
				{
					LoadStatics(childNode);
				}
				
				if (childNode.Name == "Fixeds")
				{
					LoadFixeds(childNode);
				}
				
				if (childNode.Name == "VariabiliBit")
				{
					LoadBits(childNode);
				}
                
                if (childNode.Name == "CodeVariables")
                {
                    LoadCodeVariables(childNode);
                }

            }
		}
		
		/// <summary>
		/// Each child needs the Nome, Tipo, Esporta and Descrizione attributes. If any is missing,
		/// the null access throws and that variable is skipped without a log entry.
		/// </summary>
		private void LoadGlobalVars(XmlNode node)
		{
			if (node == null)
				return;
									
			foreach(XmlNode childNode in node.ChildNodes)
            {
				try
				{
                	XmlAttribute idxXmlAttribute = childNode.Attributes["Nome"];
                	XmlAttribute addrXmlAttribute = childNode.Attributes["Tipo"];
                	XmlAttribute exportXmlAttribute = childNode.Attributes["Esporta"];
                	XmlAttribute commentXmlAttribute = childNode.Attributes["Descrizione"];
                	
                	// The variable receives the manager's DefineVariables collection when it is
                	// constructed.
                	ELSAVIAInternalVariable variable = new ELSAVIAInternalVariable(this.Project.VariablesManager.DefineVariables);
                	variable.Name = idxXmlAttribute.Value;
					variable.VarType = addrXmlAttribute.Value;
					variable.ExportClass = exportXmlAttribute.Value;
					variable.VarDescription = commentXmlAttribute.Value;
					// VarDim is computed from the target for the type name rather than stored in
					// the file, so the same project loaded against another target can get
					// different sizes.
					variable.VarDim = this.Project.CurrentTarget.GetByteTypeDimension(variable.VarType);
					
					XmlAttribute conditionXmlAttribute = childNode.Attributes["Condizione"];
					// Condizione is optional, and an empty value leaves the variable's condition
					// as constructed.
					if ((conditionXmlAttribute != null) && (! string.IsNullOrEmpty(conditionXmlAttribute.Value)))
					{
						variable.Condition = conditionXmlAttribute.Value;
					}

                    this.Project.VariablesManager.Variables.Add(variable);
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// Requires Nome, Valore and Descrizione on each child; an entry missing any of them is
		/// skipped without a log entry.
		/// </summary>
		private void LoadDefines(XmlNode node)
		{
			if (node == null)
				return;
									
			foreach(XmlNode childNode in node.ChildNodes)
            {
				try
				{
                	XmlAttribute idxXmlAttribute = childNode.Attributes["Nome"];
                	XmlAttribute addrXmlAttribute = childNode.Attributes["Valore"];
                	XmlAttribute commentXmlAttribute = childNode.Attributes["Descrizione"];
                	
                	ELSAVIADefineVariable variable = new ELSAVIADefineVariable();
                	variable.Name = idxXmlAttribute.Value;
					variable.Val = addrXmlAttribute.Value;
					variable.VarDescription = commentXmlAttribute.Value;

                    this.Project.VariablesManager.DefineVariables.Add(variable);
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// Static variables carry only Nome, Tipo and Descrizione, with no export class or
		/// condition. Their size is derived from the target, as for globals.
		/// </summary>
		private void LoadStatics(XmlNode node)
		{
			if (node == null)
				return;
									
			foreach(XmlNode childNode in node.ChildNodes)
            {
				try
				{
                	XmlAttribute idxXmlAttribute = childNode.Attributes["Nome"];
                	XmlAttribute addrXmlAttribute = childNode.Attributes["Tipo"];
                	XmlAttribute commentXmlAttribute = childNode.Attributes["Descrizione"];
                	
                	ELSAVIAStaticVariable variable = new ELSAVIAStaticVariable(this.Project.VariablesManager.DefineVariables);
                	variable.Name = idxXmlAttribute.Value;
					variable.VarType = addrXmlAttribute.Value;
					variable.VarDescription = commentXmlAttribute.Value;
					variable.VarDim = this.Project.CurrentTarget.GetByteTypeDimension(variable.VarType);


                    this.Project.VariablesManager.StaticVariables.Add(variable);
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// Addr is parsed as a decimal Int32 before any other field is set. Text such as "0x20"
		/// therefore throws and drops the whole fixed variable without a log entry.
		/// </summary>
		private void LoadFixeds(XmlNode node)
		{
			if (node == null)
				return;
									
			foreach(XmlNode childNode in node.ChildNodes)
            {
				try
				{
                	XmlAttribute addrXmlAttribute = childNode.Attributes["Addr"];
                	XmlAttribute idxXmlAttribute = childNode.Attributes["Nome"];
                	XmlAttribute typeXmlAttribute = childNode.Attributes["Tipo"];
                	XmlAttribute exportXmlAttribute = childNode.Attributes["Esporta"];
                	XmlAttribute commentXmlAttribute = childNode.Attributes["Descrizione"];
                	
                	ELSAVIAFixedVariable variable = new ELSAVIAFixedVariable(this.Project.VariablesManager.DefineVariables);
                	variable.StartAddr = Convert.ToInt32(addrXmlAttribute.Value);
                	variable.Name = idxXmlAttribute.Value;
					variable.VarType = typeXmlAttribute.Value;
					variable.ExportClass = exportXmlAttribute.Value;
					variable.VarDescription = commentXmlAttribute.Value;
					variable.VarDim = this.Project.CurrentTarget.GetByteTypeDimension(variable.VarType);


                    this.Project.VariablesManager.FixedVariables.Add(variable);
				}
				catch
				{
				}
			}
		}
		
		/// <summary>
		/// Rebuilds bit variables, grouped by the vector element they belong to. Each entry names a
		/// base variable (VarBase), an element index (VectIndex) and a bit number. A failure on one
		/// entry is logged and skips only that entry.
		/// </summary>
		private void LoadBits(XmlNode node)
		{
			if (node == null)
				return;
									
			foreach(XmlNode childNode in node.ChildNodes)
            {
				try
				{
                	XmlAttribute nameBitXmlAttribute = childNode.Attributes["Nome"];
                	XmlAttribute nameVarseXmlAttribute = childNode.Attributes["VarBase"];
                	XmlAttribute vectIdxXmlAttribute = childNode.Attributes["VectIndex"];
                	XmlAttribute objectVarXmlAttribute = childNode.Attributes["ObjectVar"];
                	XmlAttribute bitXmlAttribute = childNode.Attributes["Bit"];
                	XmlAttribute commentXmlAttribute = childNode.Attributes["Descrizione"];
                	
                	// The base is resolved in three steps. First it is looked up as an ordinary
                	// variable by name. Next, any match from BitVariables.FindBaseVariable with
                	// index -1 supplies its Parent. Finally, if ObjectVar reads true, a new 2-byte
                	// UINT object variable is created that is not added to any variable list.
                	ELSAVIAVariable varBase = this.Project.VariablesManager.FindVariable(nameVarseXmlAttribute.Value);
					
					ELSAVIAVectorVariable baseVar = null;
                	
                	if (varBase == null)
                	{
                		baseVar = this.Project.VariablesManager.BitVariables.FindBaseVariable(nameVarseXmlAttribute.Value, -1);
                		if (baseVar == null)
                		{
							// A missing ObjectVar attribute counts as false. Text that
							// Convert.ToBoolean rejects throws, and the entry is logged and
							// skipped.
							if ((objectVarXmlAttribute != null) && Convert.ToBoolean(objectVarXmlAttribute.Value))
                			{
								varBase = new ELSAVIAVariable()
								{
									Name = nameVarseXmlAttribute.Value,
									VarDim = 2,
									VarType = "UINT",
									IsObjectVar = true
								};
                			}
                		}
                		else
                		{
                			varBase = baseVar.Parent;
                		}
                	}
                	
                	// An entry whose base cannot be resolved by any of the three steps is skipped
                	// without logging.
                	if (varBase == null)
                		continue;
                	
					// Example: VarBase="STATUS", VectIndex="2", Bit="5". If no group exists yet
					// for STATUS element 2, a vector variable with Index 2 is registered with an
					// empty bit collection, and the bit joins it with BitIndex 5. A later bit of
					// STATUS element 2 finds that group and is added to it.
					Int32 vectIndex = Convert.ToInt32(vectIdxXmlAttribute.Value);
					baseVar = this.Project.VariablesManager.BitVariables.FindBaseVariable(varBase.Name, vectIndex);
					if (baseVar == null)
					{
						baseVar = new ELSAVIAVectorVariable(varBase);
						baseVar.Index = Convert.ToInt32(vectIdxXmlAttribute.Value);
						this.Project.VariablesManager.BitVariables.Add(baseVar, new ELSAVIABitVariablesCollection());
					}
					
					ELSAVIABitVariable bitVar = new ELSAVIABitVariable();
					bitVar.Name = nameBitXmlAttribute.Value;
					bitVar.BaseVariable = baseVar;
					bitVar.BitIndex = Convert.ToInt32(bitXmlAttribute.Value);
					bitVar.VarDescription = commentXmlAttribute.Value;

                    this.Project.VariablesManager.BitVariables[baseVar].Add(bitVar);
				}
				catch (Exception e)
				{
					ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
				}
			}
		}
		
        /// <summary>
        /// The element's entire text, including the text of any nested nodes, becomes the code of
        /// the project's code variable.
        /// </summary>
        private void LoadCodeVariables(XmlNode node)
        {
            if (node == null)
                return;

            String code = node.InnerText;
            this.Project.VariablesManager.CodeVariable.Code = code;
        }

        /// <summary>
        /// Structures are added to whatever the manager already holds, since nothing is cleared
        /// here. Every child of a Struttura is read as a member, whatever its element name.
        /// </summary>
        protected void LoadProjectStructures(XmlNode node)
		{
			if (this.Project == null)
				return;
			
			foreach (XmlNode childNode in node.ChildNodes)
            {
				if (childNode.Name != "Struttura")
					continue;
				
				try
				{
					XmlAttribute nameAttr = childNode.Attributes["Nome"];
					
					ELSAVIAStructureItemsCollection col = new ELSAVIAStructureItemsCollection();
					col.Name = nameAttr.Value;
					
					// The structure is registered before its members are read. If a member lacks
					// Nome, Tipo or Descrizione, the exception ends that structure's member loop,
					// but the structure stays with the members added so far.
					this.Project.StructuresManager.Add(col);
					
					foreach (XmlNode varNode in childNode.ChildNodes)
					{
						nameAttr = varNode.Attributes["Nome"];
						XmlAttribute typeAttr = varNode.Attributes["Tipo"];
						XmlAttribute commentAttr = varNode.Attributes["Descrizione"];
						
						col.Add(nameAttr.Value, typeAttr.Value, commentAttr.Value);
					}
				}
				catch
				{
				}
				
			}
		}

        /// <summary>
        /// Rebuilds ProjectObjects from Oggetto elements. Each object is created by cloning a
        /// template identified by the File and ID attributes of its Tipo child, then adjusted by
        /// the sibling elements. Children are handled in document order, so Tipo must come before
        /// Proprieta, Eventi, CanOpen and DriveData for those to find an object. Save writes Tipo
        /// first.
        /// </summary>
        protected void LoadProjectObjects(XmlNode node)
		{
			if (node.Name != "OggettiProgetto")
			{
				return;
			}

            // The list is cleared only here, so a project file without an OggettiProgetto section
            // leaves the existing objects in place.
            this.Project.ProjectObjects.Clear();
			foreach(XmlNode thisNode in node.ChildNodes)
            {
                if (thisNode.Name == "Oggetto")
                {
                    // objectName holds the last text read from Nome, BuildCondition or
                    // Descrizione. It is the name given to the clone when Tipo is reached, and
                    // Nome read after Tipo renames it directly.
                    string objectName = string.Empty;
                    string fileName = string.Empty;
					int objectIndex = -1;
					ELSAVIAObject newobj = null;
                    foreach(XmlNode thisObjNode in thisNode.ChildNodes)
                    {
                        if (thisObjNode.Name == "Tipo")
                        {
							XmlAttribute fileTypeAttr = thisObjNode.Attributes["File"];
							XmlAttribute idTypeAttr = thisObjNode.Attributes["ID"];
							
							// A missing or empty File or ID attribute exits the child loop. The
							// rest of this Oggetto is ignored, and with newobj still null, nothing
							// is added.
							if (fileTypeAttr == null)
								break;
							if (idTypeAttr == null)
								break;

							if (string.IsNullOrEmpty(fileTypeAttr.Value))
								break;
							if (string.IsNullOrEmpty(idTypeAttr.Value))
								break;
							
							fileName = fileTypeAttr.Value;
							try
							{
								// An unparsable ID becomes -1 and is still used for both lookups.
								objectIndex = Convert.ToInt32(idTypeAttr.Value);
							}
							catch
							{
								objectIndex = -1;
							}
                            // Custom objects of the target take precedence over the shared object
                            // library. Only when both lookups fail is a localized not-found line
                            // printed and the object dropped, again by leaving the child loop.
                            ELSAVIAObject objectTemplate = this.Project.TargetObjectsManager.FindCustomObject(fileName, objectIndex);
                            if (objectTemplate == null)
                            {
                                objectTemplate = ELSAVIAObjectsService.Instance.FindObject(fileName, objectIndex);
                                if (objectTemplate == null)
                                {
                                    string notFoundMsg = ELSAVIAServiceManager.LocaleService["@_Oggetto non trovato (File:"] + fileName + " ID:" + objectIndex.ToString() + ")";
                                    ELSAVIAServiceManager.SettingsService.Output.PrintLine(notFoundMsg);
                                    break;
                                }
                                // Both branches clone the template and name the clone the same
                                // way; they differ only in which lookup supplied it.
                                newobj = objectTemplate.Clone(false);
                                newobj.Name = objectName;
                            }
                            else
                            {
                                newobj = objectTemplate.Clone(false);
                                newobj.Name = objectName;
                            }
                        }
                        else if (thisObjNode.Name == "Nome")
                        {
							objectName = thisObjNode.InnerText;
                            if (newobj != null)
                            {
                                newobj.Name = objectName;
                            }
						}
                        else if (thisObjNode.Name == "BuildCondition")
                        {
                            objectName = thisObjNode.InnerText;
                            if (newobj != null)
                            {
                                newobj.BuildCondition = objectName;
                            }
                        }
                        else if (thisObjNode.Name == "Descrizione")
                        {
                            objectName = thisObjNode.InnerText;
                            if (newobj != null)
                            {
                                newobj.Description = objectName;
                            }
                        }
                        else if (thisObjNode.Name == "Proprieta")
                        {
                            foreach (XmlNode propNode in thisObjNode.ChildNodes)
                            {
                                try
                                {
                                    XmlAttribute propIdAttr = propNode.Attributes["CodeId"];
                                    XmlAttribute propValueAttr = propNode.Attributes["Valore"];
                                    // Properties are addressed by CodeId. Any failure, such as
                                    // newobj being null because no Tipo has been read yet, is
                                    // logged, and the next property is tried.
                                    newobj.Properties[propIdAttr.Value].Value = propValueAttr.Value;
                                }
                                catch (Exception e)
                                {
                                    ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
                                }
                            }
						}
						else if (thisObjNode.Name == "Eventi")
                        {
                            foreach (XmlNode eventNode in thisObjNode.ChildNodes)
                            {
                                try
                                {
                                    XmlAttribute nameAttr = eventNode.Attributes["Nome"];
                                    XmlAttribute valueAttr = eventNode.Attributes["Valore"];
                                    // Events are matched by name, and names the object does not
                                    // have are ignored without a message.
                                    ELSAVIAObjectEvent objEvent = newobj.Events.FindFromName(nameAttr.Value);
                                    if (objEvent != null)
                                    {
                                        objEvent.Value = valueAttr.Value;
                                    }
                                }
                                catch (Exception e)
                                {
                                    ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
                                }
                            }
						}
						else if (thisObjNode.Name == "CanOpen")
                        {
                            ELSAVIAObjectCANOpenNodeData canopenData = new ELSAVIAObjectCANOpenNodeData();
                            // The CANopen block is parsed with the file version and attached only
                            // if parsing succeeds. Its node number is then copied from the
                            // object's "Nodo|Node" property. If that value does not convert, the
                            // exception is swallowed, but the data stays attached.
                            if (canopenData.FromXml(thisObjNode, this._loadVersion))
                            {
                                try
                                {
                                    newobj.CANOpenData = canopenData;
                                    ELSAVIAObjectProperty thisProp = newobj.Properties.FindFromName("Nodo|Node");
                                    if (thisProp != null)
                                    {
                                        canopenData.Node = Convert.ToInt32(thisProp.Value);
                                    }
                                }
                                catch
                                {
                                }
                            }
						}
						else if (thisObjNode.Name == "DriveData")
                        {
                            ELSAVIAObjectDriveDataManager driveDataManager = new ELSAVIAObjectDriveDataManager();
                            // Drive data is likewise parsed with the file version and attached
                            // only when FromXml reports success.
                            if (driveDataManager.FromXml(thisObjNode, this._loadVersion))
                            {
                                try
                                {
                                    newobj.DriveDataManager = driveDataManager;
                                }
                                catch
                                {
                                }
                            }
						}
                    }

					// Only an object that was cloned successfully is added, and only after all of
					// its children have been applied.
					if (newobj != null)
					{
                        this.Project.ProjectObjects.Add(newobj);
					}
                }
            }
		}

		/// <summary>
		/// Every child with non-empty text is passed to ExternFiles.Add in order, whatever its
		/// element name. Text made only of spaces still counts as non-empty and is added.
		/// </summary>
		protected void LoadProjectExtFiles(XmlNode node)
		{
			if (this.Project == null)
				return;
			
			if (node == null)
				return;

			if (node.Name != "ExtFiles")
				return;
			
			foreach (XmlNode childNode in node.ChildNodes)
			{
				if (string.IsNullOrEmpty(childNode.InnerText))
					continue;
				
				this.Project.ExternFiles.Add(childNode.InnerText);
			}
		}
		
		protected void LoadCodes(XmlNode pagesNode)
		{
			ELSAVIAProjectManager prj = this.Project;
			if (prj == null)
				return;
		}

        /// <summary>
        /// Fills a page document from an Oggetti element. ViewType sets the list view mode, falling
        /// back to LargeIcon on unknown text, and each Oggetto adds a cloned object. Unlike
        /// LoadProjectObjects, templates come only from the shared object service, the clone joins
        /// doc.Objects as soon as it is made, and only Nome, Proprieta and Eventi are applied.
        /// </summary>
        protected void LoadPageObject(XmlNode node, ELSAVIAPageSourceDocument doc)
		{
			if (node.Name != "Oggetti")
			{
				return;
			}
			
			foreach(XmlNode thisNode in node.ChildNodes)
            {
				if (thisNode.Name == "ViewType")
				{
					try
					{
						doc.ObjectsViewType = (View)Enum.Parse(typeof(View), thisNode.InnerText);
					}
					catch
					{
						doc.ObjectsViewType = View.LargeIcon;
					}
				}
				
                if (thisNode.Name == "Oggetto")
                {
                    string objectName = string.Empty;
                    string fileName = string.Empty;
                    int objectIndex = -1;
					ELSAVIAObject newobj = null;
                    foreach(XmlNode thisObjNode in thisNode.ChildNodes)
                    {
                        if (thisObjNode.Name == "Tipo")
                        {
							XmlAttribute fileTypeAttr = thisObjNode.Attributes["File"];
							XmlAttribute idTypeAttr = thisObjNode.Attributes["ID"];
							
							if (fileTypeAttr == null)
								break;
							if (idTypeAttr == null)
								break;
							
							if (string.IsNullOrEmpty(fileTypeAttr.Value))
								break;
							if (string.IsNullOrEmpty(idTypeAttr.Value))
								break;
							
							fileName = fileTypeAttr.Value;
							try
							{
								objectIndex = Convert.ToInt32(idTypeAttr.Value);
							}
							catch
							{
								objectIndex = -1;
							}
							// When no template is found, the message is printed and the loop moves
							// on to the next child instead of leaving. A later Nome is then only
							// stored, while Proprieta and Eventi entries fail on the null object
							// and are logged one by one.
							ELSAVIAObject objectTemplate = ELSAVIAObjectsService.Instance.FindObject(fileName, objectIndex);
							if (objectTemplate == null)
							{
								string notFoundMsg = ELSAVIAServiceManager.LocaleService["@_Oggetto non trovato (File:"] + fileName + " ID:" + objectIndex.ToString() + ")";
								ELSAVIAServiceManager.SettingsService.Output.PrintLine(notFoundMsg);
								continue;
							}
							newobj = objectTemplate.Clone(false);
							doc.Objects.Add(newobj);
                            newobj.Name = objectName;
                        }
                        else if (thisObjNode.Name == "Nome")
                        {
							objectName = thisObjNode.InnerText;
                            if (newobj != null)
                            {
                                newobj.Name = objectName;
                            }
						}
						else if (thisObjNode.Name == "Proprieta")
                        {
                            foreach (XmlNode propNode in thisObjNode.ChildNodes)
                            {
                                try
                                {
                                    XmlAttribute propIdAttr = propNode.Attributes["CodeId"];
                                    XmlAttribute propValueAttr = propNode.Attributes["Valore"];
                                    newobj.Properties[propIdAttr.Value].Value = propValueAttr.Value;
                                }
                                catch (Exception e)
                                {
                                    ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
                                }
                            }
						}
						else if (thisObjNode.Name == "Eventi")
                        {
                            foreach (XmlNode eventNode in thisObjNode.ChildNodes)
                            {
                                try
                                {
                                    XmlAttribute nameAttr = eventNode.Attributes["Nome"];
                                    XmlAttribute valueAttr = eventNode.Attributes["Valore"];
                                    ELSAVIAObjectEvent objEvent = newobj.Events.FindFromName(nameAttr.Value);
                                    if (objEvent != null)
                                    {
                                        objEvent.Value = valueAttr.Value;
                                    }
                                }
                                catch (Exception e)
                                {
                                    ELSAVIAServiceManager.LoggingService.Error(e.Message, e);
                                }
                            }
						}
                    }
                }

            }
			
		}

        /// <summary>
        /// Returns true on success. Any exception while building or writing is caught, its message
        /// is stored in ErrorText and false is returned. The file is written only by the final
        /// GetXmlDocument().Save call, so a failure while building the sections writes nothing.
        /// </summary>
        public override bool Save(string filename)
		{
			bool ret = true;

            PxXmlOutput output = new PxXmlOutput();
			this.ErrorText = string.Empty;
			try
			{						
				// Versione, Target, Description and BuildCount sit directly under Progetto, where
				// Load's header loop reads them. Target holds the current target's name, which
				// Load passes to LoadTarget.
				output.XmlDeclaration().Node("Progetto").Within().
					Node("Versione").InnerText(this.Project.Version).
                    Node("Target").InnerText(this.Project.CurrentTarget.Name).
					Node("Description").InnerText(this.Project.Description).
					Node("BuildCount").InnerText(this.Project.BuildCount.ToString())
				;
				
				// Each section method must close every element it opens. The next section and the
				// final EndWithin assume the builder is back directly under Progetto.
				this.SaveProjectSettings(output);
				
				this.SaveProjectConfigurations(output);

				this.SaveProjectTasks(output);
				
				this.SaveVariables(output);
				
				this.SaveStructures(output);
				
				this.SaveLibraries(output);
				
				this.SaveProjectObjects(output);
				
				this.SaveExtFiles(output);

                this.Project.POUDocuments.Serialize(output);

                this.SaveCodes(output);
				
				output.EndWithin();
                output.GetXmlDocument().Save(filename);
			}
			catch (Exception ex)
			{
				this.ErrorText = ex.Message;
				ret = false;
			}

			return ret;
		}

        /// <summary>
        /// Writes the current configuration name, then each named configuration with its target
        /// path and conditions.
        /// </summary>
        protected void SaveProjectConfigurations(PxXmlOutput output)
        {
			output.
				Node("Configurations").Within().
				Node("Current").InnerText(this._project.Configurations.Current);

            foreach (ELSAVIAProjectConfiguration configuration in this._project.Configurations)
            {
                // Configurations with an empty name are skipped, although
                // LoadProjectConfigurations accepts them.
                if (string.IsNullOrEmpty(configuration.Name))
                    continue;
				
				output.
					Node("Configuration").Within().
					Node("Name").InnerText(configuration.Name).
					Node("TargetPath").InnerText(configuration.TargetPath).
					Node("Conditions").Within();
				
				foreach (ELSAVIAConfigurationCodition condition in configuration.Conditions.Values)
				{
					// Each condition is written with both the Name and Value attributes, which the
					// loader requires before it keeps a condition.
					output.Node("Condition").
						Attribute("Name", condition.Name).
						Attribute("Value", condition.Value);
				}
				// Fine condizioni
				output.EndWithin();
				// Fine configurazione
				output.EndWithin();
			}
			// Fine configurations
			output.EndWithin();
        }

        /// <summary>
        /// Writes every setting with ToString. Numbers therefore use the current culture, matching
        /// the culture-based parse in LoadProjectSettings, booleans come out as True or False, and
        /// enums as member names that Enum.Parse reads back.
        /// </summary>
        protected void SaveProjectSettings(PxXmlOutput output)
        {
			output.
                Node("Impostazioni").Within().
                Node("CodeLanguage").InnerText(this.Project.ProjectSettings.CodeLanguage.ToString()).
                Node("Tau").InnerText(this.Project.ProjectSettings.Tau.ToString()).
                Node("TaskTime").InnerText(this.Project.ProjectSettings.TaskTime.ToString()).
                Node("PaginaStart").InnerText(this.Project.ProjectSettings.PaginaStart.ToString()).
                Node("NumBlockMem").InnerText(this.Project.ProjectSettings.NumBlockMem.ToString()).
                Node("NumProgMem").InnerText(this.Project.ProjectSettings.NumProgMem.ToString()).
					Node("DynamicMemSize").InnerText(this.Project.ProjectSettings.DynamicMemSize.ToString()).
					Node("ScreenSaverOn").InnerText(this.Project.ProjectSettings.ScreenSaverOn.ToString()).
					Node("ScreenSaverTime").InnerText(this.Project.ProjectSettings.ScreenSaverTime.ToString()).
					Node("FrameworkType").InnerText(this.Project.ProjectSettings.FrameworkType.ToString()).
					Node("FrameworkTarget").InnerText(this.Project.ProjectSettings.FrameworkTarget.ToString()).
					Node("FrameworkName").InnerText(this.Project.ProjectSettings.FrameworkName.ToString()).
					Node("FrameworkNameToUpper").InnerText(this.Project.ProjectSettings.FrameworkNameToUpper.ToString()).
                Node("CommType").InnerText(this.Project.ProjectSettings.CommType.ToString()).
                Node("CommPort").InnerText(this.Project.ProjectSettings.CommPort.ToString()).
                Node("IpAddress").InnerText(this.Project.ProjectSettings.IpAddress.ToString()).
                Node("DebugCommType").InnerText(this.Project.ProjectSettings.DebugCommType.ToString()).
                Node("DebugCommPort").InnerText(this.Project.ProjectSettings.DebugCommPort.ToString()).
                Node("DebugIpAddress").InnerText(this.Project.ProjectSettings.DebugIpAddress.ToString()).
                Node("UploadCodeOnBuild").InnerText(this.Project.ProjectSettings.UploadCodeOnBuild.ToString()).
                Node("UploadCodePassword").InnerText(this.Project.ProjectSettings.UploadCodePassword).
				EndWithin();
        }
		
		/// <summary>
		/// Writes all tasks of the current target, including those without programs, with each
		/// section's program names as Program elements. TypeId is written for tasks and sections,
		/// but LoadProjectTasks matches them by Name only.
		/// </summary>
		protected void SaveProjectTasks(PxXmlOutput output)
		{
			output.
				Node("Tasks").Within();

                foreach (ELSAVIATargetTask task in this.Project.CurrentTarget.Tasks.Values)
				{
				    output.
				    	Node("Task").
				    		Attribute("Name", task.Name).
				    		Attribute("TypeId", task.TypeId.ToString()).
				    		Within();
				    if (task.Sections.Count > 0)
				    {
				        foreach (ELSAVIATaskSection section in task.Sections.Values)
					    {
					        output.
					        	Node("Section").
					        		Attribute("Name", section.Name).
					        		Attribute("TypeId", section.TypeId.ToString()).
					        		Within();

                            // The section is fetched again by name and cast to the target section
                            // type to reach its ProgramObjects list.
                            ELSAVIATargetTaskSection targetsection = (ELSAVIATargetTaskSection)task.Sections[section.Name];
                            if (targetsection != null)
                            {
                                foreach (object progobj in targetsection.ProgramObjects)
                                {
                                    output.Node("Program").InnerText(progobj.ToString());
                                }

                                output.EndWithin();
                            }
					    }
				    }
				    // Closes the Task element opened above, after all of its sections.
				    output.EndWithin();
				}
			// Fine tasks
			output.EndWithin();
			
		}
		
		/// <summary>
		/// Writes an empty Librerie element; Load does not look for this section.
		/// </summary>
		protected void SaveLibraries(PxXmlOutput output)
		{
			output.
				Node("Librerie").Within().
				EndWithin();
		}
		
		/// <summary>
		/// Writes the variable groups in the order Defines, VariabiliGlobali, Statics, Fixeds,
		/// VariabiliBit, CodeVariables. Keeping bits after the other groups lets LoadBits find
		/// their base variables by name during load.
		/// </summary>
		protected void SaveVariables(PxXmlOutput output)
		{
			if (output == null)
				return;

            output.
                Node("Variabili").Within().

                Node("Defines").Within();
                foreach (ELSAVIADefineVariable var in this.Project.VariablesManager.DefineVariables)
                {
                    // Define attributes match the Nome, Valore and Descrizione that LoadDefines
                    // requires.
                    output.Node("Define").Attribute("Nome", var.Name).Attribute("Valore", var.Val).Attribute("Descrizione", var.VarDescription);
                }
				output.EndWithin().
			
                Node("VariabiliGlobali").Within();
                foreach (ELSAVIAInternalVariable var in this.Project.VariablesManager.Variables)
                {
                    output.Node("VariabileGlobale").Attribute("Nome", var.Name).Attribute("Tipo", var.VarType).Attribute("Esporta", var.ExportClass)
							.Attribute("Descrizione", var.VarDescription).Attribute("Condizione", var.Condition);
                }
                output.EndWithin().

				Node("Statics").Within();
                foreach (ELSAVIAStaticVariable var in this.Project.VariablesManager.StaticVariables)
                {
                    output.Node("Static").Attribute("Nome", var.Name).Attribute("Tipo", var.VarType).Attribute("Descrizione", var.VarDescription);
                }
				output.EndWithin().
			
				Node("Fixeds").Within();
                foreach (ELSAVIAFixedVariable var in this.Project.VariablesManager.FixedVariables)
                {
                    // The start address is written as a plain Int32 string, the only form
                    // LoadFixeds parses back.
                    output.Node("Fixed").Attribute("Addr", var.StartAddr.ToString()).Attribute("Nome", var.Name)
						.Attribute("Tipo", var.VarType).Attribute("Descrizione", var.VarDescription)
						.Attribute("Esporta", var.ExportClass);
                }
                output.EndWithin().

				Node("VariabiliBit").Within();
                foreach (ELSAVIABitVariablesCollection c in this.Project.VariablesManager.BitVariables.Values)
                {
					foreach (ELSAVIABitVariable var in c)
					{
                        // A bit is saved with the name and index of its vector element's parent,
                        // plus the parent's object-variable flag. The flag lets LoadBits recreate
                        // an object-variable base that no other list contains.
                        output.Node("VariabileBit").Attribute("Nome", var.Name).Attribute("VarBase", var.BaseVariable.Parent.Name).
                            Attribute("VectIndex", var.BaseVariable.Index.ToString()).Attribute("ObjectVar", var.BaseVariable.Parent.IsObjectVar.ToString()).
							Attribute("Bit", var.BitIndex.ToString()).Attribute("Descrizione", var.VarDescription);
					}
                }
                output.EndWithin().

                Node("CodeVariables").InnerText(this.Project.VariablesManager.CodeVariable.Code, true).
                EndWithin()
            ;
		}
		
		
		/// <summary>
		/// Each object is written as Tipo first, then Nome, Descrizione and BuildCondition, then
		/// its properties and events. This is the order LoadProjectObjects depends on.
		/// </summary>
		protected void SaveProjectObjects(PxXmlOutput output)
		{
			output.
				Node("OggettiProgetto").Within();

				foreach (ELSAVIAObject prjObj in this.Project.ProjectObjects)
            	{
			    	output.
			    		Node("Oggetto").Within().
			    			Node("Tipo").Attribute("File", prjObj.FileName).Attribute("ID", prjObj.ID.ToString()).
			    			Node("Nome").InnerText(prjObj.Name).
			    			Node("Descrizione").InnerText(prjObj.Description).
                            Node("BuildCondition").InnerText(prjObj.BuildCondition).
                        Node("Proprieta").Within();
			    		foreach (ELSAVIAObjectProperty prop in prjObj.Properties.Values)
			    		{
							// Hidden properties are not written, so on load they keep the value
							// cloned from the template.
							if (! prop.IsVisible)
								continue;
							
			    			output.Node("Prop").
			    				Attribute("CodeId", prop.CodeId).
			    				Attribute("Valore", prop.Value.ToString());
			    		}
                output.EndWithin().
                        Node("Eventi").Within();

                if (prjObj.Events.Count > 0)
                {
                    foreach (ELSAVIAObjectEvent thisEvent in prjObj.Events)
                    {
                        // Events without a value are omitted, so after a load those events keep
                        // the template's value.
                        if (thisEvent.Value == null)
                            continue;
                        output.Node("Evento").
                            Attribute("Nome", thisEvent.Name).
                            Attribute("Valore", thisEvent.Value.ToString());
                    }
                }
                output.EndWithin();
                // CANopen and drive data write their own elements inside the Oggetto element,
                // before the EndWithin below closes it.
                if (prjObj.CANOpenData != null)
                {
                    prjObj.CANOpenData.ToXml(output);
                }

                if (prjObj.DriveDataManager != null)
                {
                    prjObj.DriveDataManager.ToXml(output);
                }

			    	output.EndWithin();
		    	}
			// Fine oggetti
			output.EndWithin();
			
		}
		
		/// <summary>
		/// Each external file becomes one ExtFile element; LoadProjectExtFiles reads every child
		/// back and skips only those with empty text.
		/// </summary>
		protected void SaveExtFiles(PxXmlOutput output)
		{
			output.
				Node("ExtFiles").Within();
			foreach (string extFile in this.Project.ExternFiles)
			{
				output.Node("ExtFile").InnerText(extFile);
			}
			// Fine extFiles
			output.EndWithin();
		}

        protected void SaveCodes(PxXmlOutput output)
        {
        }

        protected void SaveProjectsObjects(PxXmlOutput output, ELSAVIAPageSourceDocument doc)
		{
		}

        /// <summary>
        /// Each structure becomes a Struttura with one Elemento per member. Each Elemento carries
        /// the Nome, Tipo and Descrizione attributes that LoadProjectStructures requires for every
        /// member.
        /// </summary>
        protected void SaveStructures(PxXmlOutput output)
		{
			if (output == null)
				return;

            output.
				Node("Strutture").Within();
				foreach (ELSAVIAStructureItemsCollection items in this.Project.StructuresManager)
				{
					output.Node("Struttura").Attribute("Nome", items.Name).Within();
					foreach (ELSAVIAStructureItem item in items)
					{
						output.Node("Elemento").Attribute("Nome", item.Name).Attribute("Tipo", item.VarType).Attribute("Descrizione", item.Description);
					}
					output.EndWithin();
				}
				// fine strutture
				output.EndWithin();
		}

	}
}
