/*
 * Turns build output files into a C# wrapper class: it reads configuration and debug files, works
 * out absolute addresses for exported variables, structures and functions, and writes a source
 * file from a template. Init must run first; it runs a fixed chain of loaders that fill the shared
 * lists ExportVar, ExportFunction, VarSystem, ListStruElsavia, ArrayClass and ArrayClassFunc, plus
 * MemCfg. Build then reads the FNZ function file into GenericClass, calls AddFunc to copy the
 * template and insert generated classes at its marker lines, and passes the result to the
 * subclass's CompilaDll. The generated members read, write and call target code through methods of
 * the generated main class, using the addresses worked out here. The target fields are static, so
 * CheckCE and CheckPC change them for every instance.
 */
using System;
using System.Text;
using System.IO;
using System.Collections;

namespace EvvaTo.Exporters.DotNET
{
	/// <summary>
	/// Abstract base for the .NET exporters; a subclass supplies only CompilaDll, which compiles
	/// the source that Build writes.
	/// </summary>
	public abstract class PxDotNETFrameworkGenerator:PxExporterBase
	{
		/// <summary>
		/// Static and shared by all instances; CheckCE sets it to true only when the hardware
		/// string starts with "WCE", and CheckPC sets it back to false.
		/// </summary>
		protected static bool _toCE = false;
		/// <summary>
		/// Compact framework target version; CheckCE resets it to the default before reading any
		/// ":version" suffix.
		/// </summary>
		protected static string _ceTarget = DefaultCEVersion;
		/// <summary>
		/// Desktop framework target version; CheckPC resets it to the default before reading any
		/// ":version" suffix.
		/// </summary>
		protected static string _pcTarget = DefaultPCVersion;
		/// <summary>
		/// Label read through DotNetFramework; CheckCE or CheckPC rewrites it whenever a hardware
		/// string matches.
		/// </summary>
		protected static string _dotNetFramework = "(.NET Framework)";
		/// <summary>
		/// Taken from the second line of frmw.cfg; it names the generated main class and replaces
		/// "[VELRAZO_NAME_CLASS]" in every template line.
		/// </summary>
		protected string _nomeClasse = string.Empty;
		/// <summary>
		/// CompileDir from the build configuration; frmw.cfg is looked up here, and LoadFunzFile
		/// puts this directory in front of the FNZ file name.
		/// </summary>
		protected string PathBuild = string.Empty;
		protected const string NomeExportFunction = "_exportfunction.exp";
		/// <summary>
		/// Holds boxed ExpF values; because ExpF is a struct, a changed copy has to be stored back
		/// by index, as LoadAddrFunction does.
		/// </summary>
		protected ArrayList ExportFunction;
		protected const string DefaultCEVersion = "v35";
		protected const string DefaultPCVersion = "v35";

		/// <summary>
		/// One line of _exportfunction.exp: NomiPar and TipiPar are parallel arrays, both null when
		/// the function has no parameters, and Addr stays 0 unless pagina1.brk supplies one.
		/// </summary>
		protected struct  ExpF
		{
			public string Nome;
			public string Class;
			public string ParRit;
			public string[] NomiPar;
			public string [] TipiPar;
			public int Addr;
		}
		/// <summary>
		/// Scratch value reused by every loop over ExportFunction; it does not keep a meaning
		/// between calls.
		/// </summary>
		protected ExpF ExportF;

		/// <summary>
		/// Distinct class names of the exported functions, in first-seen order; null until
		/// PrendiClassiFunc finds at least one function.
		/// </summary>
		protected string [] ArrayClassFunc;
		/// <summary>
		/// Function description used to generate one method; LoadGenericFunz fills it from the FNZ
		/// file, and AddFunc builds it from an ExpF.
		/// </summary>
		protected struct  Fnz
		{
			public  string  Nome;		// Nome della funzione
			public bool IsReAddr;  // Se si l'indirizzo viene ri-Set dal file
			public string Addr;		//Indirizzo
			public string ParRet;		// Valore di ritorno
			/// <summary>
			/// Per-parameter code: 6 for a "Double" type and 4 for any other; DiscrTypeFunc counts
			/// code 6 as 8 bytes of the parameter buffer.
			/// </summary>
			public byte [] TipoPar;
			public string [] NomeTipoPar;	// Strin contenete il tipo da usare
			public string [] NomePar;		// Parametri della funzione
			public string [] Help;
		}
		/// <summary>
		/// One instance/type pair from the [CLASSGENERIC_FUNCTION] line; Function is filled
		/// afterwards by LoadGenericFunz.
		/// </summary>
		protected struct GnStr
		{
			public string NomeIstanzia;
			public string TypeClasse;
			public Fnz [] Function;
		}
		protected GnStr [] GenericClass;
		/// <summary>
		/// Area base addresses read as hexadecimal from mem.cfg; offsets from pagina1.dbg are added
		/// to Data, Static, Vcb or System according to the area code of the variable.
		/// </summary>
		protected struct cfg					//Configurazione dei vari tipi di allocazioni
		{
			public int Code;
			public int Data;
			public int Vcb;
			public int System;
			public int Static;
			public int Log;
			public int Fardata;
		}
		/// <summary>
		/// All fields stay 0 until LoadMemCfg reads mem.cfg, so offsets loaded before that would
		/// get no base.
		/// </summary>
		protected cfg MemCfg;

		protected struct dbg
		{
			public string VersElsavia;
			public string TipoHardware;
		}
		/// <summary>
		/// Filled by LoadFunzFile from the "#VERSIONE" and "#TIPOH" lines of cfgdbg.ini.
		/// </summary>
		protected dbg CfgDbg;

		//Variabili e classi generiche
		protected const string NomeExportVar= "_exportvar.exp";
		/// <summary>
		/// Boxed ExpV entries from _exportvar.exp; LoadVarStruElsavia removes the names that turn
		/// out to be structures before PrendiClassi and LoadGenericVar read the list.
		/// </summary>
		protected ArrayList ExportVar;
		/// <summary>
		/// Name and owning class of an exported variable; the class is "Generic" when the line has
		/// a single token.
		/// </summary>
		protected struct ExpV
		{
			public string Nome;			
			public string Class;
		}
		protected ExpV ExportV;
		/// <summary>
		/// A variable with its absolute address, its raw type name (CHAR, UCHAR, INT, UINT, LONG,
		/// FLOAT), its element count and, for generic variables, its owning class.
		/// </summary>
		protected struct Vsystem
		{
			public string Nome;
			public int Addr;
			public string Type;
			public int Dimension;
			public string ClassName;
		}
		protected Vsystem GenericVar;
		/// <summary>
		/// Created only inside LoadGenericVar, so it stays null when ExportVar is empty at that
		/// point.
		/// </summary>
		protected ArrayList ArrayGenericVar;
		/// <summary>
		/// A structure: Dimension is how many instances exist, TotalByte the size of one instance,
		/// and StruVar its member list as Vsystem values.
		/// </summary>
		protected struct StruElsavia
		{
			public string Nome;
			public int Dimension;
			public int TotalByte;
			public ArrayList StruVar;
		}
		/// <summary>
		/// Distinct classes of the exported variables that are left after the structure names are
		/// removed; null when none are left.
		/// </summary>
		protected string[] ArrayClass;
		/// <summary>
		/// Counter that numbers the generated PropParam classes; the Insert methods copy it,
		/// advance it to name the fields, then restore it, so the Crea methods, which advance it
		/// once per array, hand out the same numbers.
		/// </summary>
		protected int ClassProg;
		/// <summary>
		/// System variables from the "_SYSTEM_" lines; AddFunc later sets it to each structure's
		/// member list, so InsertSystemVar has to run before that loop.
		/// </summary>
		protected ArrayList VarSystem;
		protected Vsystem StruSystemVar;
		/// <summary>
		/// StruElsavia values for exported structures, in the order their headers appear in
		/// pagina1.dbg.
		/// </summary>
		protected ArrayList ListStruElsavia;
		protected StruElsavia StruVarElsavia;
		/// <summary>
		/// Third line of frmw.cfg; mem.cfg, the .exp files, pagina1.dbg, pagina1.brk and cfgdbg.ini
		/// are all read from this directory.
		/// </summary>
		protected string DirElsavia;

		public PxDotNETFrameworkGenerator()
		{
			
		}




