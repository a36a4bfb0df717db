/*
 * Reads the process command line for a project file and three switches: compile, skip key on error
 * and upload. ParseCmdLine must run first, because it creates the parser that GetHelp and the
 * switch properties read. It returns true only when the first positional parameter names an
 * existing file, which it then turns into a full path. Before parsing, every switch property
 * reports false.
 */
namespace LORDEZO.Core.Services {
	using System;
	using System.IO;
	using System.Text;
	using Velrazo.Core;


	/// <summary>
	/// 提供参数的命令行解释。它通过调用Promax.Core的CommandParser来识别开关和参数。
	/// </summary>
	public class ELSAVIACommandLineParser {
		#region Private Members
		private PxCommandLineParser parser = null;
		private string _prjFile = string.Empty;
		#endregion

		#region Methods
		public bool ParseCmdLine(string[] args) {
			// The parser reads Environment.CommandLine, not the args array.
			parser = new PxCommandLineParser(Environment.CommandLine);

			parser.AddSwitch("Compile", "-c",
				"Compile the project");
			parser.AddSwitch("SkipKeyOnError", "-sk",
				"Skip a key press on compile error");
			parser.AddSwitch("Upload", "-u", "Upload the generated code in the control");

			parser.Parse();

			if (parser.Parameters.Count > 0) {
				// The path is stored before the existence check, so after a false result
				// ProjectFile can still hold the unchecked text.
				_prjFile = parser.Parameters[0];
			}

			if (string.IsNullOrEmpty(_prjFile)) {
				return false;
			}

			if (!File.Exists(_prjFile)) {
				return false;
			}

			// The project's paths are combined from its folder, which must be a full path.
			_prjFile = Path.GetFullPath(_prjFile);
			return true;
		}

		/// <summary>
		/// 检索带有可用开关及其说明的帮助。
		/// </summary>
		/// <returns></returns>
		public string GetHelp() {
			// Throws if called before ParseCmdLine, because parser is still null then.
			StringBuilder sb = new StringBuilder();
			sb.AppendLine("Command line : ELSAVIA2Cl.exe <prj_file> [-c|-d]");
			sb.AppendLine("<prj_file>  - LORDEZO project file");
			sb.AppendLine("Availables switches:");
			foreach (var r in parser.AvailableSwitches) {
				sb.AppendFormat("{0} : {1}\n", r.Value, r.Description);
			}
			return sb.ToString();
		}
		#endregion

		#region Properties

		/// <summary>
		/// True when neither compile nor upload was requested, including before any parsing.
		/// </summary>
		public bool OnlyFile {
			get {
				return !CompilePrj && !UploadPrj;
			}
		}

		public string ProjectFile {
			get {
				return _prjFile;
			}
		}

		/// <summary>
		/// 获取一个值，该值指示编译程序切换是否在命令行上。
		/// </summary>
		public bool CompilePrj {
			get {
				if (parser == null) {
					return false;
				}

				// A switch counts as present when the parser's indexer returns something other
				// than null for its name.
				if (parser["Compile"] == null) {
					return false;
				}

				return true;
			}
		}

		public bool SkipKeyOnError {
			get {
				if (parser == null) {
					return false;
				}

				if (parser["SkipKeyOnError"] == null) {
					return false;
				}

				return true;
			}
		}

		public bool UploadPrj {
			get {
				if (parser == null) {
					return false;
				}

				if (parser["Upload"] == null) {
					return false;
				}

				return true;
			}
		}
		#endregion
	}
}
