/*
 * Plugs a plain text editor into the document-view framework. Init has to run first, because it
 * stores the project manager and creates the editor control that Load, ExecCommand and
 * UpdateDocument all cast and call. Load resolves the path against the project file's folder,
 * loads that file, and uses the relative path as both title and file name. Saving writes the
 * editor text back to disk through command code 10.
 */
using System.Drawing;

using System.IO;

using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Project;
using LORDEZO.Core.Utils;
using LORDEZO.DocumentViews.Commons;
using LORDEZO.Forms.Controls;

namespace LORDEZO.DocumentViews.Defualt
{
	public class ELSAVIADefaultDocView : ELSAVIADocumentViewExtensionBase
	{
		public ELSAVIADefaultDocView() : base()
		{
		}
		public override Icon DocumentIcon
		{
			get { return LORDEZO.DocumentViews.Resources.LORDEZO_DocumentViews.document; }
		}
		protected ELSAVIAProjectManager _project;
		public override void Init(object obj)
		{
			this._project = obj as ELSAVIAProjectManager;
			this._control = new ELSAVIADefaultDocViewControl(this._project);
			this.Title = "Default";
			RaiseInitialized();
		}
		public override bool Load(string path)
		{
			string dir = Path.GetDirectoryName(this._project.ProjectFile);
			// A path that is already absolute is passed to the helper unchanged in form; the
			// project folder only anchors relative ones.
			string fn = ELSAVIAPathHelper.GetAbsolutePath(dir,path);
			(this._control as ELSAVIADefaultDocViewControl).LoadFile(fn);
			this.Title = ELSAVIAPathHelper.GetRelativePath(dir,path);
			FileName = Title;

			return true;
		}
        
        public override void ExecCommand(int cmd, object[] pars)
        {
            (this._control as ELSAVIADefaultDocViewControl).MenageCommand(cmd, pars);
			// The control acts on the command first, and then the base class receives the same
			// command.
			base.ExecCommand(cmd, pars);
        }
        public override void UpdateDocument()
        {
            (this._control as ELSAVIADefaultDocViewControl).MenageCommand(10, null);
        }


        public override bool SaveContent()
        {
            // Returns true regardless of what the write did.
            UpdateDocument();
            return true;
        }
    }

	
}