		/// <summary>
		/// A string starting with "WCE" selects the compact framework, and an optional ":v20" or
		/// ":v35" suffix picks the version; any other suffix keeps the default. Example: "WCE:v20"
		/// gives _ceTarget "v20" and the label "(.NET Compact framework v20)". Returns false for
		/// null, empty or any other prefix.
		/// </summary>
		public static bool CheckCE(string str)
		{
			// Cleared before the checks, so any string that is not a CE string leaves _toCE false.
			_toCE = false;

			if (!String.IsNullOrEmpty(str))
			{
				if (str.IndexOf("WCE") == 0)
				{
					_toCE = true;
					_ceTarget = DefaultCEVersion;
					// A colon is only looked for after the prefix; the version is the second
					// ':'-separated token, and anything after a second colon is ignored.
					if (str.IndexOf(":") > 0)
					{
						string [] st = str.Split(':');

						if (st.Length > 1)
						{
							if (string.Compare(st[1], "v20") == 0 || string.Compare(st[1], "v35") == 0)
							{
								_ceTarget = st[1];
							}
						}
					}
					_dotNetFramework = "(.NET Compact framework " + _ceTarget + ")";

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// A string starting with "PC" selects the desktop framework. Example: "PC:v35" gives the
		/// label "(.NET Framework v35)". Unlike CheckCE, it leaves all static fields untouched when
		/// the prefix does not match.
		/// </summary>
		public static bool CheckPC(string str)
		{
			if (!String.IsNullOrEmpty(str))
			{
				if (str.IndexOf("PC") == 0)
				{
					_toCE = false;
					_pcTarget = DefaultPCVersion;
					if (str.IndexOf(":") > 0)
					{
						string [] st = str.Split(':');

						if (st.Length > 1)
						{
							if (string.Compare(st[1], "v35") == 0 || string.Compare(st[1], "v35") == 0)
							{
								_pcTarget = st[1];
							}
						}
					}
					_dotNetFramework = "(.NET Framework " + _pcTarget + ")";

					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Receives the path of the generated source file (SolutionName); its result becomes the
		/// result of Build.
		/// </summary>
		protected abstract bool CompilaDll(string SourceFile);	

		public string NomeClasse
		{
			get { return _nomeClasse; }
		}

		#region IPxExporter Members

		public static string DotNetFramework
		{
			get { return _dotNetFramework; }
		}

		/// <summary>
		/// Returns false after raising a failure if cfg is null. Any exception from the loaders is
		/// reported through RaiseBuildExportFailed and makes Init return false. LoadMemCfg,
		/// LoadAddrFunction and LoadVarSystem report a missing file through the event and return
		/// without throwing, so the chain goes on after them.
		/// </summary>
		public override bool Init(PxBuildFileManager cfg,IPxVerbose verb)
		{
			if(verb!=null)
				_verb = verb;

			_cfg = cfg;

			if(_cfg == null)
			{
				RaiseBuildExportFailed(new BuildEventArgs("Provider esportazione non valido"));
				return(false);		
			}
			// The loaders run in a fixed order. LoadAddrFunction and PrendiClassiFunc need
			// ExportFunction to be filled. LoadStruElsavia needs ExportVar. LoadVarStruElsavia removes
			// structure names from ExportVar before PrendiClassi and LoadGenericVar read it.
			ClassProg = 0;
			// Only these four lists are recreated; ArrayClass, ArrayClassFunc and GenericClass
			// keep whatever an earlier run left in them.
			VarSystem = new ArrayList();
			ListStruElsavia = new ArrayList();
			ExportVar = new ArrayList();
			ExportFunction = new ArrayList();
			
			PathBuild = _cfg.FrameworkData.CompileDir;			
			bool Exito = false;
			string PathNome,PathCs;
			PathCs = cfg.FrameworkData .TemplateFile;

			// frmw.cfg is looked up in the compile directory, not in DirElsavia, which is only
			// known once this file has been read.
			PathNome = PathBuild + Path.DirectorySeparatorChar + "frmw.cfg";
			try
			{
				if(File.Exists(PathNome))
				{
					LoadCfgFile(PathNome,PathCs);
					LoadMemCfg();
					LoadExpVar();
					LoadExpFunction();
					LoadAddrFunction();
					PrendiClassiFunc();
					LoadVarSystem();
					LoadStruElsavia();
					LoadVarStruElsavia();
					PrendiClassi();
					LoadGenericVar();
					LoadFunzFile();
					// Publishes the class name from frmw.cfg so that other parts of the build
					// configuration can read it.
					_cfg.FrameworkData.ClassName = _nomeClasse;
					Exito= true;
				}
				else
				{
					RaiseBuildExportFailed(new BuildEventArgs("File frmw.cfg NON TROVATO..."));					
				}
			}
			catch (Exception exc)
			{
				RaiseBuildExportFailed(new BuildEventArgs(exc.Message));
			}
			
			return Exito;
		}
		/// <summary>
		/// Reads four lines in order: output directory, class name, the directory for the other
		/// input files, and the hardware string. Example: "out", "Motor", "data", "PC:v35" gives
		/// SolutionName "out" + separator + "Motor.cs". ReadLine returns null past the end, so a
		/// short file throws once the reader is closed.
		/// </summary>
		protected void LoadCfgFile(string Path, string PathCs)
		{
			string Dir,Nome,TipoHD;
			TextReader Cfg = File.OpenText(Path);
			
			Dir		= Cfg.ReadLine();
			Nome	= Cfg.ReadLine();
			DirElsavia	= Cfg.ReadLine();
			TipoHD	= Cfg.ReadLine();
			
			// CheckCE runs first and clears _toCE; "WCE" and "PC" cannot both match at position 0,
			// so at most one of the two changes the target. A missing fourth line is null and
			// matches neither.
			CheckCE(TipoHD);
			CheckPC(TipoHD);

			Cfg.Close();
			if(Dir==null  ||Nome == null || DirElsavia == null)
			{
				throw(new Exception("File frmw.cfg non corretto..."));
			}
			_cfg.FrameworkData.SolutionName = Dir+ System.IO.Path.DirectorySeparatorChar + Nome + ".cs";

			_nomeClasse = Nome;
		}

		/// <summary>
		/// Expects exactly seven lines in the order CODE, DATA, VCB, SYSTEM, STATIC, LOG, FARDATA;
		/// each value is read by Discr. A missing line passes null to Discr, which throws, and Init
		/// reports the exception.
		/// </summary>
		protected void LoadMemCfg()
		{
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + "mem.cfg";
			if(!File.Exists(PathNome))
			{
				RaiseBuildExportFailed(new BuildEventArgs("File Mem.cfg non trovato... Impossibile continuare."));					
				return;
			}
			StreamReader Cfg = File.OpenText(PathNome);
			string Temp;
			Temp = Cfg.ReadLine();
			MemCfg.Code = Discr(Temp,"CODE");
			Temp = Cfg.ReadLine();
			MemCfg.Data = Discr(Temp,"DATA");
			Temp = Cfg.ReadLine();
			MemCfg.Vcb = Discr(Temp,"VCB");
			Temp = Cfg.ReadLine();
			MemCfg.System = Discr(Temp,"SYSTEM");
			Temp = Cfg.ReadLine();
			MemCfg.Static = Discr(Temp,"STATIC");
			Temp = Cfg.ReadLine();
			MemCfg.Log = Discr(Temp,"LOG");
			Temp = Cfg.ReadLine();
			MemCfg.Fardata = Discr(Temp,"FARDATA");
			Cfg.Close();
		}

		/// <summary>
		/// The file is optional; without it ExportVar stays empty, and LoadStruElsavia,
		/// PrendiClassi and LoadGenericVar return at once.
		/// </summary>
		protected void LoadExpVar()
		{
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + NomeExportVar;
			if(!File.Exists(PathNome))
			{
				return;
			}
			StreamReader Exp = new StreamReader(PathNome);
			string[] Temp;
			while (!Exp.EndOfStream)
			{
                // Split on single spaces: "Speed Motor" gives name "Speed" and class "Motor"; an
                // empty line yields one empty token and is stored with class "Generic".
                Temp = Exp.ReadLine().Split(' ');
				if(Temp.Length > 1)
				{
					ExportV.Nome = Temp[0];
					ExportV.Class= Temp[1];
				}
				else
				{
					ExportV.Nome = Temp[0];
					ExportV.Class= "Generic";
				}
				ExportVar.Add(ExportV);
			}
			Exp.Close();
		}

		/// <summary>
		/// Scans pagina1.brk for lines of at least five space-separated tokens whose fourth token
		/// starts with '&amp;'. When that name matches an exported function and the third token is
		/// "BRK-4", the fifth token without '#' becomes its address. Example: "x y BRK-4 &amp;Move
		/// #120" sets Addr 120, or 121 when OddAddressCall is set. Any exception ends the scan, and
		/// the addresses already set are kept.
		/// </summary>
		protected void LoadAddrFunction()
		{
			// Without exported functions there is nothing to resolve, and the file is not even
			// looked for.
			if(ExportFunction.Count==0)
				return;
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + "pagina1.brk";			
			if(!File.Exists(PathNome))
			{
				RaiseBuildExportFailed(new BuildEventArgs("File pagina1.brk non trovato... (compilare in modalita' full debug) Impossibile continuare."));					
				return;
			}
			string [] Temp;
			string Nome;
			StreamReader Brk = new StreamReader(PathNome);	
			try
			{
				while (!Brk.EndOfStream)
				{
                    Temp = Brk.ReadLine().Split(' ');
					// Shorter lines cannot hold the address in the fifth token and are skipped.
					if(Temp.Length < 5)
						continue;
					Nome = Temp[3];
					if(Nome[0]=='&')	// E' una funzione
					{
						// Every '&' becomes a space and Trim removes the leading one, leaving the
						// bare function name.
						Nome = Nome.Replace('&',' ').Trim();
						for(int i=0;i<ExportFunction.Count;i++)
						{
							ExportF = (ExpF)ExportFunction[i];
							if(ExportF.Nome == Nome && Temp[2] == "BRK-4")
							{
								Nome = Temp[4].Replace('#',' ').Trim();
								ExportF.Addr= int.Parse(Nome);
								if (_cfg.OddAddressCall)
								{
									ExportF.Addr++;
								}
								// ExpF is a value type, so the changed copy has to be written back
								// into the list or the address is lost.
								ExportFunction[i]=ExportF;
							}
						}
					}
				}
			}
			catch(Exception)
			{
			}
			Brk.Close();
		}

		/// <summary>
		/// Each comma-separated line is: name, class, return type, parameter count, then a
		/// name,type pair for each parameter. Example: "Move,Motor,LONG,2,pos,INT,v,FLOAT" gives
		/// return "Int32", NomiPar [pos, v] and TipiPar [Int16, Double]. Fewer tokens than the
		/// count needs throws, and Init reports it.
		/// </summary>
		protected void LoadExpFunction()
		{
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + NomeExportFunction;
			if(!File.Exists(PathNome))
			{
				return;
			}
			StreamReader Exp = new StreamReader(PathNome);
			string Temp;
			string [] Statt;
			int NPar;
			int i,j;
			while(!Exp.EndOfStream)
			{
				Temp = Exp.ReadLine();
				if(Temp=="")
					continue;
				Statt = Temp.Split(',');
				ExportF.Nome = Statt[0];
				ExportF.Class = Statt[1];
				ExportF.ParRit = Statt[2];
				// Only the upper-case target type names are mapped; any other text becomes an
				// empty string.
				ExportF.ParRit = Normalize(ExportF.ParRit);

				NPar = int.Parse(Statt[3]);
				if(NPar>0)
				{
					// New arrays for each line; the reused ExportF would otherwise make every
					// stored entry share the same arrays.
					ExportF.NomiPar = new string[NPar];
					ExportF.TipiPar = new string[NPar];
					j=0;
					// Name comes before type here, the opposite of the FNZ function lines read by
					// LoadGenericFunz.
					for(i=0;i<(NPar*2);i+=2)
					{
						ExportF.NomiPar[j]=Statt[4+i];
						ExportF.TipiPar[j]=Statt[5+i];
						ExportF.TipiPar[j] = Normalize(ExportF.TipiPar[j]);
						j++;
					}
				}
				else
				{
					ExportF.NomiPar=null;
					ExportF.TipiPar=null;
				}
				ExportFunction.Add(ExportF);
			}
			Exp.Close();
		}

		/// <summary>
		/// Maps target type keywords to .NET names: VOID to void, CHAR to SByte, UCHAR to Byte, INT
		/// to Int16, UINT to UInt16, LONG to Int32 and FLOAT to Double. Matching is case-sensitive,
		/// and anything else returns "".
		/// </summary>
		protected string Normalize(string Temp)
		{
			if(Temp == "VOID")
				return("void");
			if(Temp == "CHAR")
				return("SByte");
			if(Temp == "UCHAR")
				return("Byte");
			if(Temp == "INT")
				return("Int16");
			if(Temp == "UINT")
				return("UInt16");
			if(Temp == "LONG")
				return("Int32");
			if(Temp == "FLOAT")
				return("Double");
			return("");
		}

		/// <summary>
		/// Linear search by exact name; returns the first matching index or -1, and leaves the
		/// scratch field ExportV holding the last entry it looked at.
		/// </summary>
		protected int CheckVarExp(string NomeVar)
		{
			for(int i=0;i<ExportVar.Count;i++)
			{
				ExportV = (ExpV)ExportVar[i];
				if(ExportV.Nome == NomeVar)
				{
					return(i);
				}
			}
			return(-1);
		}

		/// <summary>
		/// Adds each new class of ExportVar to ArrayClass in first-seen order, growing the array by
		/// one copy per new class. Example: classes A, B, A give [A, B]. It appends to an existing
		/// array instead of starting a new one.
		/// </summary>
		protected void PrendiClassi()
		{
			if(ExportVar.Count==0)
				return;
			string [] Temp;
			bool FoundIt;
			for(int i=0;i<ExportVar.Count;i++)
			{
				ExportV = (ExpV)ExportVar[i];

				if(ArrayClass == null)
				{
					ArrayClass = new string[1];
					ArrayClass[0]=ExportV.Class;
				}
				else
				{
					FoundIt = false;
					for(int j=0;j<ArrayClass.Length;j++)
					{
						if(ArrayClass[j]==ExportV.Class)
						{
							FoundIt=true;
						}
					}
					// The array is copied into one a slot longer so the new class keeps the order
					// of first appearance.
					if(!FoundIt)
					{
						Temp=(string[])ArrayClass.Clone();
						ArrayClass = new string[Temp.Length + 1];
						Temp.CopyTo(ArrayClass,0);
						ArrayClass[Temp.Length] = ExportV.Class;
					}
				}
			}
		}

		/// <summary>
		/// Same first-seen collection as PrendiClassi, applied to the classes of the exported
		/// functions and stored in ArrayClassFunc.
		/// </summary>
		protected void PrendiClassiFunc()
		{
			if(ExportFunction.Count == 0)
				return;
			string [] Temp;
			bool FoundIt;
			for(int i=0;i<ExportFunction.Count;i++)
			{
				ExportF = (ExpF)ExportFunction[i];

				if(ArrayClassFunc == null)
				{
					ArrayClassFunc = new string[1];
					ArrayClassFunc[0]=ExportF.Class;
				}
				else
				{
					FoundIt = false;
					for(int j=0;j<ArrayClassFunc.Length;j++)
					{
						if(ArrayClassFunc[j]==ExportF.Class)
						{
							FoundIt=true;
						}
					}
					if(!FoundIt)
					{
						Temp=(string[])ArrayClassFunc.Clone();
						ArrayClassFunc = new string[Temp.Length + 1];
						Temp.CopyTo(ArrayClassFunc,0);
						ArrayClassFunc[Temp.Length] = ExportF.Class;
					}
				}
			}
		}

		/// <summary>
		/// Reads the whole of pagina1.dbg; each trimmed line that starts with "_SYSTEM_" is parsed
		/// by SplitLine, wherever it appears in the file.
		/// </summary>
		protected void LoadVarSystem()
		{
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + "pagina1.dbg";
			if(!File.Exists(PathNome))
			{
				RaiseBuildExportFailed(new BuildEventArgs("File pagina1.dbg non trovato... Impossibile continuare."));					
				return;
			}
			StreamReader Dbg = new StreamReader(PathNome);
			string Temp;
			while(!Dbg.EndOfStream)
			{
				Temp = Dbg.ReadLine();
				Temp = Temp.Trim();
				if(Temp.IndexOf("_SYSTEM_") == 0)
				{
					SplitLine(Temp);
				}
			}
			Dbg.Close();
		}

		/// <summary>
		/// Reads structure headers: the first line after "#TYPE DEF" holds "name count bytes", and
		/// it is kept only if that name is an exported variable. Example: "Axis 4 32" gives
		/// Dimension 4 and TotalByte 32. Reading stops at "#END STRUCT". The file is opened without
		/// an existence check, so a missing file throws and Init reports it.
		/// </summary>
		protected void LoadStruElsavia()
		{
			string Temp;
			string [] Statt;
			int Pass=0;
			if(ExportVar.Count==0)
				return;
			StreamReader Dbg = new StreamReader(DirElsavia+Path.DirectorySeparatorChar + "pagina1.dbg");

			while(!Dbg.EndOfStream)
			{
				Temp = Dbg.ReadLine();
				// State 10 lasts exactly one line: the header right after the marker.
				if(Temp.Contains("#TYPE DEF"))				//E' la definzione di una struttura
				{
					Pass=10;
					continue;
				}
				if(Temp.Contains("#END TYPE"))
				{
					Pass=0;
				}
				// Structure definitions end here, so the variable section that follows is left to
				// the later loaders.
				if(Temp.Contains("#END STRUCT"))
				{
					 Dbg.Close();
					 return;
				}
				if(Pass==10)
				{
					Statt = Temp.Split(' ');	// Nome della struttura
					StruVarElsavia.Nome = Statt[0];
					// Only exported structures are recorded; the other headers are read and
					// dropped.
					if(CheckVarExp(StruVarElsavia.Nome) >= 0)
					{
						StruVarElsavia.Dimension = int.Parse(Statt[1]);	//Quanti di questo tipo
						StruVarElsavia.TotalByte = int.Parse(Statt[2]);	// quanti byte per la struttura
						ListStruElsavia.Add(StruVarElsavia);
					}
					Pass=0;
					continue;
				}
			}
			Dbg.Close();
		}

		/// <summary>
		/// For each exported structure, re-reads pagina1.dbg from the start and, after "#BEGIN
		/// VAR", takes every line containing "Name." as a member. Its offset is rebased by area
		/// code: 1 adds Data, 8 adds Static, 3 adds Vcb. The structure name is then removed from
		/// ExportVar, so it does not also become a generic variable.
		/// </summary>
		protected void LoadVarStruElsavia()
		{
			if(ListStruElsavia.Count>0)
			{
				string PathDbg;
				PathDbg = DirElsavia + Path.DirectorySeparatorChar + "pagina1.dbg";
				string Temp;
				string [] ValVar;
				string StName;
				bool Fb;
				int Addr;
				StreamReader ReadDbg;
				for(int k=0;k<ListStruElsavia.Count;k++)
				{
					StruVarElsavia = (StruElsavia)ListStruElsavia[k];	//Leggo la struttura
					StName = StruVarElsavia.Nome + ".";	//Il nome della variabile nel dbg è composta da struttura.variabile
					// A new reader for each structure, because every structure's members have to
					// be found in a full pass over the file.
					ReadDbg = new StreamReader(PathDbg);
					Fb = false;
					// StruVarElsavia is a struct copy, so the new member list only reaches
					// ListStruElsavia when the copy is stored back after the scan.
					StruVarElsavia.StruVar = new ArrayList();
					while(!ReadDbg.EndOfStream)
					{
						Temp = ReadDbg.ReadLine();
						if(Temp.Contains("#BEGIN VAR"))	//Deve esistere dopo la variabile BEGIN VAR
						{
							Fb = true;
							continue;
						}
						if(Fb)
						{
							if(Temp.Contains(StName))			//E' la variabile
							{
								// The prefix is replaced with a space and trimmed, so
								// "Axis.pos,12,INT,1,1" becomes "pos,12,INT,1,1".
								Temp = Temp.Replace(StName," ").Trim();		//Elimino il nome
								ValVar = Temp.Split(',');			// Mi trovo nell'ordine
																// 1 Nome,2 Addr,3 Type ,4 Area, 5 Dimension
								StruSystemVar.Nome = ValVar[0];
                                                                if (ValVar[3] == "1")       // Coloco le variabili di sistema
								{
									 StruSystemVar.Addr=int.Parse(ValVar[1]) + MemCfg.Data;
								}
                                                                if (ValVar[3] == "8")       // Coloco le variabili static
								{
									StruSystemVar.Addr=int.Parse(ValVar[1]) + MemCfg.Static;
								}
                                                                if (ValVar[3] == "3")       // Coloco le variabili Vcb
								{
									StruSystemVar.Addr=int.Parse(ValVar[1]) + MemCfg.Vcb;
								}
								StruSystemVar.Type = ValVar[2];
								StruSystemVar.Dimension = int.Parse(ValVar[4]);
								StruVarElsavia.StruVar.Add(StruSystemVar);
								// After the first removal CheckVarExp returns -1, so later members
								// of the same structure remove nothing more.
								Addr = CheckVarExp(StruVarElsavia.Nome);
								if(Addr>=0)					//Cancello dall'elenco delle esportazioni;già fatto
									ExportVar.RemoveAt(Addr);				// e quindi ho già il suo indirizzo
							}
						}				
					}
					ListStruElsavia[k] = StruVarElsavia;				// scrivo la struttura
					ReadDbg.Close();
				}
			}
		}

		/// <summary>
		/// For each exported variable still in the list, scans pagina1.dbg from the start and,
		/// after "#BEGIN VAR", matches the first comma field exactly against the name. Each match
		/// is added with its rebased address and its class, so a name listed twice is added twice,
		/// and a name with no match gets no entry.
		/// </summary>
		protected void LoadGenericVar()
		{
			if(ExportVar.Count==0)
				return;
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + "pagina1.dbg";
			string [] ValVar;
			string Temp;
			ArrayGenericVar = new ArrayList();
			bool Fb;
			for(int i=0;i<ExportVar.Count;i++)
			{
				ExportV = (ExpV)ExportVar[i];
				// A new reader per variable sends the search back to the start of the file, so the
				// file is read once for each exported variable.
				StreamReader ReadDbg = new StreamReader(PathNome);		//Ritorno sempre all'inizio
				Fb = false;
				while(!ReadDbg.EndOfStream)
				{
					Temp = ReadDbg.ReadLine();
					if(Temp.Contains("#BEGIN VAR"))		//Deve andare dopo la variabile BEGIN VAR
					{
						Fb = true;
						continue;
					}
					if(Fb)
					{
						ValVar = Temp.Split(',');
						if(ValVar[0]==ExportV.Nome)
						{
							GenericVar.Nome = ValVar[0];
                                                        if (ValVar[3] == "1")       // Coloco le variabili di sistema
							{
								GenericVar.Addr=int.Parse(ValVar[1]) + MemCfg.Data;
							}
                                                        if (ValVar[3] == "8")       // Coloco le variabili static
							{
								GenericVar.Addr=int.Parse(ValVar[1]) + MemCfg.Static;
							}
                                                        if (ValVar[3] == "3")       // Coloco le variabili Vcb
							{
								GenericVar.Addr=int.Parse(ValVar[1]) + MemCfg.Vcb;
							}
							GenericVar.Type = ValVar[2];
							GenericVar.Dimension = int.Parse(ValVar[4]);
							// The class lets InsertGenericVar put each variable into the generated
							// class it was exported under.
							GenericVar.ClassName = ExportV.Class;
							ArrayGenericVar.Add(GenericVar);
						}
					}				
				}
                                ReadDbg.Close();
                }
	
	}

		/// <summary>
		/// Fields are name, offset, type, area and dimension; the area field is not used, and the
		/// address is always offset plus MemCfg.System. Example: "_SYSTEM_X,16,INT,2,1" with System
		/// 0x1000 gives Addr 4112 and Dimension 1.
		/// </summary>
		protected void SplitLine(string Temp)
		{
			string[] Statt;
			Statt = Temp.Split(',');			// Mi trovo nell'ordine
																	// 1 Nome,2 Addr,3 Type ,4 Area, 5 Dimension
			StruSystemVar.Nome = Statt[0];
			StruSystemVar.Addr = int.Parse(Statt[1]) + MemCfg.System;
			StruSystemVar.Type = Statt[2];
			StruSystemVar.Dimension = int.Parse(Statt[4]);
			VarSystem.Add(StruSystemVar);
		}

		/// <summary>
		/// Removes the keyword, trims, and parses the first remaining space-separated token as
		/// hexadecimal. Example: Discr("DATA 8000", "DATA") returns 0x8000, that is 32768. A null
		/// line throws.
		/// </summary>
		protected int Discr(string Temp,string Code)
		{
			string[] Statt;
			Temp = Temp.Replace(Code," ").Trim();
			Statt = Temp.Split(' ');
			// Base 16: "1000" is read as 4096, not as one thousand.
			return Convert.ToInt32(Statt[0],16);
		}

		/// <summary>
		/// cfgdbg.ini is required. Every line, including an empty one, has to split into at least
		/// two space-separated tokens or the method throws; "#VERSIONE" and "#TIPOH" set the two
		/// CfgDbg fields. Finally the directory of the compile folder is put in front of the FNZ
		/// file name.
		/// </summary>
		protected void LoadFunzFile()
		{
			string PathNome;
			PathNome = DirElsavia + Path.DirectorySeparatorChar + "cfgdbg.ini";
			if(!File.Exists(PathNome))
			{
				throw(new Exception("File cfgdbg.ini inesistente..."));
			}

			
			CfgDbg.VersElsavia = "";
			CfgDbg.TipoHardware = "";
			string Temp;
			string [] Statt;

			TextReader Cfg = File.OpenText(PathNome);
			while((Temp=Cfg.ReadLine())!=null)
			{
				// An empty line splits into one empty token, so a blank line also counts as a
				// malformed file.
				Statt = Temp.Split(' ');
				if(Statt.Length<2)
				{
					throw(new Exception("@_File cfgdbg.ini non corretto..."));
				}
				if(Statt[0] == "#VERSIONE")
				{
					CfgDbg.VersElsavia = Statt[1];
				}
				if(Statt[0] == "#TIPOH")
				{
					CfgDbg.TipoHardware = Statt[1];
				}
			}
			Cfg.Close();
			if(CfgDbg.VersElsavia==null || CfgDbg.TipoHardware == null)
			{
				throw(new Exception("@_File cfgdbg.ini non corretto..."));
			}
			// Turns the FNZ file name from the configuration into a path under the compile
			// directory; Build and the FNZ readers use that path.
			_cfg.FrameworkData.FunctionFile = PathBuild + Path.DirectorySeparatorChar + _cfg.FrameworkData.FunctionFile;
		}

		/// <summary>
		/// Relies on Init having set _cfg. It checks the template, the FNZ file name and the output
		/// name, loads the generic class list and each class's FNZ section, writes the source with
		/// AddFunc and returns the result of CompilaDll. Each check that fails raises a failure
		/// event and returns false.
		/// </summary>
		public override bool Build(IPxVerbose verb)
		{
			if(verb!=null)
				_verb = verb;
			BuildEventArgs args = new BuildEventArgs();
			args.Message = "--- Build export library for .NET ---\n";
			RaiseBuildExporting(args);
			if(string.IsNullOrEmpty(_cfg.FrameworkData.TemplateFile))
			{
				RaiseBuildExportFailed(new BuildEventArgs("@_NOME DEL FILE TEMPLATE PER L'ESPORTAZIONE NON VALIDO" + "(" +
					_cfg.FrameworkData.TemplateFile  + ")"));
				return false;
			}
			if(!File.Exists(_cfg.FrameworkData.TemplateFile))
			{
				RaiseBuildExportFailed(new BuildEventArgs("@_FILE TEMPLATE PER L'ESPORTAZIONE NON VALIDO(" + 
					_cfg.FrameworkData.TemplateFile + ")"));
				return false;
			}
			if(_cfg.FrameworkData.FunctionFile == "")
			{
				RaiseBuildExportFailed(new BuildEventArgs("@_OCCORRE INSERIRE UN FILE FNZ"));
				return false;
			}
			if(_cfg.FrameworkData.SolutionName=="")
			{
				RaiseBuildExportFailed(new BuildEventArgs("@_OCCORRE INSERIRE UN NOME PER LA SOLUZIONE FINALE"));
				return false;
			}
			// AddFunc creates the output file before it opens the template, so writing to the
			// template path would truncate the template before it could be read.
			if(_cfg.FrameworkData.SolutionName==_cfg.FrameworkData.TemplateFile)
			{
				RaiseBuildExportFailed(new BuildEventArgs("@_NOME DUPLICATO TRA SOLUZIONE E MODELLO DI CLASSE"));
				return false;
			}
			// Controllo le funzioni Generiche
			if(LoadGeneric())
			{
				// One FNZ section, "<instance>=count", is read per instance name listed in
				// [CLASSGENERIC_FUNCTION].
				if(GenericClass!=null)
				{
					for(int i=0;i < GenericClass.Length ;i++)
					{
						if(!LoadGenericFunz(GenericClass[i].NomeIstanzia,i))
						{
							RaiseBuildExportFailed(new BuildEventArgs("FILE FNZ NON VALIDO SECTION <" + GenericClass[i].Function + ">"));
							return(false);
						}
					}
				}
			}
			else
			{
				RaiseBuildExportFailed(new BuildEventArgs("@_FILE FNZ NON VALIDO SECTION [CLASSGENERIC_FUNCTION]"));
				return(false);
			}

			// Carico le funzioni dal file FNZ

			AddFunc();
			
			// Compilo la DLL
			
			if(CompilaDll(_cfg.FrameworkData.SolutionName))
			{
				return(true);
			}
			else
			{
				return(false);
			}
		}

		/// <summary>
		/// Returns the 1-based line number Line of the file, trimmed; a number of 0 or less, or
		/// past the end, gives "".
		/// </summary>
		protected string GetLine(string Path,int Line)
		{
			StreamReader Fz = new StreamReader(Path);
			string Temp;
			int Pass=0;
			while(!Fz.EndOfStream)
			{
				Temp = Fz.ReadLine();
				Pass++;
				if(Pass==Line)
				{
					Fz.Close();
					return Temp.Trim();
				}
			}
			Fz.Close();
			return "";
		}

		/// <summary>
		/// Drops the last three characters and adds ".dll": "Motor.cs" becomes "Motor.dll". A name
		/// shorter than three characters throws.
		/// </summary>
		protected string PrendiNomeDll(string Nome)
		{
			return Nome.Substring(0,Nome.Length-3) + ".dll";
		}

		/// <summary>
		/// Parser states: 0 needs the "[VELRAZO IFS_FRAMEWORK]" header; 10 looks for
		/// "&lt;name&gt;=count"; 15 needs "#HELPSECTION=n"; 18 takes n help lines; 20 parses one
		/// function line, then goes back to 15 until count functions are read. Blank lines and ';'
		/// comments are skipped in every state. Returns false at end of file, on a missing header
		/// or HELPSECTION, or on a function line with fewer than four tokens.
		/// </summary>
		protected bool LoadGenericFunz(string NomeFunz,int Index)
		{
			string Temp,NomeCls;
			string [] Statt;
			int NumFunz=0,NParam,HelpSection;
			int Pass=0,Func=0,HelpCounter=0;
			HelpSection=0;

			if(!File.Exists(_cfg.FrameworkData.FunctionFile))
				return(false);
			
			// Example: for instance "Gen" it matches a line such as "<Gen>=3", giving three Fnz
			// slots.
			NomeCls = "<" + NomeFunz + ">=";

			TextReader Fz = File.OpenText(_cfg.FrameworkData.FunctionFile);
			while(true)
			{
				Temp = Fz.ReadLine();
				if(Temp==null)				// Fine file
				{
					Fz.Close();
					return false;
				}
				Temp = Temp.Trim();
				// This skip happens before the switch, so help lines themselves cannot be empty or
				// start with ';'.
				if(Temp.Length==0 || Temp[0]==';') 
					continue;

				switch(Pass)
				{
					// Only the first meaningful line is checked for the header; anything else
					// there ends the parse with false.
					case 0:
						if(Temp.IndexOf("[VELRAZO IFS_FRAMEWORK]")==-1)
						{
							Fz.Close();
							return false;
						}
						Pass = 10;
						continue;
					// Lines before the matching "<name>=" line, including other instances'
					// sections, are passed over.
					case 10:
						if(Temp.IndexOf(NomeCls) != -1)
						{
							Temp = Temp.Replace(NomeCls," ").Trim();
							NumFunz = int.Parse(Temp);
							GenericClass[Index].Function = new Fnz[NumFunz];
							Pass = 15;
						}
						continue;
					case 15:
						if(Temp.IndexOf("#HELPSECTION=") == -1)
						{
							Fz.Close();
							return false;
						}
						Temp = Temp.Replace("#HELPSECTION="," ").Trim();
						HelpSection = int.Parse(Temp);
						// With a count of 0 the function line comes next; otherwise the help array
						// is sized and that many following lines are stored as they are.
						if(HelpSection == 0)
						{
							Pass = 20;
							continue;
						}
						else							// Ci sono delle linee di Help
						{
							GenericClass[Index].Function[Func].Help = new string[HelpSection];
							HelpCounter=0;
							Pass = 18;
							continue;
						}

					// Help lines are later written as-is, one per line, before the generated
					// method signature.
					case 18:						// Lettura Help
						GenericClass[Index].Function[Func].Help[HelpCounter] = Temp;
						if(++HelpCounter==HelpSection)
							Pass=20;
						continue;
					// Only state 20 leaves the switch to reach the function-line parsing below.
					case 20:
						break;
					default:
						continue;
				}

				// Controllo se ho passato il numero di funzioni che dovrebbero essere presenti
				// Funzione per funzione.
				
				Statt = Temp.Split(',');
				// Viene fatto un'ulteriore controllo sul numero
				// di token che devono esserci....
				if(Statt.Length<4)
				{
					Fz.Close();
					return false;
				}
				// Nome della funzione 
				GenericClass[Index].Function[Func].Nome = Statt[0];
				// Indirizzo della funzione
				// Se inizia con # vuol dire che non viene passato un
				// indirizzo fisso ma in questo caso vuol dire che
				// nel caricamento del file cmp viene ri-caricato
				// dal file pagina1.brk....
				if(Statt[1][0]!='#')
				{
					// A fixed address is kept as text and later pasted into the generated CallIfs
					// call.
					GenericClass[Index].Function[Func].Addr = Statt[1];
					GenericClass[Index].Function[Func].IsReAddr = false;
				}
				else
				{
					Statt[1] = Statt[1].Replace("#"," ").Trim();
					GenericClass[Index].Function[Func].Addr = Statt[1];
					GenericClass[Index].Function[Func].IsReAddr = true;
				}

				GenericClass[Index].Function[Func].ParRet = Statt[2];

				// Example: "Move,#200,Int32,2,Int16,pos,Double,v" gives Addr "200" with IsReAddr
				// true, return "Int32", and two parameters.
				NParam = int.Parse(Statt[3]);		// NParam serve a capire se bisogna cercare altri dati

				// Se non ci sono allora continua con la prossima chiamata..
				if(NParam == 0)
				{
					Func++;		// Funzione successiva
					if(Func == NumFunz)
					{
						Fz.Close();
						return true;
					}
					Pass=15;
					continue;
				}
				// Continua a cercare...i parametri..
				// Allocazione area indirizzi della funzione
				GenericClass[Index].Function[Func].TipoPar = new byte[NParam];
				GenericClass[Index].Function[Func].NomePar = new string[NParam];
				GenericClass[Index].Function[Func].NomeTipoPar = new string[NParam];
				int AddrTipo =0;
				for(int i=0;i<NParam;i++)
				{
					// Here the type comes before the name, and it has to be a .NET name such as
					// "Double", because this text is not passed through Normalize.
					if(Statt[4 + AddrTipo] != "Double")
					{
						GenericClass[Index].Function[Func].TipoPar[i]= 4;	// Tipo 4 byte
					}
					else
					{
						GenericClass[Index].Function[Func].TipoPar[i]= 6;	// Tipo 8 byte
					}
					GenericClass[Index].Function[Func].NomeTipoPar[i] = Statt[4 + AddrTipo];	// tipo
					GenericClass[Index].Function[Func].NomePar[i] = Statt[5 + AddrTipo];		// nome
					AddrTipo = AddrTipo + 2;
				}
		
				Func++;							// Funzione successiva
				if(Func == NumFunz)				// Esce quando accede alla fine del numero di funzione dichiarate
				{
					Fz.Close();
					return true;
				}
				Pass = 15;						// Rilegge la prossima riga per cui ritorno al passo 15
				continue;
			}
		}

		/// <summary>
		/// Finds the "[CLASSGENERIC_FUNCTION]=" line after the header and splits it into
		/// instance/type pairs. Example: "a,TA,b" gives (3+1)/2 = 2 entries, the second with
		/// TypeClasse null. Returns false when the file is missing, the first meaningful line is
		/// not the header, or the list line is not found.
		/// </summary>
		protected bool LoadGeneric()
		{
			
			if(!File.Exists(_cfg.FrameworkData.FunctionFile))
				return(false);
			int Pass=0;
			string Temp;
			string [] Statt;
			TextReader Fz = File.OpenText(_cfg.FrameworkData.FunctionFile);
			while(true)
			{
				Temp = Fz.ReadLine();
				if(Temp==null)				// Fine file
				{
					Fz.Close();
					return false;
				}
				Temp = Temp.Trim();
				if(Temp.Length==0 || Temp[0]==';') 
					continue;

				switch(Pass)
				{
					case 0:
						if(Temp.IndexOf("[VELRAZO IFS_FRAMEWORK]")==-1)
						{
							Fz.Close();
							return false;
						}
						Pass= 10;
						continue;
					// Lines that do not contain the list key fall out of the switch and the loop
					// reads the next one.
					case 10:
						if(Temp.IndexOf("[CLASSGENERIC_FUNCTION]=") != -1)
						{
							Temp = Temp.Replace("[CLASSGENERIC_FUNCTION]="," ").Trim();
							Statt = Temp.Split(',');
							if(Statt.Length == 0)
							{
								Fz.Close();
								return true;
							}
							// Rounding up keeps a slot for a last instance name that has no type
							// after it.
							GenericClass = new GnStr[(Statt.Length+1)/2];
							int j=0;
							for(int i=0;i < Statt.Length ;i+=2)
							{
								GenericClass[j].NomeIstanzia = Statt[i];
								if(i+1 < Statt.Length)
									GenericClass[j].TypeClasse = Statt[i+1];
								j++;
							}
							Fz.Close();
							return true;
						}
						break;
				}
			}
		}

		/// <summary>
		/// Writes one public field per exported structure: a single instance when Dimension is 1,
		/// otherwise an array of the nested type NgFramework._Name.
		/// </summary>
		protected void InsertPublicStruElsavia(TextWriter Cfg)
		{
			string Temp;
			for(int i=0;i<ListStruElsavia.Count;i++)
			{
				StruVarElsavia = (StruElsavia) ListStruElsavia[i];
				if(StruVarElsavia.Dimension==1)
				{
					Temp = "\t\t\tpublic NgFramework._" + StruVarElsavia.Nome + " " + StruVarElsavia.Nome + ";";
				}
				else
				{
					Temp = "\t\t\tpublic NgFramework._" + StruVarElsavia.Nome + "[] " + StruVarElsavia.Nome + ";";
				}
				Cfg.WriteLine(Temp);
			}
		}

		/// <summary>
		/// Writes one public field per generic variable class, typed by the nested class that
		/// InsertGenericVar generates.
		/// </summary>
		protected void InsertPublicGenericVarElsavia(TextWriter Cfg)
		{
			if(ArrayClass==null)
				return;
			string Temp;
			for(int i=0;i<ArrayClass.Length;i++)
			{
				Temp = "\t\t\tpublic NgFramework._" + ArrayClass[i] + " " + ArrayClass[i] + ";";
				Cfg.WriteLine(Temp);
			}
		}

		/// <summary>
		/// Writes one public field per exported function class, typed by the _Class type that
		/// AddFunc generates.
		/// </summary>
		protected void InsertPublicFuncElsavia(TextWriter Cfg)
		{
			if(ArrayClassFunc==null)
				return;
			string Temp;
			for(int i=0;i<ArrayClassFunc.Length;i++)
			{
				Temp = "\t\t\tpublic NgFramework._" + ArrayClassFunc[i] + " " + ArrayClassFunc[i] + ";";
				Cfg.WriteLine(Temp);
			}
		}

		/// <summary>
		/// Creates the structure instances. Dimension 1 gets base 0; otherwise an array is made,
		/// and instance n gets the base n*TotalByte. Example: Dimension 4 with TotalByte 32 gives
		/// bases 0, 32, 64 and 96.
		/// </summary>
		protected void AllocateStructElsavia(TextWriter Cfg)
		{
			string Temp;
			bool Int32=false;
			for(int i=0;i<ListStruElsavia.Count;i++)
			{
				StruVarElsavia = (StruElsavia) ListStruElsavia[i];
				if(StruVarElsavia.Dimension==1)
				{
					Temp = "\t\t\t" + StruVarElsavia.Nome + "= new NgFramework._" + StruVarElsavia.Nome + "(this,0);";
				}
				else
				{
					// The loop variable is declared only once, before the first array structure,
					// because a second declaration in the same generated block would not compile.
					if(!Int32)
					{
						Int32=true;
						Temp = "\t\t\tInt32 n;";
						Cfg.WriteLine(Temp);
					}
					Temp = "\t\t\t" + StruVarElsavia.Nome + "= new NgFramework._" + StruVarElsavia.Nome + "[" + StruVarElsavia.Dimension.ToString() + "];\r\n";
					Temp += "\t\t\tfor(n=0;n<" + StruVarElsavia.Dimension.ToString() + ";n++)\r\n";
					Temp += "\t\t\t\t" + StruVarElsavia.Nome + "[n] = new NgFramework._" + StruVarElsavia.Nome + "(this,n*" + StruVarElsavia.TotalByte.ToString() + ");";
				}
				Cfg.WriteLine(Temp);
			}
		}

		/// <summary>
		/// Creates one instance per generic variable class, passing the main class.
		/// </summary>
		protected void AllocateGenericVarElsavia(TextWriter Cfg)
		{
			if(ArrayClass==null)
				return;
			string Temp;
			for(int i=0;i<ArrayClass.Length;i++)
			{
				Temp = "\t\t\t" + ArrayClass[i] + "= new NgFramework._" + ArrayClass[i] + "(this);";
				Cfg.WriteLine(Temp);
			}
		}

		/// <summary>
		/// Creates one instance per exported function class, passing the main class.
		/// </summary>
		protected void AllocateFuncElsavia(TextWriter Cfg)
		{
			if(ArrayClassFunc == null)
				return;
			string Temp;
			for(int i=0;i<ArrayClassFunc.Length;i++)
			{
				Temp = "\t\t\t" + ArrayClassFunc[i] + "= new NgFramework._" + ArrayClassFunc[i] + "(this);";
				Cfg.WriteLine(Temp);
			}
		}

		/// <summary>
		/// Copies the template section by section. Each marker line ends a section and is not
		/// copied itself. The markers must appear in the order shown, because a missing one makes
		/// ReadLine return null. "[VELRAZO_NAME_CLASS]" is replaced on every copied line.
		/// </summary>
		protected void AddFunc()
		{
			// The output is created, and so emptied, before the template is opened; Build rejects
			// an output path equal to the template path for this reason.
			TextWriter Cfg = File.CreateText(_cfg.FrameworkData.SolutionName);
			TextReader ModelloClasse = File.OpenText(_cfg.FrameworkData.TemplateFile);

			//Fa una copia del file fino a quando non trova la riga da scrivere

			string Temp;
			while(true)
			{
				Temp = ModelloClasse.ReadLine();
				// ReadLine returns null if the template ends before the marker, and the Replace
				// call then throws.
				Temp = Temp.Replace("[VELRAZO_NAME_CLASS]",NomeClasse);
				if(Temp.Trim() == "// **** PX FRAMEWORK INSERT AUTOMATIC CODE DECLARATION STRUCT ELSAVIA ****")
					break;
				Cfg.WriteLine(Temp);
			}

			// **** PX FRAMEWORK INSERT AUTOMATIC CODE DECLARATION STRUCT ELSAVIA ****
			InsertPublicStruElsavia(Cfg);
			// ***************************
			InsertPublicGenericVarElsavia(Cfg);
			// ***************************
			InsertPublicFuncElsavia(Cfg);

			while(true)
			{
				Temp = ModelloClasse.ReadLine();
				Temp = Temp.Replace("[VELRAZO_NAME_CLASS]",NomeClasse);
				if(Temp.Trim() == "// **** PX FRAMEWORK INSERT AUTOMATIC CODE ALLOCATION STRUCT ELSAVIA ****")
					break;
				Cfg.WriteLine(Temp);
			}
			// **** PX FRAMEWORK INSERT AUTOMATIC CODE ALLOCATION STRUCT ELSAVIA ****
			AllocateStructElsavia(Cfg);
			// ***************************
			AllocateGenericVarElsavia(Cfg);
			// ***************************
			AllocateFuncElsavia(Cfg);


			while(true)			// Codice comune
			{
				Temp = ModelloClasse.ReadLine();
				Temp = Temp.Replace("[VELRAZO_NAME_CLASS]",NomeClasse);
				if(Temp.Trim() == "// **** PX FRAMEWORK INSERT AUTOMATIC DECLARATION CLASS ****")
					break;
				Cfg.WriteLine(Temp);
			}

			//**** PX FRAMEWORK INSERT AUTOMATIC DECLARATION CLASS ****
			if(GenericClass!=null)
			{
				// The instance fields go where the DECLARATION CLASS marker stood; template lines
				// up to the next marker follow them.
				for(int i=0;i<GenericClass.Length;i++)
				{
					Temp = "\t\tpublic " + GenericClass[i].TypeClasse + " " + GenericClass[i].NomeIstanzia + ";\r\n";
					Cfg.WriteLine(Temp);
				}
			}
			
			// **** PX FRAMEWORK INSERT AUTOMATIC ADDR VAR INTERPOLA ****
			while(true)			// Codice comune
			{
				// This marker ends the stretch of template that follows the generic class
				// declarations.
				Temp = ModelloClasse.ReadLine();
				Temp = Temp.Replace("[VELRAZO_NAME_CLASS]",NomeClasse);
				if(Temp.Trim() == "// **** PX FRAMEWORK INSERT AUTOMATIC ADDR VAR INTERPOLA ****")
					break;
				Cfg.WriteLine(Temp);
			}
			if(GenericClass!=null)
			{
				for(int i=0;i<GenericClass.Length;i++)
				{
					// The generated text refers to an identifier Cs, which has to exist at that
					// point of the template.
					Temp = "\t\t\t" + GenericClass[i].NomeIstanzia + "=new " + GenericClass[i].TypeClasse + "(Cs);\r\n";
					Cfg.WriteLine(Temp);
				}
			}
			// *** Codice fisso			
			while(true)
			{
				Temp = ModelloClasse.ReadLine();
				Temp = Temp.Replace("[VELRAZO_NAME_CLASS]",NomeClasse);
				if(Temp.Trim() == "// **** PX FRAMEWORK INSERT AUTOMATIC CODE CLASS GENERIC ****")
				{
					// The template is closed at this last marker, so any template text after it is
					// not copied.
					ModelloClasse.Close();
					break;
				}
				Cfg.WriteLine(Temp);
			}

			// ** Ora scrive il corpo delle funzioni
			string MyText;
			// Each generic class becomes a nested type with a constructor taking the main class,
			// plus one method per Fnz built by DiscrTypeFunc.
			if(GenericClass!=null)
			{
				for(int i=0;i<GenericClass.Length;i++)
				{
					Temp = "\tpublic class " + GenericClass[i].TypeClasse + "\r\n";
					Temp += "\t{\r\n";
					Temp += "\t\tprivate " + NomeClasse + " MainCsNg;\r\n";
					Temp += "\t\t//Ctor\r\n";
					Temp += "\t\tpublic " + GenericClass[i].TypeClasse + "(" + NomeClasse + " Cs)\r\n";
					Temp += "\t\t{\r\n";
					Temp += "\t\t\tMainCsNg = Cs;\r\n";
					Temp += "\t\t}\r\n";
					Cfg.WriteLine(Temp);
					for(int k=0;k<GenericClass[i].Function.Length;k++)
					{
						MyText= DiscrTypeFunc(GenericClass[i].Function[k]);
						Cfg.WriteLine(MyText);
					}
					Cfg.WriteLine("\t}");
				}
			}

			// One _Class type per exported function class; each function of that class is
			// converted into a Fnz and emitted the same way as a generic function.
			if(ArrayClassFunc!=null)
			{
				for(int i=0;i<ArrayClassFunc.Length;i++)
				{
					Temp = "\tpublic class _" + ArrayClassFunc[i] + "\r\n";
					Temp += "\t{\r\n";
					Temp += "\t\tprivate " + NomeClasse + " MainCsNg;\r\n";
					Temp += "\t\t//Ctor\r\n";
					Temp += "\t\tpublic _" + ArrayClassFunc[i] + "(" + NomeClasse + " Cs)\r\n";
					Temp += "\t\t{\r\n";
					Temp += "\t\t\tMainCsNg = Cs;\r\n";
					Temp += "\t\t}\r\n";
					Cfg.WriteLine(Temp);
					Fnz Function;
					for(int j=0;j<ExportFunction.Count;j++)
					{
						ExportF = (ExpF)ExportFunction[j];
						if(ExportF.Class == ArrayClassFunc[i])
						{
							// The address from pagina1.brk, or 0 when none was found, written as
							// decimal text into the generated call.
							Function.Addr = ExportF.Addr.ToString();
							Function.Help = null;
							Function.IsReAddr = false;
							Function.Nome = ExportF.Nome;
							Function.NomePar = ExportF.NomiPar;
							Function.NomeTipoPar = ExportF.TipiPar;
							Function.ParRet = ExportF.ParRit;
							if(ExportF.NomiPar!=null)
							{
								// The type codes follow the normalized type names: "Double" gives
								// 6 and any other name gives 4, as in LoadGenericFunz.
								Function.TipoPar = new byte[ExportF.NomiPar.Length];
								for(int t=0;t<ExportF.NomiPar.Length;t++)
								{
									if(ExportF.TipiPar[t]!="Double")
										Function.TipoPar[t]=4;
									else
										Function.TipoPar[t]=6;
								}								
							}
							else
							{
								Function.TipoPar = null;
							}
							MyText= DiscrTypeFunc(Function);
							Cfg.WriteLine(MyText);
						}
					}
					Cfg.WriteLine("\t}");
				}
			}

			// ** System_Var 
			InsertSystemVar(Cfg);
			// *** Struttura

			for(int i=0;i<ListStruElsavia.Count ;i++)
			{
				StruVarElsavia = (StruElsavia) ListStruElsavia[i];
				// InsertStru reads VarSystem, so the field is pointed at each structure's members;
				// from here on it no longer holds the system variables.
				VarSystem = StruVarElsavia.StruVar;
				InsertStru(Cfg,StruVarElsavia.Nome,StruVarElsavia.TotalByte * i);//Per le struttura prendo se è un array
			}
			// LockSystem e generiche variabili
			if(ArrayClass!=null)
			{
				// Generic variable classes come last, each collecting the variables exported under
				// that class name.
				for(int i=0;i<ArrayClass.Length;i++)
				{	
					InsertGenericVar(Cfg,ArrayClass[i]);
				}
			}

			//**** CHIUSURA CLASSE ****
			Cfg.WriteLine("}");
			// The single '}' written just above closes the block left open at the last template
			// marker.
			Cfg.Close();
		}

		/// <summary>
		/// Writes nested class _Name whose constructor stores its Index argument as BaseAddr, and a
		/// GetAddr method plus a property or PropParam indexer for each member in VarSystem. Member
		/// addresses already include the area base, and BaseAddr adds the instance offset at run
		/// time.
		/// </summary>
		protected void InsertStru(TextWriter Cfg,string NomeStru,int BaseAddr)
		{
			string Temp,NomeInt,Classe;
			int Interno;
			Temp = "\tpublic class _" + NomeStru + "\r\n";
			Temp += "\t{\r\n";
			Temp += "\t\tprivate " + NomeClasse + " MainCsNg;\r\n";
			Temp += "\t\tprivate Int32 BaseAddr;\r\n";
			// Creo le variabili che mi serviranno se ci sono array...
			Interno = ClassProg;
			// Array members get a private PropParam field and a constructor line that passes the
			// structure itself, so the indexer can read MyStru.BaseAddr.
			NomeInt = "";
			for(int i=0;i<VarSystem.Count;i++)
			{
				StruSystemVar = (Vsystem)VarSystem[i];//cast
				if(StruSystemVar.Dimension>1)
				{
					Classe = "PropParam" + ClassProg.ToString();
					Temp += "\t\tprivate " + Classe + " m" + StruSystemVar.Nome + ";\r\n";
					NomeInt += "\t\t\tm" + StruSystemVar.Nome + " = new " + Classe + "(MainCsNg,this);\r\n";
					ClassProg++;
				}
			}
			// Restored so that CreaArrayBase below hands out the same numbers the field
			// declarations used.
			ClassProg=Interno;
			// FINE
			Temp += "\t\t//Ctor\r\n";
			Temp += "\t\tpublic _" + NomeStru + "(" + NomeClasse + " Cs,Int32 Index)\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tMainCsNg = Cs;\r\n";
			Temp += "\t\t\tBaseAddr = Index;\r\n";
			if(NomeInt != "")
			{
				Temp += NomeInt;
			}
			Temp += "\t\t}\r\n";
			Cfg.WriteLine(Temp);
			for(int i=0;i<VarSystem.Count;i++)
			{
				StruSystemVar = (Vsystem)VarSystem[i];//cast
				// Example: a member at address 4100 in instance 2 of a 32-byte structure gives
				// 4100 + 64 = 4164 at run time.
				Temp = "\t\tpublic Int32 GetAddr" + StruSystemVar.Nome + "()\r\n";
				Temp += "\t\t{\r\n";
				// The field address is relative to the instance. BaseAddr comes from the
				// constructor Index, which AllocateStructElsavia sets to n*TotalByte.
				Temp += "\t\t\treturn  " + StruSystemVar.Addr.ToString() + "+BaseAddr;\r\n";
				Temp += "\t\t}\r\n";
				Cfg.WriteLine(Temp);
				// Members with more than one element get an indexer class; single members get a
				// plain property.
				if(StruSystemVar.Dimension>1)
				{
					Temp = CreaArrayBase(StruSystemVar.Type,StruSystemVar.Addr,StruSystemVar.Nome,NomeStru);
				}
				else
				{
					Temp = CreaGetSetBase(StruSystemVar.Type,StruSystemVar.Addr,StruSystemVar.Nome);
				}	
				Cfg.WriteLine(Temp);
			}
			Temp = "\t}\r\n";
			Cfg.WriteLine(Temp);
		}


		/// <summary>
		/// Writes nested class _Class holding only the generic variables whose ClassName equals
		/// Class, with absolute addresses and no base offset. Array variables get PropParam fields
		/// created in the constructor.
		/// </summary>
		protected void InsertGenericVar(TextWriter Cfg,string  Class)
		{
			string Temp,NomeInt,Classe;
			int Interno;
			Temp = "\tpublic class _" + Class + "\r\n";
			Temp += "\t{\r\n";
			Temp += "\t\tprivate " + NomeClasse + " MainCsNg;\r\n";
			
			NomeInt = "";
			if(ArrayClass != null)
			{
				Interno = ClassProg;
				for(int i=0;i<ArrayGenericVar.Count;i++)
				{
					GenericVar = (Vsystem)ArrayGenericVar[i];	//Caso di array e struttura
					// Only array variables of this class take a number here, matching the
					// CreaArray calls below, which skip the other classes.
					if(GenericVar.Dimension>1 && GenericVar.ClassName==Class)
					{
						Classe = "PropParam" + ClassProg.ToString();
						Temp += "\t\tprivate " + Classe + " m" + GenericVar.Nome + ";\r\n";
						NomeInt += "\t\t\tm" + GenericVar.Nome + " = new " + Classe + "(MainCsNg);\r\n";
						ClassProg++;
					}
				}
				ClassProg=Interno;
			}
			Temp += "\t\t//Ctor\r\n";
			Temp += "\t\tpublic _" + Class + "(" + NomeClasse + " Cs)\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tMainCsNg = Cs;\r\n";
			if(NomeInt != "")
			{
				Temp += NomeInt;
			}

			Temp += "\t\t}\r\n";
			Cfg.WriteLine(Temp);
			for(int i=0;i<ArrayGenericVar.Count;i++)
			{
				GenericVar = (Vsystem)ArrayGenericVar[i];		//Caso Array - Struttura
				// Variables of other classes are skipped, so each variable appears in exactly one
				// generated class.
				if(GenericVar.ClassName!=Class)
					continue;
				Temp = "\t\tpublic Int32 GetAddr" + GenericVar.Nome + "()\r\n";
				Temp += "\t\t{\r\n";
				Temp += "\t\t\treturn  " + GenericVar.Addr.ToString() + ";\r\n";
				Temp += "\t\t}\r\n";
				Cfg.WriteLine(Temp);
				if(GenericVar.Dimension>1)
				{
					Temp = CreaArray(GenericVar.Type,GenericVar.Addr,GenericVar.Nome);
				}
				else
				{
					Temp = CreaGetSet(GenericVar.Type,GenericVar.Addr,GenericVar.Nome);
				}	
				Cfg.WriteLine(Temp);
			}

			Temp = "\t}\r\n";
			Cfg.WriteLine(Temp);
		}

		protected void InsertSystemVar(TextWriter Cfg)
		{
			string Temp,NomeInt,Classe;
			int Interno;
			Temp = "\tpublic class _System_Var\r\n";
			Temp += "\t{\r\n";
			Temp += "\t\tprivate " + NomeClasse + " MainCsNg;\r\n";
			/* Ora cerco per gli array.....*/
			Interno = ClassProg;
			NomeInt = "";
			// Same counter save and restore as in InsertStru, but the PropParam constructor here
			// takes only the main class.
			for(int i=0;i<VarSystem.Count ;i++)
			{
				StruSystemVar = (Vsystem)VarSystem[i];//cast
				if(StruSystemVar.Dimension>1)
				{
					Classe = "PropParam" + ClassProg.ToString();
					Temp += "\t\tprivate " + Classe + " m" + StruSystemVar.Nome + ";\r\n";
					NomeInt += "\t\t\tm" + StruSystemVar.Nome + " = new " + Classe + "(MainCsNg);\r\n";
					ClassProg++;
				}
			}
			ClassProg=Interno;

			// Fine
			Temp += "\t\t//Ctor\r\n";
			Temp += "\t\tpublic _System_Var(" + NomeClasse + " Cs)\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tMainCsNg = Cs;\r\n";
			if(NomeInt != "")
			{
				Temp += NomeInt;
			}
			Temp += "\t\t}\r\n";
			Cfg.WriteLine(Temp);
			// Each system variable gets a GetAddr method with its absolute address, then a
			// property or an indexer class.
			for(int i=0;i<VarSystem.Count ;i++)
			{
				StruSystemVar = (Vsystem)VarSystem[i];//cast
				Temp = "\t\tpublic Int32 GetAddr" + StruSystemVar.Nome + "()\r\n";
				Temp += "\t\t{\r\n";
				Temp += "\t\t\treturn  " + StruSystemVar.Addr.ToString() + ";\r\n";
				Temp += "\t\t}\r\n";
				Cfg.WriteLine(Temp);
				if(StruSystemVar.Dimension>1)
				{
					Temp = CreaArray(StruSystemVar.Type,StruSystemVar.Addr,StruSystemVar.Nome);
				}
				else
				{
					Temp = CreaGetSet(StruSystemVar.Type,StruSystemVar.Addr,StruSystemVar.Nome);
				}	
				Cfg.WriteLine(Temp);
			}
			Temp = "\t}\r\n";
			Cfg.WriteLine(Temp);
		}

		/// <summary>
		/// Builds a property whose get and set call the main class's typed read and write with
		/// "address+BaseAddr". Example: ("INT", 4100, "Speed") gives an Int16 property with
		/// ReadInt16(4100+BaseAddr) and WriteInt16(4100+BaseAddr,value). Any other type name leaves
		/// Tipo as given and Get and Set empty.
		/// </summary>
		protected string CreaGetSetBase(string Tipo,int AddrBase,string Nome)
		{
			string Temp;
			string Get,Set;
			Get = Set = "";
			if(Tipo == "CHAR")
			{
				Tipo = "SByte";
				Get = "MainCsNg.ReadSbyte(" + AddrBase.ToString() + "+BaseAddr);";
				Set = "MainCsNg.WriteSbyte(" + AddrBase.ToString() + "+BaseAddr";
			}
			if(Tipo == "UCHAR")
			{
				Tipo = "Byte";
				Get = "MainCsNg.ReadByte(" + AddrBase.ToString() + "+BaseAddr);";
				Set = "MainCsNg.WriteByte(" + AddrBase.ToString() + "+BaseAddr";
			}
			if(Tipo == "INT")
			{
				Tipo = "Int16";
				Get = "MainCsNg.ReadInt16(" + AddrBase.ToString() + "+BaseAddr);";
				Set = "MainCsNg.WriteInt16(" + AddrBase.ToString() + "+BaseAddr";
			}
			if(Tipo == "UINT")
			{
				Tipo = "UInt16";
				Get = "MainCsNg.ReadUint16(" + AddrBase.ToString() + "+BaseAddr);";
				Set = "MainCsNg.WriteUint16(" + AddrBase.ToString() + "+BaseAddr";
			}
			if(Tipo == "LONG")
			{
				Tipo = "Int32";
				Get = "MainCsNg.ReadInt32(" + AddrBase.ToString() + "+BaseAddr);";
				Set = "MainCsNg.WriteInt32(" + AddrBase.ToString() + "+BaseAddr";
			}
			if(Tipo == "FLOAT")
			{
				Tipo = "Double";
				Get = "MainCsNg.ReadDouble(" + AddrBase.ToString() + "+BaseAddr);";
				Set = "MainCsNg.WriteDouble(" + AddrBase.ToString() + "+BaseAddr";
			}
			Temp =  "\t\t//Standard property Let Set definition\r\n";
			Temp += "\t\tpublic " + Tipo  + " " + Nome + "\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tget { return  " + Get + "}\r\n";
			// The Set text ends without its closing parenthesis, so ",value);" completes the write
			// call here.
			Temp += "\t\t\tset { " + Set + ",value);}\r\n";
			Temp += "\t\t}\r\n";
			return(Temp);
		}

		/// <summary>
		/// Same as CreaGetSetBase, but the address is the absolute value alone, with no BaseAddr.
		/// </summary>
		protected string CreaGetSet(string Tipo,int AddrBase,string Nome)
		{
			string Temp;
			string Get,Set;
			Get = Set = "";
			if(Tipo == "CHAR")
			{
				Tipo = "SByte";
				Get = "MainCsNg.ReadSbyte(" + AddrBase.ToString() + ");";
				Set = "MainCsNg.WriteSbyte(" + AddrBase.ToString();
			}
			if(Tipo == "UCHAR")
			{
				Tipo = "Byte";
				Get = "MainCsNg.ReadByte(" + AddrBase.ToString() + ");";
				Set = "MainCsNg.WriteByte(" + AddrBase.ToString();
			}
			if(Tipo == "INT")
			{
				Tipo = "Int16";
				Get = "MainCsNg.ReadInt16(" + AddrBase.ToString() + ");";
				Set = "MainCsNg.WriteInt16(" + AddrBase.ToString();
			}
			if(Tipo == "UINT")
			{
				Tipo = "UInt16";
				Get = "MainCsNg.ReadUint16(" + AddrBase.ToString() + ");";
				Set = "MainCsNg.WriteUint16(" + AddrBase.ToString();
			}
			if(Tipo == "LONG")
			{
				Tipo = "Int32";
				Get = "MainCsNg.ReadInt32(" + AddrBase.ToString() + ");";
				Set = "MainCsNg.WriteInt32(" + AddrBase.ToString();
			}
			if(Tipo == "FLOAT")
			{
				Tipo = "Double";
				Get = "MainCsNg.ReadDouble(" + AddrBase.ToString() + ");";
				Set = "MainCsNg.WriteDouble(" + AddrBase.ToString();
			}
			Temp =  "\t\t//Standard property Let Set definition\r\n";
			Temp += "\t\tpublic " + Tipo  + " " + Nome + "\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tget { return  " + Get + "}\r\n";
			Temp += "\t\t\tset { " + Set + ",value);}\r\n";
			Temp += "\t\t}\r\n";
			return(Temp);
		}

		/// <summary>
		/// Builds a nested PropParam class with an indexer whose element address is AddrBase +
		/// index*size + MyStru.BaseAddr, with sizes 1 (CHAR, UCHAR), 2 (INT, UINT), 4 (LONG) and 8
		/// (FLOAT). Example: LONG at 200, index 3, BaseAddr 64 gives 200 + 12 + 64 = 276. A
		/// property exposes the field m&lt;Nome&gt; set up in the structure's constructor.
		/// </summary>
		protected string CreaArrayBase(string Tipo,int AddrBase,string Nome,string NomeStru)	
		{
			string Temp;
			string Temp2;
			string Classe = "PropParam" + ClassProg.ToString();
			Temp =  "\t\t//Array property Let Set definition\r\n";
			Temp += "\t\tpublic class " + Classe + "\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tprivate " + NomeClasse + " MainCsNg;\r\n";
			Temp += "\t\t\tprivate _" + NomeStru + " MyStru;\r\n";

			Temp += "\t\t\t//Ctor\r\n";
			Temp += "\t\t\tpublic " + Classe + "(" + NomeClasse + " Cs,_" + NomeStru + " Mstru)\r\n";	
			Temp += "\t\t\t{\r\n";
			Temp += "\t\t\t\tMainCsNg = Cs;\r\n";
			Temp += "\t\t\t\tMyStru = Mstru;\r\n";
			Temp += "\t\t\t}\r\n";

			string Get,Set;
			Get = Set = "";
			if(Tipo == "CHAR")
			{
				Tipo = "SByte";
				Get = "MainCsNg.ReadSbyte(" + AddrBase.ToString() + "+index+MyStru.BaseAddr);";
				Set = "MainCsNg.WriteSbyte(" + AddrBase.ToString() + "+index+MyStru.BaseAddr";
			}
			if(Tipo == "UCHAR")
			{
				Tipo = "Byte";
				Get = "MainCsNg.ReadByte(" + AddrBase.ToString() + "+index+MyStru.BaseAddr);";
				Set = "MainCsNg.WriteByte(" + AddrBase.ToString() + "+index+MyStru.BaseAddr";
			}
			if(Tipo == "INT")
			{
				Tipo = "Int16";
				Get = "MainCsNg.ReadInt16(" + AddrBase.ToString() + "+(index*2)+MyStru.BaseAddr);";
				Set = "MainCsNg.WriteInt16(" + AddrBase.ToString() + "+(index*2)+MyStru.BaseAddr";
			}
			if(Tipo == "UINT")
			{
				Tipo = "UInt16";
				Get = "MainCsNg.ReadUint16(" + AddrBase.ToString() + "+(index*2)+MyStru.BaseAddr);";
				Set = "MainCsNg.WriteUint16(" + AddrBase.ToString() + "+(index*2)+MyStru.BaseAddr";
			}
			if(Tipo == "LONG")
			{
				Tipo = "Int32";
				Get = "MainCsNg.ReadInt32(" + AddrBase.ToString() + "+(index*4)+MyStru.BaseAddr);";
				Set = "MainCsNg.WriteInt32(" + AddrBase.ToString() + "+(index*4)+MyStru.BaseAddr";
			}
			if(Tipo == "FLOAT")
			{
				Tipo = "Double";
				Get = "MainCsNg.ReadDouble(" + AddrBase.ToString() + "+(index*8)+MyStru.BaseAddr);";
				Set = "MainCsNg.WriteDouble(" + AddrBase.ToString() + "+(index*8)+MyStru.BaseAddr";
			}
			Temp += "\t\t\tpublic " + Tipo + " this[int index]\r\n";
			Temp += "\t\t\t{\r\n";
			Temp += "\t\t\t\tget { return  " + Get + "}\r\n";
			Temp += "\t\t\t\tset { " + Set + ",value);}\r\n";
			Temp += "\t\t\t}\r\n";
			Temp += "\t\t}\r\n";

			Temp2 =  "\t\tpublic " + Classe + " " + Nome + "\r\n";
			Temp2 += "\t\t{\r\n";
			Temp2 += "\t\t\tget { return  m" + Nome + ";}\r\n";
			Temp2 += "\t\t\tset { m" + Nome + "=value;}\r\n";
			Temp2 += "\t\t}\r\n";

			Temp = Temp + Temp2;
			// Advanced after use, matching the one increment per array member made in InsertStru.
			ClassProg++;
			return(Temp);
		}

		/// <summary>
		/// Like CreaArrayBase, but without a structure base: element address is AddrBase +
		/// index*size. Example: INT at 500 with index 2 reads 504.
		/// </summary>
		protected string CreaArray(string Tipo,int AddrBase,string Nome)	
		{
			string Temp;
			string Temp2;
			string Classe = "PropParam" + ClassProg.ToString();
			Temp =  "\t\t//Array property Let Set definition\r\n";
			Temp += "\t\tpublic class " + Classe + "\r\n";
			Temp += "\t\t{\r\n";
			Temp += "\t\t\tprivate " + NomeClasse + " MainCsNg;\r\n";

			Temp += "\t\t\t//Ctor\r\n";
			Temp += "\t\t\tpublic " + Classe + "(" + NomeClasse + " Cs)\r\n";	
			Temp += "\t\t\t{\r\n";
			Temp += "\t\t\t\tMainCsNg = Cs;\r\n";
			Temp += "\t\t\t}\r\n";

			string Get,Set;
			Get = Set = "";
			if(Tipo == "CHAR")
			{
				Tipo = "SByte";
				Get = "MainCsNg.ReadSbyte(" + AddrBase.ToString() + "+index);";
				Set = "MainCsNg.WriteSbyte(" + AddrBase.ToString() + "+index";
			}
			if(Tipo == "UCHAR")
			{
				Tipo = "Byte";
				Get = "MainCsNg.ReadByte(" + AddrBase.ToString() + "+index);";
				Set = "MainCsNg.WriteByte(" + AddrBase.ToString() + "+index";
			}
			if(Tipo == "INT")
			{
				Tipo = "Int16";
				Get = "MainCsNg.ReadInt16(" + AddrBase.ToString() + "+(index*2));";
				Set = "MainCsNg.WriteInt16(" + AddrBase.ToString() + "+(index*2)";
			}
			if(Tipo == "UINT")
			{
				Tipo = "UInt16";
				Get = "MainCsNg.ReadUint16(" + AddrBase.ToString() + "+(index*2));";
				Set = "MainCsNg.WriteUint16(" + AddrBase.ToString() + "+(index*2)";
			}
			if(Tipo == "LONG")
			{
				Tipo = "Int32";
				Get = "MainCsNg.ReadInt32(" + AddrBase.ToString() + "+(index*4));";
				Set = "MainCsNg.WriteInt32(" + AddrBase.ToString() + "+(index*4)";
			}
			if(Tipo == "FLOAT")
			{
				Tipo = "Double";
				Get = "MainCsNg.ReadDouble(" + AddrBase.ToString() + "+(index*8));";
				Set = "MainCsNg.WriteDouble(" + AddrBase.ToString() + "+(index*8)";
			}
			Temp += "\t\t\tpublic " + Tipo + " this[int index]\r\n";
			Temp += "\t\t\t{\r\n";
			Temp += "\t\t\t\tget { return  " + Get + "}\r\n";
			Temp += "\t\t\t\tset { " + Set + ",value);}\r\n";
			Temp += "\t\t\t}\r\n";
			Temp += "\t\t}\r\n";

			Temp2 =  "\t\tpublic " + Classe + " " + Nome + "\r\n";
			Temp2 += "\t\t{\r\n";
			Temp2 += "\t\t\tget { return  m" + Nome + ";}\r\n";
			Temp2 += "\t\t\tset { m" + Nome + "=value;}\r\n";
			Temp2 += "\t\t}\r\n";

			Temp = Temp + Temp2;
			ClassProg++;
			return(Temp);
		}

		/// <summary>
		/// Returns the text of one method: help lines, signature, byte buffers, a
		/// MainCsNg.CallIfs(address, returnSize, count, Param, TypeParam) call, and the decoding of
		/// the returned bytes. Without parameters both arrays are passed as null.
		/// </summary>
		protected string DiscrTypeFunc(Fnz Function)
		{
			string Temp="";
			byte Par;
			int NParam;
			if(Function.Help!=null)
			{
				for(int i=0;i<Function.Help.Length;i++)
				{
					Temp = Temp + "\t\t" + Function.Help[i] + "\r\n";
				}
			}
			Temp = Temp + "\t\tpublic " + Function.ParRet + " " + Function.Nome + "(";
			if(Function.NomePar==null)
			{
				Temp += ")\r\n";
			}
			else
			{
				for(int i=0;i<Function.NomePar.Length;i++)
				{
					if(i!=Function.NomePar.Length-1)
					{
						Temp = Temp + Function.NomeTipoPar[i] + " " + Function.NomePar[i] + ",";
					}
					else
					{
						Temp = Temp + Function.NomeTipoPar[i] + " " + Function.NomePar[i];
					}
				}
				Temp += ")\r\n";
			}
			Temp += "\t\t{\r\n";
			if(Function.ParRet!="void")
			{
				Temp = Temp + "\t\t\t" + Function.ParRet + " ValRet;\t\t//Return Value\r\n";
			}
			Temp +=  "\t\t\tByte[] RetVal;\t\t//Array Function Return Value\r\n";
			int ParSize=0;
			if(Function.NomePar!=null)
			{
				Temp +=  "\t\t\tByte[] _Temp1=new Byte[8];\t\t//Byte Array Type Param\r\n";
				Temp +=  "\t\t\tByte[] TypeParam;\t\t//Byte Array Type Param\r\n";
				Temp +=  "\t\t\tByte[] Param;\t\t//Byte Array Param\r\n";
				// The count is kept as a byte and passed to CallIfs as the parameter count.
				Par = (byte)Function.NomePar.Length;
				Temp = Temp + "\t\t\tTypeParam=new Byte[" + Par.ToString() + "];\t\t//Array Dimension\r\n";
				NParam = Par;
				// TypeParam is filled in reverse: the first parameter's code goes into the last
				// slot. Example: (Int16 a, Double b) gives TypeParam[1]=4 and TypeParam[0]=6.
				for(int i=0;i<Par;i++)
				{
					if(Function.TipoPar[i]==6)													// Calcolo quanti byte occorrono per la
					{																							
						ParSize+=8;						// trasmissione.....DOUBLE
					}
					else
					{
						ParSize+=Function.TipoPar[i];
					}
					Temp = Temp + "\t\t\tTypeParam[" + (NParam - 1).ToString() + "]=" + Function.TipoPar[i].ToString() + ";\t\t// Copy Format Value\r\n";
					NParam--;
				}
				// ParSize counts 4 bytes for each code-4 parameter and 8 for each Double, so
				// (Int16 a, Double b) gives 12.
				Temp = Temp + "\t\t\tParam=new Byte[" + ParSize.ToString() + "];\t\t//Array Dimension\r\n";
				// Param is also packed from the last parameter to the first, matching the reversed
				// TypeParam; in the example above b fills Param[0..7] and a fills Param[8..11].
				int ParCount = 0;int FlImpar = Par-1;
				for(int i=0;i<Par;i++)							// Il double usa _temp 1
				{
					// The eight bytes come from BitConverter.GetBytes in the order that method
					// returns them.
					if(Function.NomeTipoPar[FlImpar] == "Double")
					{
						Temp = Temp + "\t\t\t_Temp1=BitConverter.GetBytes(" + Function.NomePar[FlImpar] + ");\r\n";
						Temp = Temp + "\t\t\tParam[" + ParCount.ToString() + "]=_Temp1[0];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 1).ToString() + "]=_Temp1[1];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 2).ToString() + "]=_Temp1[2];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 3).ToString() + "]=_Temp1[3];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 4).ToString() + "]=_Temp1[4];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 5).ToString() + "]=_Temp1[5];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 6).ToString() + "]=_Temp1[6];\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 7).ToString() + "]=_Temp1[7];\r\n";
						
						FlImpar--;
						ParCount+=8;
					}
					else if(Function.NomeTipoPar[FlImpar] == "Int32")
					{
						// Int32 is split low byte first: for 0x01020304, Param gets 04, 03, 02,
						// 01.
						Temp = Temp + "\t\t\tParam[" + ParCount.ToString() + "]=(Byte)" + Function.NomePar[FlImpar] + ";\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 1).ToString() + "]=(Byte)("
						+ Function.NomePar[FlImpar] + ">>8);\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 2).ToString() + "]=(Byte)("
						+ Function.NomePar[FlImpar] + ">>16);\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 3).ToString() + "]=(Byte)("
						+ Function.NomePar[FlImpar] + ">>24);\r\n";
						FlImpar--;
						ParCount+=4;
					}
					else if(Function.NomeTipoPar[FlImpar] == "Byte")			
					{
						// Byte and SByte take one 4-byte slot: the value followed by three zero
						// bytes.
						Temp = Temp + "\t\t\tParam[" + ParCount.ToString() + "]=" + Function.NomePar[FlImpar] + ";\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 1).ToString() + "]=0;\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 2).ToString() + "]=0;\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 3).ToString() + "]=0;\r\n";
						FlImpar--;
						ParCount+=4;
					}
					else if(Function.NomeTipoPar[FlImpar] == "SByte")			
					{
						Temp = Temp + "\t\t\tParam[" + ParCount.ToString() + "]=(Byte)" + Function.NomePar[FlImpar] + ";\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 1).ToString() + "]=0;\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 2).ToString() + "]=0;\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 3).ToString() + "]=0;\r\n";
						FlImpar--;
						ParCount+=4;

					}
					else if((Function.NomeTipoPar[FlImpar] == "Int16") || 
						(Function.NomeTipoPar[FlImpar] == "UInt16"))
					{
						// 16-bit values fill two bytes low-first and pad with two zeros; the upper
						// bytes of a negative Int16 are not sign-extended.
						Temp = Temp + "\t\t\tParam[" + ParCount.ToString() + "]=(Byte)" + Function.NomePar[FlImpar] + ";\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 1).ToString() + "]=(Byte)("
						+ Function.NomePar[FlImpar] + ">>8);\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 2).ToString() + "]=0;\r\n";
						Temp = Temp + "\t\t\tParam[" + (ParCount + 3).ToString() + "]=0;\r\n";
						FlImpar--;
						ParCount+=4;
					}
				}
			}
			else
			{
				Par = 0;
			}
			// Return-size code passed to CallIfs: 0 for void, 1 for Byte/SByte, 2 for
			// Int16/UInt16, 4 for Int32, 8 for Double; any other return type leaves it 0, and no
			// decoding is emitted.
			byte Funz=0;
			switch(Function.ParRet)
			{
				case "void":
					Funz=0;
					break;
				case "Byte":
				case "SByte":
					Funz=1;
					break;
				case "Int16":
				case "UInt16":
					Funz=2;
					break;
				case "Int32":
					Funz=4;
					break;
				case "Double":
					Funz=8;
					break;
			}
			if(Par!=0)
			{
				Temp = Temp + "\t\t\tRetVal=MainCsNg.CallIfs(" + Function.Addr + "," + Funz.ToString()  + ","
					+ Par.ToString() + ",Param,TypeParam);\t\t //Call Function\r\n";
			}
			else
			{
				Temp = Temp + "\t\t\tRetVal=MainCsNg.CallIfs(" + Function.Addr + "," + Funz.ToString() + ","
					+ Par.ToString() + ",null,null);\t\t //Call Function\r\n";
			}
			// Returned bytes are read low byte first: for Int16, RetVal {0x34, 0x12} gives 0x1234.
			if (Funz>0)
			{
				switch(Function.ParRet)
				{
					case "Byte":
						Temp +=  "\t\t\tValRet=RetVal[0];\r\n";
						Temp +=	"\t\t\treturn(ValRet);\r\n";
						break;
					case "SByte":
						Temp +=  "\t\t\tValRet=(SByte)RetVal[0];\r\n";
						Temp +=	"\t\t\treturn(ValRet);\r\n";
						break;
					case "Int16":
						Temp +=  "\t\t\tValRet=RetVal[1];\r\n";
						Temp +=  "\t\t\tValRet=(Int16)(ValRet<<8);\r\n";
						Temp +=  "\t\t\tValRet+=RetVal[0];\r\n";
						Temp +=	"\t\t\treturn(ValRet);\r\n";
						break;
					case "UInt16":
						Temp +=  "\t\t\tValRet=RetVal[1];\r\n";
						Temp +=  "\t\t\tValRet=(UInt16)(ValRet<<8);\r\n";
						Temp +=  "\t\t\tValRet+=RetVal[0];\r\n";
						Temp +=	"\t\t\treturn(ValRet);\r\n";
						break;
					case "Int32":
						// Int32 is rebuilt from RetVal[3] down to RetVal[0], shifting 8 bits
						// between bytes.
						Temp +=  "\t\t\tValRet=RetVal[3];\r\n";
						Temp +=  "\t\t\tValRet=(Int32)(ValRet<<8);\r\n";
						Temp +=  "\t\t\tValRet+=RetVal[2];\r\n";
						Temp +=  "\t\t\tValRet=(Int32)(ValRet<<8);\r\n";
						Temp +=  "\t\t\tValRet+=RetVal[1];\r\n";
						Temp +=  "\t\t\tValRet=(Int32)(ValRet<<8);\r\n";
						Temp +=  "\t\t\tValRet+=RetVal[0];\r\n";
						Temp +=  "\t\t\treturn(ValRet);\r\n";
						break;
					// A Double return raises a build failure event naming the function; no return
					// decoding is added.
					case "Double":
						RaiseBuildExportFailed(new BuildEventArgs("Impossile ritornare un Float dalla funzione : " + Function.Nome 
							+ "\nI tipi ammessi sono VOID e LONG.."));
						break;
				}
			}
			Temp +=	"\t\t}\r\n";
			return(Temp);
		}
		#endregion
	}
}
