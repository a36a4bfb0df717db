using ValmeTix;
using System.ComponentModel;
using System.Windows.Forms;
using LORDEZO.Debugger;

namespace ValmeTix.Forms.Editors.Text.ELSAVIA
{
    /// <summary>
    /// Text code editor based on LORDEZO text box
    /// </summary>
    public class PxELSAVIATextCodeEditor : ValmeTixBaseTextCodeEditor
    {
        /// <summary>
        /// This container belongs to this control and is disposed only in Dispose(true).
        /// </summary>
        private IContainer _Container = null;

        /// <summary>Konstruktur</summary>
        public PxELSAVIATextCodeEditor()
        {
            InitializeComponent();
        }

        /// <summary>Metóda, ktorá v triedach dedících z tejto vytvorí textový editor</summary>
        protected override ValmeTixBaseTextEditor CreateTextEditor()
        {
            // This always supplies the IEC 61131 text editor, which sets up its own highlighter,
            // autocomplete menu and help tooltip.
            return new PxELSAVIATextEditor();
        }

        /// <summary>Update the code and editor cursor</summary>
        public virtual void UpdateCode()
        {
            // This forwards to the text editor. Calling it while _textEditor is null throws
            // NullReferenceException.
            _textEditor.UpdateCode();
        }

        /// <summary>Event implementation for Selecting code in code editor</summary>
        public virtual void SelectCode(int line, string token)
        {
        }

        /// <summary>Event implementation for updating bookmarks</summary>
        public virtual void UpdateBookmarks()
        {
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The container is released only on the managed path. The base Dispose always runs
            // afterwards, for both values of disposing.
            if (disposing && (_Container != null))
            {
                _Container.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._Container = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

    }  // class PxELSAVIATextCodeEditor   
}
