/*
 * Turns textual references into ELSAVIAReference objects that name a file, a document inside it
 * and a location. The two SplitPath overloads cut a name at its last '$' into a file name and a
 * document name. When the file name carries the page extension, they mark the reference as a page
 * and, if a project is given, look the page up through its pages manager. CreateFromErrorMessage
 * finds a reference inside message text with three regular expressions, hands the part before ':'
 * to SplitPath and the part after it to the location parser. CreateFromPOU builds a code reference
 * from a program unit.
 */
namespace LORDEZO.Core {
	using System;
	using System.Text.RegularExpressions;
	using LORDEZO.Core.Project;
	using ValmeTix.Data;

	/// <summary>
	/// ELSAVIAPathObjectSplitter 的摘要说明。
	/// </summary>
	public static class ELSAVIAPathObjectSplitter {

		/// <summary>
		/// Prefix of project-level names: SplitPath strips it from page file names and
		/// CreateFromPOU prepends it.
		/// </summary>
		public const string ProjectRef = "Project.";

		public const string PageExtension = ".$page$";
		public const string MainExtension = ".$main$";
		public const string TaskPlcExtension = ".$taskplc$";
		public const string TaskTimeExtension = ".$tasktime$";
		public const string VarsExtension = ".$vars$";
		public const string POUVTBExtension = ".$elsavia$";
		public const string POULadderExtension = ".$ld$";
		public const string CustomObjectEditorExtension = ".$objedit$";

		/// <summary>
		/// Built by Init on the first CreateFromErrorMessage call; in each pattern an unescaped '.'
		/// matches any character.
		/// </summary>
		private static Regex _matchTask;
		private static Regex _matchMainPageText;
		private static Regex _matchMainPageGraph;

		private static void Init() {
			_matchTask = new Regex(@"(\w*.\$\w*.\$.\w*:\w*)", RegexOptions.Compiled);
			_matchMainPageGraph 	= new Regex(@"(\w*.\w*.\$\w*.\$:(\w*,)*(\w*))", RegexOptions.Compiled);
			_matchMainPageText		= new Regex(@"(\w*.\w*.\$\w*.\$:\w*)", RegexOptions.Compiled);
		}

		/// <summary>
		/// 解释具有类似于“Project”格式的引用，该引用由Provider发出 参考。将结果信息传递到引用的文件名和文档名中。
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public static ELSAVIAReference SplitPath(ELSAVIAReference src, ELSAVIAProjectManager prj) {
			if (src == null) {
				return null;
			}

			if (string.IsNullOrEmpty(src.FileName)) {
				return null;
			}

			// CANopen references come back as an unchanged copy, with no splitting.
			if (src.FileName == ELSAVIADocumentNames.ProjectCANOpen) {
				return src.Clone();
			}

			ELSAVIAReference vr = src.Clone();
			int indx;
			// Everything up to and including the last '$' becomes the file name. The document name
			// starts two characters later, skipping the one separator after '$'. It is set only
			// when at least two characters follow the '$', so a single trailing character leaves
			// the cloned DocName in place. Example: "Project.Main.$page$.Doc" gives file
			// "Project.Main.$page$" and document "Doc".
			indx = src.FileName.LastIndexOf('$');
			if (indx < 0) {
				return null;
			}

			vr.FileName = src.FileName.Substring(0, indx + 1);
			if (indx < src.FileName.Length - 2) {
				vr.DocName = src.FileName.Substring(indx + 2);
			}

			// indx > 0 requires some name before the page extension. In the example, pageName is
			// "Project.Main". The file name loses its prefix and becomes "Main.$page$", and the
			// document name is cleared. pageName then drops everything up to its first '.' and
			// becomes "Main" for FindPage.
			indx = vr.FileName.IndexOf(PageExtension);
			if (indx > 0) {
				string pageName = vr.FileName.Substring(0, indx);
				if (vr.FileName.IndexOf(ProjectRef) == 0) {
					vr.FileName = vr.FileName.Substring(ProjectRef.Length);
					vr.DocName = string.Empty;
				}

				indx = pageName.IndexOf('.');
				if (indx >= 0) {
					pageName = pageName.Substring(indx + 1);
				}

				vr.ReferenceObjectType = ReferenceObjectType.rotPAGE;
				// Without a project the reference is still typed as a page, but Tag keeps the
				// value cloned from src.
				if (prj != null) {
					vr.Tag = prj.PagesManager.FindPage(pageName);
				}
			}

			return vr;
		}

