/*
 * Data types that point at places in project documents. ELSAVIADocumentNames holds fixed
 * project-level names. ELSAVIAReference ties a file name and a document name to an
 * ELSAVIADocumentReference location, together with free-form tags and text.
 * ELSAVIAReferencesCollection prints a list of references. A location is either textual (a single
 * row) or graphic (a network id, a row and a column). Parse with correctLine set reads the same
 * text form that ToString writes.
 */
namespace LORDEZO.Core {
	using System;
	using System.Windows.Forms;
	using System.Text;

	#region reference name enum
	/// <summary>
	/// These are static fields, not constants, so they can be reassigned at run time; SplitPath
	/// compares ProjectCANOpen by string value.
	/// </summary>
	public static class ELSAVIADocumentNames {
		public static string ProjectSettings = "Project.$settings$";
		public static string ProjectVars = "Project.$var$";
		public static string ProjectStructs = "Project.$struct$";
		public static string ProjectHwcfg = "Project.$hwcfg$";

		public static string ProjectObjects = "Project.$objects$";
		public static string ProjectCANOpen = "Project.$canopen$";
		public static string ProjectHelp = "Project.$help$";
		public static string Debugger = "Debugger.$dbg$";
	}
	#endregion

	#region reference position
	public class ELSAVIAReferencePosition {
		public ELSAVIAReferencePosition() {
		}

		public ELSAVIAReferencePosition(int l, int c) {
			Line = l;
			Column = c;
		}

		public ELSAVIAReferencePosition(ELSAVIAReferencePosition r) {
			Line = r.Line;
			Column = r.Column;
		}

		public int Line { get; set; }

		public int Column { get; set; }
	}
	#endregion

	#region reference object
	public class ELSAVIAReferenceToObject {
		public ELSAVIAReferenceToObject() {
		}

		public ELSAVIAReferenceToObject(string filename, object tag) {
			Filename = filename;
			Tag = tag;
		}

		public string Filename { get; set; }

		public object Tag { get; set; }
	}
	#endregion

	#region reference
	public class ELSAVIAReference {
		/// <summary>
		/// DocReference exists from construction, so callers such as CreateFromErrorMessage can
		/// parse into it straight away.
		/// </summary>
		public ELSAVIAReference() {
			DocReference = new ELSAVIADocumentReference();
		}

		public static string RefStringID {
			get {
				return "\t'#@r";
			}
		}

		#region Method
		/// <summary>
		/// Copies every property except Token. DocReference gets its own copy, while Tag and
		/// ParentTag keep pointing at the same objects.
		/// </summary>
		public ELSAVIAReference Clone() {
			ELSAVIAReference r = new ELSAVIAReference();
			r.DocName = DocName;
			r.FileName = FileName;
			r.ReferenceType = ReferenceType;
			r.ManagerType = ManagerType;
			r.ParentTag = ParentTag;

			r.ReferenceObjectType = ReferenceObjectType;
			r.Tag = Tag;
			r.Text = Text;
			r.FindText = FindText;
			r.DocReference = DocReference.Clone();
			return r;
		}
		#endregion

		#region property
		private ReferenceType _rt;
		public ReferenceType ReferenceType {
			get {
				return _rt;
			}
			set {
				_rt = value;
			}
		}

		public ReferenceObjectType ReferenceObjectType {
			get {
				return _rot;
			}
			set {
				_rot = value;
			}
		}
		public ELSAVIADocumentReference DocReference { get; set; }


		private ReferenceObjectType _rot;

		private ManagerType _mt;
		public ManagerType ManagerType {
			get {
				return _mt;
			}
			set {
				_mt = value;
			}
		}

		private string _fileName;
		public string FileName {
			get {
				return _fileName;
			}
			set {
				_fileName = value;
			}
		}

		private string _docName;
		public string DocName {
			get {
				return _docName;
			}
			set {
				_docName = value;
			}
		}

		private string _text;
		public string Text {
			get {
				return _text;
			}
			set {
				_text = value;
			}
		}

		private string _findText;
		public string FindText {
			get {
				return _findText;
			}
			set {
				_findText = value;
			}
		}

		private object _parentTag;
		public object ParentTag {
			get {
				return _parentTag;
			}
			set {
				_parentTag = value;
			}
		}

		private object _tag;
		public object Tag {
			get {
				return _tag;
			}
			set {
				_tag = value;
			}
		}

		private string _token;
		public string Token {
			get {
				return _token;
			}
			set {
				_token = value;
			}
		}
		#endregion
	}
	#endregion

	#region document reference
	public class ELSAVIADocumentReference {
		public ELSAVIADocumentReference() {
		}

		public ELSAVIADocumentReference Clone() {
			ELSAVIADocumentReference r = new ELSAVIADocumentReference();
			r.IsGraphic = IsGraphic;
			r.Row = Row;
			r.Column = Column;
			r.NetworkId = NetworkId;
			return r;
		}

		public void Parse(string re) {
			Parse(re, false);
		}

		/// <summary>
		/// Empty text leaves all fields unchanged. Fewer than three comma parts means a text
		/// location: Row is the first part, or 0 if that part is not a number, minus one when
		/// correctLine is set, so "22" gives 21. A text location leaves NetworkId and Column as
		/// they were. Three or more parts mean a graphic location "network,row,column" such as
		/// "3,4,5"; extra parts are ignored, and a non-number in the first three throws.
		/// </summary>
		public void Parse(string re, bool correctLine) {
			if (string.IsNullOrEmpty(re)) {
				return;
			}

			IsGraphic = true;
			string[] ref1 = re.Split(',');
			if (ref1.Length < 3) {
				IsGraphic = false;
				if (ref1.Length != 0) {
					int row = 0;
					try {
						row = Convert.ToInt32(ref1[0]);
					} catch {
						row = 0;
					}

					Row = row;
					if (correctLine) {
						Row--;
					}
				} else {
					Row = -1;
				}
			} else {
				NetworkId = Convert.ToInt32(ref1[0]);
				Row = Convert.ToInt32(ref1[1]);
				Column = Convert.ToInt32(ref1[2]);
			}
		}

		public bool IsGraphic { get; set; }

		public int Row { get; set; }

		public int Column { get; set; }

		public int NetworkId { get; set; }


		/// <summary>
		/// A text location prints Row + 1, undoing the correctLine decrement, so 21 prints "22"; a
		/// graphic one prints its three numbers unchanged.
		/// </summary>
		public override string ToString() {
			if (!IsGraphic) {
				return (Row + 1).ToString();
			}
			return NetworkId.ToString() + "," + Row.ToString() + "," +
				Column.ToString();
		}
	}
	#endregion

	#region an entire collection
	public class ELSAVIAReferencesCollection : System.Collections.Generic.List<ELSAVIAReference> {
		/// <summary>
		/// Writes one line per reference in the form "(file:location) - text".
		/// </summary>
		public override string ToString() {
			StringBuilder sb = new StringBuilder();
			foreach (ELSAVIAReference r in this) {
				sb.AppendFormat("({0}:{1})", r.FileName, r.DocReference.ToString());
				sb.AppendFormat(" - {0}\n", r.Text);
			}
			return sb.ToString();
		}
	}
	#endregion
}
