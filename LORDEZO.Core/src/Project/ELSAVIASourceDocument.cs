using System.Text;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.Core.Project
{
	/// <summary>Definizione base dei documenti sorgenti del progetto</summary>
    public class ELSAVIASourceDocument : ELSAVIADocument
    {
        #region Interface
        /// <summary>Codice of the document</summary>
        protected string _code = string.Empty;
        /// <summary>Codice of the document</summary>
        public virtual string Code
        {
            get { return _code; }
            set { _code = value; }
        }
        #endregion
        #region Constructor e helper
        /// <summary>Filler string</summary>
        protected string _fill = string.Empty;
        /// <summary>Default constructor</summary>
        public ELSAVIASourceDocument()
		{
			// Builds a run of 60 spaces once per document and keeps it in _fill for subclasses to
			// use.
			StringBuilder sb = new StringBuilder(60);
			for (int i = 0; i < 60; i++)
				sb.Append(" ");
			_fill = sb.ToString();
        }
        #endregion

    }
}