		/// <summary>
		/// 解释具有类似于“Project”格式的引用，该引用由Provider发出 参考。将结果信息传递到引用的文件名和文档名中。
		/// </summary>
		/// <param name="src"></param>
		/// <returns></returns>
		public static ELSAVIAReference SplitPath(string src, ELSAVIAProjectManager prj) {
			if (string.IsNullOrEmpty(src)) {
				return null;
			}
			int indx;
			indx = src.LastIndexOf('$');
			if (indx < 0) {
				return null;
			}

			// Unlike the other overload, this builds a fresh reference rather than a clone of an
			// existing one.
			ELSAVIAReference vr = new ELSAVIAReference();
			vr.FileName = src.Substring(0, indx + 1);
			// With more than one '.', the document name is everything after the first '.';
			// otherwise it repeats the file name. For example, "Main.$page$" has a single '.', so
			// DocName is "Main.$page$".
			indx = src.IndexOf(".");
			int lastIndx = src.LastIndexOf(".");

			if (indx != lastIndx) {
				vr.DocName = src.Substring(indx + 1);
			} else {
				vr.DocName = vr.FileName;
			}

			indx = vr.FileName.IndexOf(PageExtension);
			if (indx > 0) {
				// Here the page name keeps any "Project." prefix; for "Main.$page$", FindPage gets
				// "Main".
				string pageName = vr.FileName.Substring(0, indx);
				vr.ReferenceObjectType = ReferenceObjectType.rotPAGE;
				if (prj != null) {
					vr.Tag = prj.PagesManager.FindPage(pageName);
				}
			}
			return vr;
		}

		/// <summary>
		/// 分析来自编译器的错误消息，以构建限定方法的项目引用
		/// /'任务BrakeControl' /'Call_FaultsELSAVIA'/Section 0: (@"C:\svn_ws\LORDEZO Lavoro\AddIn32\AddInExe\Includes\RackCanopen.$page$:$page$) Row(22):拒绝访问。 (Message截断)
		/// </summary>
		/// <param name="msg"></param>
		/// <returns></returns>
		public static ELSAVIAReference CreateFromErrorMessage(string msg, ELSAVIAProjectManager prj) {
			// Patterns are built on first use. Each call then tries the task pattern, then the
			// graphic page pattern, then the text page pattern, and returns null if none matches.
			if (_matchTask == null ||
				_matchMainPageText == null ||
				_matchMainPageGraph == null) {
				Init();
			}

			Regex r = _matchTask;
			/*'任务' 'TaskPlc'*/
			if (!r.IsMatch(msg)) {
				/*'页' 'MainPageGraph'*/
				r = _matchMainPageGraph;
				if (!r.IsMatch(msg)) {
					/*'页' 'MainPageText'*/
					r = _matchMainPageText;
					if (!r.IsMatch(msg)) {
						return null;
					}
				}
			}

			// Only the first match in msg is used. It is split at ':', the first piece goes to
			// SplitPath and the second to Parse with correctLine set, so a text row is stored one
			// lower. Example: a match "Main.$page$:22" gives the path "Main.$page$" and Row 21.
			MatchCollection mc = r.Matches(msg);
			Regex r1 = new Regex(":");
			if (!r1.IsMatch(mc[0].ToString())) {
				return null;
			}

			string a1 = mc[0].ToString();
			string[] a2 = r1.Split(a1);

			ELSAVIAReference vr = ELSAVIAPathObjectSplitter.SplitPath(a2[0], prj);
			vr.DocReference.Parse(a2[1], true);

			// Same page test and lookup as in SplitPath, applied to the same path text.
			int indx = a2[0].IndexOf(PageExtension);
			if (indx > 0) {
				string pageName = a2[0].Substring(0, indx);
				vr.ReferenceObjectType = ReferenceObjectType.rotPAGE;
				if (prj != null) {
					vr.Tag = prj.PagesManager.FindPage(pageName);
				}
			}

			return vr;
		}

        /// <summary>
        /// 根据POU对象构造ref对象
        /// </summary>
        /// <param name="pou"></param>
        /// <returns></returns>
        public static ELSAVIAReference CreateFromPOU(ValmeTixPOU pou, int line, int column) {
            if (pou == null) {
                return null;
            }
            ELSAVIAReference refer = new ELSAVIAReference();
            string ext = string.Empty;
            // Only ELSAVIA-sourced units get the ".$elsavia$" extension; others get "Project."
            // followed by the bare name.
            if (pou.SourceType == ValmeTixPOUSourceType.ELSAVIA) {
                ext = ELSAVIAPathObjectSplitter.POUVTBExtension;
            }

            refer.ReferenceType = ReferenceType.rtCODE;
            refer.FileName = ELSAVIAPathObjectSplitter.ProjectRef + pou.Name + ext;
            // The line is stored as given, without the one-lower correction that Parse applies.
            refer.DocReference.Row = line;
            refer.DocName = pou.Name;
            return refer;
        }
	}
}
