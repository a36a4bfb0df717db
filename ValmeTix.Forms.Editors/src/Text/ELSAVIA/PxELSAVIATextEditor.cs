using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime;
using System.Windows.Forms;
using FastColoredTextBoxNS;

namespace ValmeTix.Forms.Editors.Text.ELSAVIA
{
    /// <summary>
    /// Textový editor s podporou IEC 61131
    /// </summary>
    public class PxELSAVIATextEditor : ValmeTixBaseTextEditor
    {//class PxELSAVIATextEditor
        #region Inicializacne metody

        /// <summary>Konštruktor</summary>
        public PxELSAVIATextEditor()
        {
            // The language is set to Custom so the box has no built-in highlighting. The
            // highlighter assigned below does the colouring.
            Language = Language.Custom;
            AutoIndent = true;
            // An ELSAVIA comment starts with an apostrophe, as in the other ELSAVIA editors.
            CommentPrefix = "'";
            InitializeComponent();
            // Any highlighter already present is disposed before it is replaced, so the replaced
            // one is not left undisposed.
            if (SyntaxHighlighter != null)
                SyntaxHighlighter.Dispose();
            SyntaxHighlighter = new ELSAVIASyntaxHighlighter();
            // The error style is registered with the box up front, so SetErrorStyle and
            // ClearErrors work on this same style object. The field initializer has already
            // created it.
            this.AddStyle(_errStyle);
            // Both the menu and the tooltip must exist before UpdateSettings. That method reads
            // _autoMenu, and HelpTooltipProvider reads _helpToolTip.
            this.InitializeAutocompleteMenu();
            this.InitializeHelpToolTip();
            // Later changes in the shared settings are applied to this open editor through this
            // handler.
            ValmeTixEditorSettings.Instance.SettingsModified += new SettingsModified(EditorSettings_SettingsModified);
            // The current settings are applied once here. Afterwards they are applied only when
            // the settings report a change.
            this.UpdateSettings();
        }
        
        /// <summary>Event implementation for changes of settings</summary>
        /// <param name="sender">Reporter</param>
        /// <param name="e">Event argument</param>
        private void EditorSettings_SettingsModified(object sender, ValmeTixDataEventArgs e)
        {
            UpdateSettings();
        }

        /// <summary>Metóda pre inicializáciu menu s nápovedami k funkciám</summary>
        protected override void InitializeHelpToolTip()
        {
            _helpToolTip = new PxELSAVIAFunctionHelpToolTip(this);

            // The tooltip waits 500 ms before appearing. It hides 3000 ms after '(' unless ')' or
            // Enter hides it sooner.
            _helpToolTip.InitialDelay = 500;
            _helpToolTip.HideDelay = 3000;
        }

        /// <summary>Gets or sets provider for function help tool tip</summary>
        public override IHelpTooltipProvider HelpTooltipProvider 
        { 
            // _helpToolTip is created in the constructor. Using this property before
            // InitializeHelpToolTip has run throws NullReferenceException.
            get { return _helpToolTip.Provider; }
            set { _helpToolTip.Provider = value; }
        }

        /// <summary>Metóda pre inicializáciu menu s autocomplete</summary>
        protected override void InitializeAutocompleteMenu()
        {
            try
            {
                // Items are not preloaded. The menu requests them through FillSourceItemsRequest
                // with the typed fragment each time.
                ELSAVIAAutocompleteMenu popupMenu = new ELSAVIAAutocompleteMenu(this);
                popupMenu.FillSourceItemsRequest += AutoMenu_FillSourceItemsRequest;
                _autoMenu = popupMenu;
            }
            catch
            { }
        }

        void AutoMenu_FillSourceItemsRequest(object sender, FillSourceItemsEventArgs e)
        {
            // With no provider, or with the menu disabled, an empty collection is set. This
            // prevents items from an earlier request from staying visible.
            if (this.AutocompleteProvider == null)
            {
                _autoMenu.Items.SetAutocompleteItems(new AutocompleteItemsCollection());
                return;
            }

            if (!this.AutocompleteProvider.MenuEnabled)
            {
                _autoMenu.Items.SetAutocompleteItems(new AutocompleteItemsCollection());
                return;
            }

            // e.Text is the fragment the menu asked about, and the provider decides which items
            // match it.
            AutocompleteItemsCollection items = this.AutocompleteProvider.GetAutocompleteItems(e.Text);
            _autoMenu.Items.SetAutocompleteItems(items);
        }

        #endregion
         
        #region Public metódy
        /// <summary>Comment/uncomment selected text in code editor</summary>
        /// <param name="enable">True/false</param>
        public override void CommentSelection(bool enable)
        {
            this.DoAction(FCTBAction.CommentSelected);
        }

