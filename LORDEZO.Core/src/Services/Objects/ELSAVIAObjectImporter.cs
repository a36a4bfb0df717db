/*
 * Builds an ELSAVIAObject from text lines split into tagged sections. ImportObject first reads the
 * raw lines into the object's ID, type, version, properties, variables, structures, events, child
 * objects and defines, and copies the code block into the importer's SourceCode buffer. A second
 * pass splits that buffer into per-task code buffers, master event labels and bit variables. The
 * buffer is then copied onto the object, the default tasks from ELSAVIATasksFactory are filled
 * from the task buffers, and Name is taken from a property.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

using Velrazo.Core;
using Velrazo.Core.Xml;
 
using LORDEZO.Core;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services.Target;
using LORDEZO.Core.Services.Tasks;

namespace LORDEZO.Core.Services.Objects
{
	/// <summary>
	/// Turns a tagged text definition into a ELSAVIAObject. Each Extract step reads its own tag pair
	/// and, when a tag is missing, adds a warning to Messages instead of throwing.
	/// </summary>
	public class ELSAVIAObjectImporter
	{
		/// <summary>
		/// These task and section type ids must equal the TypeId values that ELSAVIATasksFactory gives
		/// its default tasks and sections, or UpdateTasks fills no section.
		/// </summary>
		private const int TaskTypePlc = -1;
		private const int TaskTypeTime = 0;
		private const int TaskTypeMain = 1;

		private const int SectionTypeInit = 0;
		private const int SectionTypeLoop = 1;
		private const int SectionTypeEvent = 2;
		private const int SectionTypeFunctions = 3;

		private ELSAVIAObject _currObj;
		private ELSAVIAObjectImporterMessagesCollection _messages = new ELSAVIAObjectImporterMessagesCollection();
		/// <summary>
		/// Working copy of the lines between #BEGIN CODE# and #END CODE#; the second pass of
		/// ImportObject searches this buffer, not the raw defs.
		/// </summary>
		private ELSAVIAObjectDefs SourceCode = new ELSAVIAObjectDefs();
		/// <summary>
		/// Per-section code buffers that UpdateTasks writes into task sections by TypeId. They live
		/// as long as the importer, and only _initTaskPlcCode and _loopTaskPlcCode are cleared by
		/// an Extract step; the others are only appended to.
		/// </summary>
		private ELSAVIAObjectDefs _initTaskPlcCode = new ELSAVIAObjectDefs();
		private ELSAVIAObjectDefs _loopTaskPlcCode = new ELSAVIAObjectDefs();
		private ELSAVIAObjectDefs _loopTaskTimeCode = new ELSAVIAObjectDefs();
		private ELSAVIAObjectDefs _initMainCode = new ELSAVIAObjectDefs();
		private ELSAVIAObjectDefs _loopMainCode = new ELSAVIAObjectDefs();
		private ELSAVIAObjectDefs _eventMainCode = new ELSAVIAObjectDefs();
		private ELSAVIAObjectDefs _functionsMainCode = new ELSAVIAObjectDefs();

		public ELSAVIAObjectImporter()
		{
		}

		/// <summary>
		/// Set this before ImportObject to import into an existing object; when it is null
		/// ImportObject creates a new one, and the result stays here after the call.
		/// </summary>
		public ELSAVIAObject CurrObj
		{
			get { return _currObj; }
			set { _currObj = value; }
		}

		public ELSAVIAObjectImporterMessagesCollection Messages
		{
			get { return _messages; }
		}

		/// <summary>
		/// Imports with both flags false.
		/// </summary>
		public ELSAVIAObject ImportObject(ELSAVIAObjectDefs defs)
		{
			return this.ImportObject(defs, false, false);
		}

		public ELSAVIAObject ImportObject(ELSAVIAObjectDefs defs, bool addCANOpen, bool addEthercat)
		{
			if (_currObj == null)
			{
                _currObj = new ELSAVIAObject();
			}

			// Only the message list and the code buffer are reset per import; collections on a
			// reused CurrObj keep earlier entries unless a step that runs clears them (Objects,
			// SourceCode, MasterEventCode, LabelEvents, Tasks).
			this.Messages.Clear();
			this.SourceCode.Clear();

			// First pass: each step searches the raw defs for its own tags and none reads what
			// another writes, so their order among themselves is free.
			this.ExtractMainDefs(defs);
			this.ExtractProperties(defs);
			this.ExtractVariables(defs);
			this.ExtractStructs(defs);
			this.ExtractEvents(defs);
			this.ExtractObjects(defs);
			this.ExtractSourceCode(defs);
			this.ExtractDrawCode(defs);
			this.ExtractDefines(defs);

			// Second pass: these steps search the SourceCode buffer, so they must follow
			// ExtractSourceCode; if no code block was found the buffer is empty and each tag
			// search below fails with a warning.
			this.ExtractInitCode(this.SourceCode);
			this.ExtractTaskCode(this.SourceCode);
			this.ExtractTaskPlcCode(this.SourceCode);
			this.ExtractMasterEventCode(this.SourceCode);


			this.ExtractFunctionsCodeCode(this.SourceCode);
			this.ExctractBits(this.SourceCode);

			// The object's SourceCode is replaced only here, after every step has read the buffer.
			_currObj.SourceCode.Clear();
			_currObj.SourceCode.AddRange(this.SourceCode);

			_currObj.CANOpenData = null;
			_currObj.EthercatData = null;

			// UpdateTasks needs all task buffers filled and UpdateName needs the properties, so
			// both run last.
			this.UpdateTasks();
			this.UpdateName();

			return _currObj;
		}

		private void ExtractMainDefs(ELSAVIAObjectDefs defs)
		{
			// The tag only gates this step: the ID and type text are read from fixed indices 1 and
			// 2 of defs, not relative to the tag, and Convert.ToInt32 throws if index 1 is not a
			// number.
			int pos = defs.FindTag("#CODICE#");
			if (pos < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Section #CODICE# not found"));
				return;
			}

			_currObj.ID = Convert.ToInt32(defs[1]);

			string objDef = defs[2];

			// Example: "PUMP-X $Rev 3" gives ObjectType "PUMP X" (dashes become spaces, then
			// trimmed) and Version "3", the text after the four characters of "$Rev". Without
			// "$Rev" the whole text becomes ObjectType and Version is left as it was.
			pos = objDef.IndexOf("$Rev");
			if (pos < 0)
			{
				_currObj.ObjectType = objDef;
				return;
			}

			string type = objDef.Substring(0, pos);
			type = type.Replace("-", " ");
			type = type.Trim();

			_currObj.ObjectType = type;

			string ver = objDef.Substring(pos + 4);
			ver = ver.Trim();

			_currObj.Version = ver;
		}

		private void ExtractEvents(ELSAVIAObjectDefs defs)
		{
			int beginSec = 0;
			int endSec = 0;

			// Every line is scanned, so when a tag appears more than once the last occurrence
			// wins. If both tags are absent both indices stay 0, no warning is added and the loop
			// below runs no iterations; the warning is added only when the end tag directly
			// follows the begin tag.
			for (int i = 0; i < defs.Count; i++)
			{
				if (string.Compare(defs[i], "#EVENTI OGGETTO#", false) == 0)
				{
					beginSec = i;
				}
				else if (string.Compare(defs[i], "#END EVENTI OGGETTO#", false) == 0)
				{
					endSec = i;
				}
			}
			if ((endSec - 1) == beginSec)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Section #EVENTI OGGETTO# not found"));
				return;
			}

			ELSAVIAObjectDefs def = new ELSAVIAObjectDefs();
			ELSAVIAObjectEvent eve = null;

			for (int i = (beginSec + 1); i < endSec; i++)
			{
				// Outside an event, lines are skipped until a "-EVENT-" marker; the line after it
				// holds the event header and is consumed by the extra increment.
				if (eve == null)
				{
					if (string.Compare(defs[i], "-EVENT-", false) == 0)
					{
						i++;

						string str = defs[i];

						// Only headers containing an underscore create an event; the text after
						// the first underscore is matched as a name followed by parentheses.
						// Example: "EV_Start(x)" gives Name "Start" and Args "x", and "EV_Stop()"
						// gives empty Args. If the regex fails, the event is still added with
						// empty name and args.
						int pos = str.IndexOf('_');
						if (pos >= 0)
						{
							str = str.Substring(pos + 1);

							Regex regex = new Regex(@"[\w\s]+((\(\))|(\([\?_\w\s]+\)))");
							Match m = regex.Match(str, 0);
							string args = string.Empty;
							string evName = string.Empty;
							if (m.Success)
							{
								pos = m.Value.IndexOf('(');
								int pos2 = m.Value.IndexOf(')');
								// True only when at least one character lies between the
								// parentheses.
								if ((pos2 - 1) > pos)
								{
									args = m.Value.Substring(pos + 1, pos2 - (pos + 1));
								}
								evName = m.Value.Substring(0, pos);
							}


							eve = new ELSAVIAObjectEvent();
							eve.Name = evName;
							eve.Args = args;
							eve.Value = "0";
							_currObj.Events.Add(eve);
						}
					}
				}
				else
				{
					string line = defs[i];
					// A "return" line, in any case, closes the event body. The def buffer is cleared
					// after each event, so each event's SourceCode holds only its own body.
					if (string.Compare(line, "return", true) == 0)
					{
						if (eve != null)
						{
							eve.SourceCode = def.ToString();
						}
						eve = null;
						def.Clear();
					}
					else
					{
						def.Add(line);
					}
				}
			}
		}

		private void ExtractDefines(ELSAVIAObjectDefs defs)
		{
			// Every non-empty line strictly between the two tags is added to Defines unchanged.
			int beginSec = defs.FindTag("BEGIN DEFINE");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag BEGIN DEFINE not found"));
				return;
			}
			int endSec = defs.FindTag("END DEFINE");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END DEFINE not found"));
				return;
			}
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				if (!string.IsNullOrEmpty(defs[i]))
				{
					_currObj.Defines.Add(defs[i]);
				}
			}
		}

		private void ExtractVariables(ELSAVIAObjectDefs defs)
		{
			// Three sections are read in turn; a missing tag in one returns at once, so the
			// sections after it are not read at all.
			int beginSec = defs.FindTag("BEGIN VAR");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag BEGIN VAR not found"));
				return;
			}
			int endSec = defs.FindTag("END VAR");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END_VAR not found"));
				return;
			}

			for (int i = (beginSec + 1); i < endSec; i++)
			{
				if (!string.IsNullOrEmpty(defs[i]))
				{
					// Split on single spaces, so the line needs at least three pieces and the
					// middle one is ignored: "speed : INT" gives Name "speed" and VarType "INT".
					// Repeated spaces yield empty pieces that shift the columns.
					string[] cols = defs[i].Split(' ');
					if (cols.Length >= 3)
					{
						try
						{
							ELSAVIAObjectVariable variable = new ELSAVIAObjectVariable();
							variable.Name = cols[0];
							variable.VarType = cols[2];

							_currObj.Variables.Add(variable);
						}
						catch (Exception)
						{
						}
					}
				}
			}

			beginSec = defs.FindTag("BEGIN VAR OBJ");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Section BEGIN VAR OBJ not found"));
				return;
			}
			endSec = defs.FindTag("END VAR OBJ");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Section END VAR OBJ not found"));
				return;
			}
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				if (!string.IsNullOrEmpty(defs[i]))
				{
					// Split on dots and spaces only to require at least two pieces; the whole
					// line, e.g. "motor.speed", becomes the Name and is flagged as a property.
					string[] cols = defs[i].Split(new char[] { '.', ' ' });
					if (cols.Length >= 2)
					{
						ELSAVIAObjectVariable variable = new ELSAVIAObjectVariable();
						variable.Name = defs[i];
						variable.IsProperty = true;

						_currObj.Variables.Add(variable);
					}
				}
			}


			beginSec = defs.FindTag("BEGIN VAR SDO");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Section BEGIN VAR SDO not found"));
				return;
			}
			endSec = defs.FindTag("END VAR SDO");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Section END VAR SDO not found"));
				return;
			}
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				if (!string.IsNullOrEmpty(defs[i]))
				{
					// Same as the object section but at least four pieces are needed, e.g. "a.b c
					// d"; the whole line becomes the Name and is flagged as an SDO property.
					string[] cols = defs[i].Split(new char[] { '.', ' ' });
					if (cols.Length >= 4)
					{
						ELSAVIAObjectVariable variable = new ELSAVIAObjectVariable();
						variable.Name = defs[i];
						variable.IsSDOProperty = true;

						_currObj.Variables.Add(variable);
					}
				}
			}
		}

		private void ExctractBits(ELSAVIAObjectDefs defs)
		{
			// Called on the SourceCode buffer, not the raw defs; each non-empty line between the
			// tags is copied to BitsVars.
			int beginSec = defs.FindTag("BEGIN VAR BIT");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag BEGINE VAR BIT not found"));
				return;
			}
			int endSec = defs.FindTag("END VAR BIT");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END VAR BIT not found"));
				return;
			}
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				if (!string.IsNullOrEmpty(defs[i]))
				{
					_currObj.BitsVars.Add(defs[i]);
				}
			}
		}

		private void ExtractStructs(ELSAVIAObjectDefs defs)
		{
			int beginSec = defs.FindTag("BEGIN STRUCT");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag BEGIN STRUCT not found"));
				return;
			}
			int endSec = defs.FindTag("END STRUCT");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END STRUCT not found"));
				return;
			}

			// Inside the section, each block from a "Type" line to the next "endtype" line, both
			// found by FindTagPart no further than endSec, is copied whole, both lines included.
			// The next search starts at the endtype line just used, and the loop ends without a
			// warning when either search fails, so a block with no endtype is dropped.
			int beginStr = beginSec;
			int endStr = 0;

			while (true)
			{
				beginStr = defs.FindTagPart("Type", beginStr, endSec);
				if (beginStr < 0)
				{
					return;
				}
				endStr = defs.FindTagPart("endtype", beginStr, endSec);
				if (endStr < 0)
				{
					return;
				}

				for (int i = beginStr; i <= endStr; i++)
				{
					_currObj.Structures.Add(defs[i]);
				}

				beginStr = endStr;
			}
		}

		private void ExtractProperties(ELSAVIAObjectDefs defs)
		{
			int beginSec = defs.FindTag("#PROPRIETA#");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #PROPRIETA# not found"));
				return;
			}
			int endSec = defs.FindTag("#END PROPRIETA#");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #END PROPRIETA# not found"));
				return;
			}

			// Skips the begin tag itself; the overload treats end as exclusive.
			beginSec += 1;
			this.ExtractProperties(defs, beginSec, endSec);
		}

		public void ExtractProperties(ELSAVIAObjectDefs defs, int start, int end)
		{
			// Negative bounds return before anything is read, including the p100 default below.
			if (start < 0) { return; }
			if (end < 0) { return; }
			for (int i = start; i < end; i++)
			{
				if (!string.IsNullOrEmpty(defs[i]))
				{
					// Each line has the form code=definition: "p10 = x" gives CodeId "p10", and
					// ParseDefs gets the trimmed text after the first '='. A line without '='
					// throws at opts[1], and text after a second '=' is dropped.
					string[] opts = defs[i].Split(new char[] { '=' });

					ELSAVIAObjectProperty prop = new ELSAVIAObjectProperty();
					prop.CodeId = opts[0].Trim();
					prop.ParseDefs(opts[1].Trim());

					// A CodeId seen before only has its Value replaced from the new definition;
					// the rest of the earlier property stays.
					if (!_currObj.Properties.ContainsKey(prop.CodeId))
					{
						_currObj.Properties.Add(prop.CodeId, prop);
					}
					else
					{
						_currObj.Properties[prop.CodeId].Value = prop.Value;
					}
				}
			}
			// Every object ends up with a p100 property when the bounds are valid; an explicit
			// p100 line takes precedence.
			if (!_currObj.Properties.ContainsKey("p100"))
			{
				ELSAVIAObjectProperty prop = new ELSAVIAObjectProperty();
				prop.CodeId = "p100";
				prop.ParseDefs("\"Descrizione\",,V,T");
				_currObj.Properties.Add(prop.CodeId, prop);
			}
		}

		private void ExtractObjects(ELSAVIAObjectDefs defs)
		{
			int beginSec = defs.FindTag("#OGGETTI#");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #OGGETTI# not found"));
				return;
			}
			int endSec = defs.FindTag("#END OGGETTI#");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #END OGGETTI# not found"));
				return;
			}

			// Objects is rebuilt from scratch, and every line between the tags is copied, empty
			// ones included.
			_currObj.Objects.Clear();

			for (int i = (beginSec + 1); i < endSec; i++)
			{
				_currObj.Objects.Add(defs[i]);
			}
		}

		private void ExtractSourceCode(ELSAVIAObjectDefs defs)
		{
			int beginSec = defs.FindTag("#BEGIN CODE#");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #BEGIN CODE# not found"));
				return;
			}
			int endSec = defs.FindTag("#END CODE#");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #END CODE# not found"));
				return;
			}
			// Clears the object's code early; the lines go to the importer's buffer for the second
			// pass.
			_currObj.SourceCode.Clear();
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				this.SourceCode.Add(defs[i]);
			}
		}

		private void ExtractMasterEventCode(ELSAVIAObjectDefs defs)
		{
			int beginSec = defs.FindTag("EVENTI_MASTER");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag EVENTI_MASTER not found"));
				return;
			}
			int endSec = defs.FindTag("END_EVENTI_MASTER");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END_EVENTI_MASTER not found"));
				return;
			}

			_currObj.MasterEventCode.Clear();
			_currObj.LabelEvents.Clear();
			Regex regex = new Regex(@"[\w\s]+(gosub)");
			char[] lineTrimChars = new char[4] { ' ', '\t', '\n', '\r' };
			// out_plc is true while outside a #BEGIN PLC# … #END PLC# block. Lines inside such a
			// block, and the two markers, are dropped here because ExtractTaskPlcCode takes that
			// block; every other line goes to the event buffer.
			bool out_plc = true;
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				string line = defs[i];
				if (out_plc && line == "#BEGIN PLC#")
				{
					out_plc = false;
					continue;
				}
				else if (!out_plc)
				{
					if (line == "#END PLC#")
					{
						out_plc = true;
						continue;
					}
				}
				else
				{
					// The regex needs at least one word or whitespace character before "gosub".
					// Example: "  gosub Alarm  " is stored as "  gosub Alarm" in the buffer and
					// adds label "Alarm", since every "gosub" is removed and the rest trimmed.
					Match m = regex.Match(line, 0);
					if (m.Success)
					{
						line = line.TrimEnd(lineTrimChars);
						string etiName = line.Trim();
						etiName = etiName.Replace("gosub", "");
						etiName = etiName.Trim();

						_currObj.LabelEvents.Add(etiName);
					}

					this._eventMainCode.Add(line);
				}
			}
		}

		private void ExtractKeyEventCode(ELSAVIAObjectDefs defs)
		{

		}

		private void ExtractInitCode(ELSAVIAObjectDefs defs)
		{
			int beginSec = defs.FindTag("BEGIN $INIT");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag BEGIN $INIT not found"));
				return;
			}
			int endSec = defs.FindTag("END $INIT");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END $INIT not found"));
				return;
			}
			// Lines between the tags are appended to the main task's init buffer, while the PLC
			// init buffer is only cleared here.
			this._initTaskPlcCode.Clear();
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				this._initMainCode.Add(defs[i]);
			}
		}

		private void ExtractTaskCode(ELSAVIAObjectDefs defs)
		{
			// Everything after the events end tag, or failing that after END $TASK, up to the end
			// of the buffer is appended to the main task's functions buffer.
			int mainLoopBegin = defs.FindTag("#END EVENTI OGGETTO#");
			if (mainLoopBegin < 0)
			{
				mainLoopBegin = defs.FindTag("END $TASK");
				if (mainLoopBegin < 0)
				{
					Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag END $TASK not found"));
					return;
				}
			}

			for (int i = (mainLoopBegin + 1); i < defs.Count; i++)
			{
				this._functionsMainCode.Add(defs[i]);
			}
		}

		private void ExtractTaskPlcCode(ELSAVIAObjectDefs defs)
		{

			int beginSec = defs.FindTag("#BEGIN PLC#");
			if (beginSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #BEGIN PLC# not found"));
				return;
			}
			int endSec = defs.FindTag("#END PLC#");
			if (endSec < 0)
			{
				Messages.Add(new ELSAVIAObjectImporterMessage(ELSAVIAObjectImporterMessage.Warning, "Tag #END PLC# not found"));
				return;
			}
			// Cleared first, so the PLC task's loop code holds only this import's block.
			this._loopTaskPlcCode.Clear();
			for (int i = (beginSec + 1); i < endSec; i++)
			{
				_loopTaskPlcCode.Add(defs[i]);
			}
		}

		private void ExtractFunctionsCodeCode(ELSAVIAObjectDefs defs)
		{
		}

		private void ExtractDrawCode(ELSAVIAObjectDefs defs)
		{

		}


		/// <summary>
		/// Builds a fresh default task set on every call and writes buffer text into sections by
		/// TypeId. The PLC task gets init and loop, the time task gets loop, and the main task gets
		/// init, event, loop and functions. Sections with any other TypeId keep the factory's code.
		/// </summary>
		private void UpdateTasks()
		{
			if (_currObj == null)
			{
				return;
			}
			_currObj.Tasks.Clear();

			ELSAVIATasksCollection tasks = ELSAVIATasksFactory.CreateDefaultTasks(typeof(ELSAVIATargetTask), typeof(ELSAVIATaskSection));
			foreach (ELSAVIATargetTask task in tasks.Values)
			{
				foreach (ELSAVIATaskSection section in task.Sections.Values)
				{
					if (task.TypeId == TaskTypePlc)
					{
						if (section.TypeId == SectionTypeInit)
						{
							section.Code = _initTaskPlcCode.ToString();
						}
						else if (section.TypeId == SectionTypeLoop)
						{
							section.Code = _loopTaskPlcCode.ToString();
						}
					}
					else if (task.TypeId == TaskTypeTime)
					{
						if (section.TypeId == SectionTypeLoop)
						{
							section.Code = _loopTaskTimeCode.ToString();
						}
					}
					else if (task.TypeId == TaskTypeMain)
					{
						if (section.TypeId == SectionTypeInit)
						{
							section.Code = _initMainCode.ToString();
						}
						else if (section.TypeId == SectionTypeEvent)
						{
							section.Code = _eventMainCode.ToString();
						}
						else if (section.TypeId == SectionTypeLoop)
						{
							section.Code = _loopMainCode.ToString();
						}
						else if (section.TypeId == SectionTypeFunctions)
						{
							section.Code = _functionsMainCode.ToString();
						}
					}
				}
			}
			_currObj.Tasks.AddRange(tasks);
		}

		private void UpdateName()
		{
			if (_currObj == null)
			{
				return;
			}
			// The loop does not stop at a match, so the last property named exactly "Nome" or
			// "Name" (case-sensitive) in enumeration order wins. With no such property, Name is
			// left as it was.
			foreach (ELSAVIAObjectProperty prop in _currObj.Properties.Values)
			{
				if (string.Compare(prop.Name, "Nome") == 0
				    || string.Compare(prop.Name, "Name") == 0)
				{
					_currObj.Name = prop.Value.ToString();
				}
			}
		}
	}

	/// <summary>
	/// Code is fixed at construction; Warning (1) is the only code defined, and the parameterless
	/// constructor leaves Code 0 and Message null.
	/// </summary>
	public class ELSAVIAObjectImporterMessage
	{
		public const int Warning = 0x01;

		public ELSAVIAObjectImporterMessage()
		{
		}


		public ELSAVIAObjectImporterMessage(int code, string msg)
		{
			this.Code = code;
			this.Message = msg;
		}

		public int Code
		{
			get;
			private set;
		}

		public string Message
		{
			get;
			private set;
		}
	}

	public class ELSAVIAObjectImporterMessagesCollection : List<ELSAVIAObjectImporterMessage>
	{
		/// <summary>
		/// Puts each message on its own line, prefixed "Warning :" for code 1 and "Unknown :"
		/// otherwise; an empty list gives an empty string.
		/// </summary>
		public override string ToString()
		{
			if (this.Count <= 0)
			{
				return string.Empty;
			}
			StringBuilder sb = new StringBuilder();
			foreach (ELSAVIAObjectImporterMessage m in this)
			{
				sb.Append(m.Code == ELSAVIAObjectImporterMessage.Warning ? "Warning :" : "Unknown :");
				sb.AppendLine(m.Message);
			}
			return sb.ToString();
		}
	}
}
