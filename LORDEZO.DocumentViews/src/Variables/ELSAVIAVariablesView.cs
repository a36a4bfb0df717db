/*
 * Document view for a project's variables: Init takes the project's variables manager, builds a
 * ELSAVIAVariablesForm bound to it and makes that form the view's control. Init must run first,
 * since TextSelection, ExecCommand, UpdateDocument and SelectCode use the form it creates. The
 * view also serves the form's text editor as its autocomplete provider, using the project's code
 * completion database.
 */
using System;
using LORDEZO.Core.Plugins;
using ValmeTix.Forms.Editors.Text;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.ELSAVIAApplication;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Project;
using LORDEZO.Core.CodeCompletion;

namespace LORDEZO.DocumentViews.Variables
{
    public class ELSAVIAVariablesView : ELSAVIADocumentViewExtensionBase, IAutocompleteProvider
    {
        #region membri dati

        ELSAVIAVariablesManager _varManager;
        ELSAVIAProjectManager _project;

        ELSAVIAVariablesForm _varForm;

        protected bool _menuEnabled = true;

        #endregion

        #region costruttori

        public ELSAVIAVariablesView()
        { 
        }

        #endregion

        #region proprietà

        public override System.Drawing.Icon DocumentIcon
        {
            get { return LORDEZO.DocumentViews.Resources.LORDEZO_DocumentViews.variables; }
        }

        public override string TextSelection
        {
            get
            { 
                return _varForm.TextSelection;
            }
        }

        #endregion

        #region membri pubblici

        /// <summary>
        /// Throws ApplicationException when the object is not a ELSAVIAProjectManager or when the
        /// project has no variables manager.
        /// </summary>
        public override void Init(object obj)
        {
            // conversione su oggetti proprietari
            if (!(obj is ELSAVIAProjectManager))
                throw new ApplicationException("Gestore progetto non valido");

            // salvataggio gestore progetto
            _project = obj as ELSAVIAProjectManager;
            _varManager = _project.VariablesManager;
            if (_varManager == null)
                throw new ApplicationException("Gestore variabili non valido");

            _varForm = new ELSAVIAVariablesForm();
            _varForm.VarsManager = _varManager;
            _control = _varForm;

            // The text editor gets its completions from this view and its syntax description from
            // the project's code generator.
            _varForm.elsaviaVariablesTextEditor.AutocompleteProvider = this;
            _varForm.elsaviaVariablesTextEditor.DescriptionFile = _project.CodeGenerator.SyntaxXml;


            Title = "@_Variabili";

            RaiseInitialized();
            // After RaiseInitialized, the form gets TurnOn with 1 when the project's debugger is
            // active and 0 otherwise.
            ExecCommand((int)ViewCommand.TurnOn, new object[] { (_project.DebuggerActive ? 1 : 0) }); 
        }

        public override bool Load(string path)
        {
            return base.Load(path);
        }

        public override void ExecCommand(int cmd, object[] pars)
        {
            // Commands are not handled here; all of them go to the form.
            _varForm.ExecCommand(cmd, pars);
        }

        public override void UpdateDocument()
        {
            _varForm.ExecCommand((int)ViewCommand.Refresh, null);
        }

        public override void SelectCode(ELSAVIAReference reference)
        {
            if (reference == null)
                return;

            // A null reference is ignored; any other is passed to the form, which picks the
            // variable to select from it.
            _varForm.SelectVarFromReference(reference);
        }

        public virtual bool MenuEnabled
        {
            get { return _menuEnabled; }
            set { _menuEnabled = value; }
        }

        public string GetAutocompleteFunction(string text)
        {
            return _project.CodeCompletionDatabase.FindFunctionHelp(text);
        }

        public AutocompleteItemsCollection GetAutocompleteItems(string text)
        {
            // Only items of the variable kind (aitVariable) are requested for the typed text.
            return _project.CodeCompletionDatabase.GetAutocompleteItems(text, AutocompleteItemType.aitVariable);
        }

        public ImageList CodeCompletionImageList
        {
            get
            {
                return LORDEZO.Core.Services.ELSAVIAServiceManager.SettingsService.CodeCompletionImageList;
            }
        }

        #endregion

        /// <summary>
        /// Saving only refreshes the form through UpdateDocument and always reports success;
        /// nothing is written here.
        /// </summary>
        public override bool SaveContent()
        {
            UpdateDocument();
            return true;
        }
    }
}