        /// <summary>Nastavenie štýlu pre chybový riadok</summary>
        /// <param name="range">Rozsah chybného riadku</param>
        public virtual void SetErrorStyle(Range range)
        {
            // The range must belong to this text box for the red style to apply to it.
            range.SetStyle(_errStyle);
        }

        /// <summary>Vyčistenie všetkých chybových stylov</summary>
        public virtual void ClearErrors()
        {
            // Only the error style is removed, over the whole text. Syntax colouring stays.
            base.Range.ClearStyle(_errStyle);
        }
        /// <summary>Aktualizuje vsetke sa nastavenia editora, ktore pouziva.</summary>
        protected override void UpdateSettings()
        {
            // ShowIntellisense switches both autocomplete and the function help.
            // TimeForIntellisense becomes the menu delay. CharNumForIntellisense is the minimum
            // fragment length, so 2 means the menu opens after two typed characters.
            ValmeTixELSAVIASettings settings = ValmeTixEditorSettings.Instance.IECSettings.ELSAVIA;
            this.Font = settings.Font;
            this.ShowLineNumbers = settings.ShowLinesNumbers;
            this.AutoIndent = settings.UseAutoindentation;
            if (this.AutocompleteProvider != null)
                AutocompleteProvider.MenuEnabled = settings.ShowIntellisense;
            if (this.HelpTooltipProvider != null)
                HelpTooltipProvider.HelpEnabled = settings.ShowIntellisense;
            // This needs _autoMenu, which InitializeAutocompleteMenu assigns.
            this._autoMenu.AppearInterval = settings.TimeForIntellisense;
            this._autoMenu.MinFragmentLength = settings.CharNumForIntellisense;
        }
        #endregion

        #region Deklaracie atributov

        /// <summary>Styl chyby</summary>
        private PxELSAVIAErrorStyle _errStyle = new PxELSAVIAErrorStyle(Pens.Red);

        /// <summary>Help tooltip (function help) provider</summary>
        protected PxELSAVIAFunctionHelpToolTip _helpToolTip = null;

        #endregion

        #region Code generated by component designer

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                ValmeTixEditorSettings.Instance.SettingsModified -= new SettingsModified(EditorSettings_SettingsModified);
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #endregion
    }//class PxELSAVIATextEditor

    /// <summary>
    /// Class for special AutocompleteMenu for data presenting for ELSAVIA code editor
    /// </summary>
    public class ELSAVIAAutocompleteMenu : AutocompleteMenu
    {
        /// <summary>Constructor</summary>
        /// <param name="txt">Text box to which is this instance attached</param>
        public ELSAVIAAutocompleteMenu(FastColoredTextBoxNS.FastColoredTextBox txt) : base(txt)
        {
        }

        /// <summary>Method called in the case that request to data fill is necessary</summary>
        /// <param name="text">Text string to begin with matching for autocomplete</param>
        public override void RequestItemsData(string text)
        {
            // The event is raised synchronously, so handlers have set the items before this method
            // returns.
            RaiseFillSourceItemsRequest(new FillSourceItemsEventArgs(text));
        }
        /// <summary>Event for surce items fillment</summary>
        public event FillSourceItemsRequest FillSourceItemsRequest;

        /// <summary>Raising of event for source items filling</summary>
        /// <param name="e">Event args</param>
        protected void RaiseFillSourceItemsRequest(FillSourceItemsEventArgs e)
        {
            // With no subscriber nothing happens and the menu keeps whatever items it already has.
            FillSourceItemsRequest?.Invoke(this, e);
        }
    }

    /// <summary>
    /// Class for event arguments for event of source items filling
    /// </summary>
    public class FillSourceItemsEventArgs : EventArgs
    {
        /// <summary>Gets or sets range in text box for which we need to find source items of autocompletion.</summary>
        public FastColoredTextBoxNS.Range Range { get; set; }

        /// <summary>Gets or sets text string to find source items</summary>
        public string Text { get; set; }

        /// <summary>Constructor</summary>
        public FillSourceItemsEventArgs() : this(null, string.Empty)
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="text">Text for autocomplete</param>
        public FillSourceItemsEventArgs(string text) : this(null, text)
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="range">Range in text box for which we need to find source items of autocompletion</param>
        public FillSourceItemsEventArgs(FastColoredTextBoxNS.Range range) : this(range, string.Empty)
        {
        }

        /// <summary>Constructor</summary>
        /// <param name="range">Range in text box for which we need to find source items of autocompletion</param>
        /// <param name="text">Text for autocomplete</param>
        public FillSourceItemsEventArgs(FastColoredTextBoxNS.Range range, string text)
        {
            // All constructors chain here. Text defaults to an empty string and Range defaults to
            // null.
            Range = range;
            Text = text;
        }
    }
}
