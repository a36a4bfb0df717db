/*
 * Converts old object library files into new object files through a Windows Forms dialog. The form
 * lists .mco categories and .vco files from a source folder in a checkable tree. Convert gathers
 * the checked items into _filesObject, copies the form settings into _iniManager and starts a
 * BackgroundWorker. The worker splits each file into blocks at "#CODICE#" lines and passes every
 * block to CreateObjectFromCode, which writes it in the format picked by TargetVersion and adds an
 * image from GetImageStringFromCode. Log text and progress go back through ReportProgress to
 * Worker_ProgressChanged, while a non-null _worker marks a run in progress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using Velrazo.Core.Xml;

using LORDEZO.Core.Services.Objects;

namespace ELSAVIA2ObjectConverter
{
	public class MainForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// Null while idle. It is set in btnConvert_Click and cleared in Worker_RunWorkerCompleted,
		/// and both Application_Idle and btnConvert_Click treat it as the busy flag.
		/// </summary>
		private System.ComponentModel.BackgroundWorker _worker = null;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnELSAVIAObjectSourceFolder;
		private System.Windows.Forms.TextBox tbELSAVIAObjectSourceFolder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnELSAVIAObjectDestinationFolder;
		private System.Windows.Forms.TextBox tbELSAVIAObjectDestinationFolder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Button btnConvert;
		private System.Windows.Forms.RichTextBox tbCopyTask;
		private System.Windows.Forms.ProgressBar pbCopyTask;
		private System.Windows.Forms.TreeView tvSourceObjects;

		/// <summary>
		/// Filled on the UI thread in btnConvert_Click and read by the worker. It is rebuilt only
		/// while _worker is null, so the two never overlap.
		/// </summary>
		protected List<ObjectFileItem>		_filesObject = new List<ObjectFileItem>( );
        /// <summary>
        /// Holds the objects written so far for the current source file in target version 2.
        /// CreateObjectFromCode compares against it to spot repeated object types.
        /// </summary>
        protected List<ELSAVIAObject>		_objects = new List<ELSAVIAObject>();

		/// <summary>
		/// Holds the persisted settings. The worker reads its paths and options from here, not from
		/// the controls.
		/// </summary>
		private IniManager _iniManager = new IniManager( );
		private string _iniFile = string.Empty;

		public MainForm( )
		{
			InitializeComponent();

			Application.Idle += new EventHandler( Application_Idle );

			// The settings file sits next to the executable, and the setters below write each
			// loaded value back into _iniManager.
			_iniFile = System.Windows.Forms.Application.StartupPath + System.IO.Path.DirectorySeparatorChar + "ELSAVIA2ObjectConverter.ini";

			// Load must run before the property setters below, because they take their initial
			// values from it.
			_iniManager.Load( _iniFile );

			SourceFolder = _iniManager.LastSourcePath ;
			DestinationFolder = _iniManager.LastDestinationPath ;
            ImageFolder = _iniManager.LastImageSourcePath ;
			// This setter only sets the checkbox. _iniManager picks up the value through
			// cbNoCreateObjectFolder_CheckedChanged when the check state changes.
			NoCreateObjectFolder = _iniManager.NoCreateObjectFolder ;
            // Setting SelectedItem raises SelectedIndexChanged when the index changes, and that
            // handler copies the getter's value back into _iniManager.
            TargetVersion = _iniManager.TargetVersion;

		}

		/// <summary>
		/// The tree is built on load, so it already reflects the source folder read from the ini
		/// file.
		/// </summary>
		protected override void OnLoad( EventArgs e )
		{
			base.OnLoad( e );

			this.UpdateList( );
		}

		protected override void OnFormClosing( FormClosingEventArgs e )
		{
			base.OnFormClosing( e );

			// Settings are saved only here, on close.
			this._iniManager.Save( this._iniFile );
		}						

		/// <summary>
		/// Idle fires each time the message queue empties, so these control states follow _worker
		/// without any explicit toggling at the start or end of a run.
		/// </summary>
		void Application_Idle( object sender, EventArgs e )
		{
			// Inputs stay disabled while a conversion runs; _worker becomes null again only in
			// Worker_RunWorkerCompleted.
			bool mode = ( _worker == null );

			tbELSAVIAObjectDestinationFolder.Enabled = mode;
			tbELSAVIAObjectSourceFolder.Enabled = mode;
			btnConvert.Enabled = mode;
			btnELSAVIAObjectDestinationFolder.Enabled = mode;
			btnELSAVIAObjectSourceFolder.Enabled = mode;
			tvSourceObjects.Enabled = mode;
			cbNoCreateObjectFolder.Enabled = mode;
            cbTargetVersion.Enabled = mode;
		}

		/// <summary>
		/// The getter reads the text box, so a typed path counts as much as one picked in the
		/// dialog.
		/// </summary>
		public string SourceFolder
		{
			set
			{
				tbELSAVIAObjectSourceFolder.Text = value;
				_iniManager.LastSourcePath = value;
			}
			get
			{
				return tbELSAVIAObjectSourceFolder.Text;
			}
		}

        public string ImageFolder
        {
            set
            {
                tbELSAVIAObjectImagesSourceFolder.Text = value;
				_iniManager.LastImageSourcePath = value;
            }
            get
            {
                return tbELSAVIAObjectImagesSourceFolder.Text;
            }
        }


		public string DestinationFolder
		{
			set
			{
				tbELSAVIAObjectDestinationFolder.Text = value;
				_iniManager.LastDestinationPath = value;
			}
			get
			{
				return tbELSAVIAObjectDestinationFolder.Text;
			}
		}

		public bool NoCreateObjectFolder
		{
			set
			{
				cbNoCreateObjectFolder.Checked = value;
			}
			get
			{
				return cbNoCreateObjectFolder.Checked;
			}
		}

        /// <summary>
        /// Returns the text of the selected item, which UpdateList and CreateObjectFromCode compare
        /// against "1" and "2".
        /// </summary>
        public string TargetVersion
        {
            set
            {
                cbTargetVersion.SelectedItem = value;
                _iniManager.TargetVersion = value;
            }
            get
            {
                return cbTargetVersion.SelectedItem.ToString();
            }
        }               

		/// <summary>
		/// The dialog opens at the current path. On cancel nothing changes, and on OK the tree is
		/// rebuilt for the new folder.
		/// </summary>
		private void btnELSAVIAObjectSourceFolder_Click( object sender, EventArgs e )
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog( );

			dlg.SelectedPath = tbELSAVIAObjectSourceFolder.Text;

			if ( dlg.ShowDialog( ) != DialogResult.OK )
				return;

			this.SourceFolder = dlg.SelectedPath;

			UpdateList( );
		}

		/// <summary>
		/// Unlike the source picker, changing the destination does not reload the tree.
		/// </summary>
		private void btnELSAVIAObjectDestinationFolder_Click( object sender, EventArgs e )
		{
			FolderBrowserDialog dlg = new FolderBrowserDialog( );

			dlg.SelectedPath = tbELSAVIAObjectDestinationFolder.Text;

			if ( dlg.ShowDialog( ) != DialogResult.OK )
				return;

			this.DestinationFolder = dlg.SelectedPath;
		}

        private void btnELSAVIAObjectImagesSourceFolder_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dlg = new FolderBrowserDialog();

            dlg.SelectedPath = tbELSAVIAObjectImagesSourceFolder.Text;

            if (dlg.ShowDialog() != DialogResult.OK)
                return;

            this.ImageFolder = dlg.SelectedPath;
        }							

		/// <summary>
		/// The _worker check stops a second run from starting while one is still going.
		/// </summary>
		private void btnConvert_Click( object sender, EventArgs e )
		{
			if ( _worker != null )
				return;

			// Only emptiness is checked here. The worker creates the export folder with
			// CreateDirectory, which also creates any missing parent folders.
			if ( string.IsNullOrEmpty( this.DestinationFolder ) )
			{
				MessageBox.Show( "Cartella di destinazione non valida", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Stop );
				return;
			}

			// The list is rebuilt from scratch on every run from the current check states.
			this._filesObject.Clear();

			foreach ( TreeNode node in tvSourceObjects.Nodes )
			{
				// Children of an unchecked category are skipped even if checked on their own.
				if ( node.Checked == false )
					continue;

				// Nodes with no children are .vco files or empty categories and are taken as they
				// are.
				if ( node.Nodes.Count == 0 )
				{
					if ( node.Checked == true )
					{
						ObjectFileItem item = node.Tag as ObjectFileItem;

						this._filesObject.Add( item );
					}

					continue;
				}

				foreach ( TreeNode cNode in node.Nodes )
				{
					if ( cNode.Checked == false )
						continue;
						

					ObjectFileItem item = cNode.Tag as ObjectFileItem;

					this._filesObject.Add( item );
				}
			}

			if ( _filesObject.Count <= 0 )
			{
				MessageBox.Show( "Nessun file oggetti ELSAVIA selezionato per la conversione", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Stop );
				return;
			}

			// The worker reads these settings from _iniManager rather than from the controls, so
			// they must be copied before it starts.
			_iniManager.LastDestinationPath = this.DestinationFolder;
			_iniManager.LastSourcePath = this.SourceFolder;
			_iniManager.LastImageSourcePath = this.ImageFolder;
			_iniManager.NoCreateObjectFolder = this.NoCreateObjectFolder;
            _iniManager.TargetVersion = this.TargetVersion;

			// A fresh worker is made for each run. WorkerReportsProgress must be true, or every
			// ReportProgress call in Worker_DoWork throws InvalidOperationException.
			_worker = new System.ComponentModel.BackgroundWorker( );		
			_worker.DoWork += new System.ComponentModel.DoWorkEventHandler( Worker_DoWork );
			_worker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler( Worker_RunWorkerCompleted );
			_worker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler( Worker_ProgressChanged );
			_worker.WorkerReportsProgress = true;
			
			_worker.RunWorkerAsync( );	
		}						

		/// <summary>
		/// Each .mco file gives a category node whose items are resolved against the source folder
		/// and carry the category as Group. .vco files are listed at the top level with no Group,
		/// so they never get group folders.
		/// </summary>
		void UpdateList( )
		{

			// The tree is cleared first, so a missing source folder leaves it empty.
			tvSourceObjects.Nodes.Clear();

			if ( Directory.Exists( SourceFolder) == false )
				return;

			string[] files = Directory.GetFiles( SourceFolder, "*.mco" );

			if ( files != null )
			{
				foreach ( string file in files )
				{
					// Each entry the manager yields is treated as a file name relative to the
					// source folder.
					McoManager man = new McoManager( );
					man.Load( file );

					// A .mco with no entries adds no category node.
					if ( man.Count <= 0 )
						continue;

					TreeNode catNode = tvSourceObjects.Nodes.Add( man.CategoryName );

					foreach( string item in man )
					{
						// For example, SourceFolder "C:\src" and entry "pompe.vco" give
						// "C:\src\pompe.vco".
						ObjectFileItem f = new ObjectFileItem( Path.Combine( SourceFolder, item ) );
						f.Group = man.CategoryName;

						TreeNode node = new TreeNode( f.ToString() );
						node.Tag = f;

						catNode.Nodes.Add( node );
					}
				}
			}

			// .vco files are added after all categories, so they appear below them in the tree.
			files = Directory.GetFiles( SourceFolder, "*.vco" );

			if ( files != null )
			{
				foreach ( string file in files )
				{
					ObjectFileItem item = new ObjectFileItem( file );

					TreeNode node = new TreeNode( item.ToString() );
					node.Tag = item;

					tvSourceObjects.Nodes.Add( node );
				}
			}
		}

		/// <summary>
		/// Runs on a pool thread. Every message for file i is reported with progress i+1, so the
		/// bar shows how many files have been started.
		/// </summary>
		void Worker_DoWork( object sender, System.ComponentModel.DoWorkEventArgs e )
		{
			int count = _filesObject.Count;
			// This must be the first report so the bar maximum is set before any item index
			// arrives.
			_worker.ReportProgress( 0, count );

			try
			{
				for ( int i = 0; i < count; i++ )
				{
					ObjectFileItem item = _filesObject[ i ];

					string filename = item.Filename;

					// pth starts as the destination folder. With group folders, a file in group
					// "Valvole" and destination "D:\out" gives "D:\out\Valvole".
					string pth = _iniManager.LastDestinationPath;

					if ( _iniManager.NoCreateObjectFolder == false &&
						string.IsNullOrEmpty( item.Group ) == false )
					{
						pth += System.IO.Path.DirectorySeparatorChar + item.Group;
						if ( System.IO.Directory.Exists( pth ) == false )
						{
							bool r = true;

							try
							{						
								_worker.ReportProgress(  i+1, "-----------------------------------------------------\n" );
								_worker.ReportProgress(  i+1, "Creation of folder '" + pth + "'..." );

								System.IO.Directory.CreateDirectory( pth );

								_worker.ReportProgress(  i+1, "Ok\n" );
							}
							catch
							{
								_worker.ReportProgress(  i+1, "Faileda\n" );
								r = false;
							}

							_worker.ReportProgress(  i+1, "-----------------------------------------------------\n" );

							// If the group folder cannot be created, the whole file is skipped.
							if ( r == false )
								continue;
						}
					}

					_worker.ReportProgress(  i+1, "-----------------------------------------------------\n" );
					_worker.ReportProgress(  i+1, "Conversion of file '" + filename + "'\n" );
					_worker.ReportProgress(  i+1, "-----------------------------------------------------\n" );

					// A missing file is logged and skipped, but the bar has already moved to its
					// index.
					if ( System.IO.File.Exists(filename ) == false )
					{
						_worker.ReportProgress(  i+1, "Error!!! File not exist\n" );
						continue;
					}
										
					_worker.ReportProgress(  i+1, "Code extraction..." );

					string exportPath = pth;

					// With group folders, each source file gets its own subfolder, e.g.
					// dest\Valvole\pompe for pompe.vco in group "Valvole"; otherwise objects go
					// straight into the destination folder.
					if ( _iniManager.NoCreateObjectFolder == false &&
						string.IsNullOrEmpty( item.Group ) == false )
					{
						exportPath += System.IO.Path.DirectorySeparatorChar + System.IO.Path.GetFileNameWithoutExtension( filename );
					}

					if ( System.IO.Directory.Exists( exportPath ) == false )
						System.IO.Directory.CreateDirectory( exportPath ); 

					string[] lines = System.IO.File.ReadAllLines( filename );

					CodeBlocks blocks = new CodeBlocks();
					LinesList currentBlock = null;

					// Lines before the first "#CODICE#" belong to no block and are dropped; the
					// marker line itself is kept as the first line of each new block.
					foreach ( string line in lines )
					{
						// Trailing CR, LF and spaces are removed so the marker and property
						// keywords compare exactly.
						string strippedLine = line.TrimEnd( new char[] { '\n', '\r', ' '  } );

						// For example, the lines "hdr", "#CODICE#", "ID1", "Pompa $Rev 3",
						// "#CODICE#", "ID2" give two blocks, and "hdr" is dropped.
						if ( strippedLine == "#CODICE#" )
						{
							if ( currentBlock != null )
								blocks.Add( currentBlock );

							currentBlock = new LinesList();
						}

						if ( currentBlock != null )
							currentBlock.Add( strippedLine );
					}

					// The last block has no later marker to close it, so it is added after the
					// loop.
					if ( currentBlock != null )
						blocks.Add( currentBlock );

					_worker.ReportProgress(  i+1, "Ok\n" );
					_worker.ReportProgress(  i+1, "Found " + blocks.Count + " objects\n" );

					// Type-clash detection in CreateObjectFromCode covers a single source file
					// only.
					_objects.Clear();

					int n = 0;
					foreach ( LinesList block in blocks )
					{										
						// ObjectName comes from the block's third line. It is empty when the block
						// has fewer than three lines or when nothing comes before "$Rev".
						string name = block.ObjectName;

						if ( string.IsNullOrEmpty( name ) == true )
						{
							_worker.ReportProgress(  i+1, "Object name " + ( n + 1 )  + "not valid\n" );
							continue;
						}

						_worker.ReportProgress(  i+1, "Convert object '" + name + "'..." );

						// The file name, with its extension, is passed only so that
						// CreateObjectFromCode can reuse the source extension.
						ELSAVIAObjectImporterMessagesCollection msgs  = this.CreateObjectFromCode( block, exportPath, System.IO.Path.GetFileName( filename ) );

						if ( msgs == null || msgs.Count == 0 )
							_worker.ReportProgress(  i+1, "Ok\n\n" );
						else
							_worker.ReportProgress(  i+1, "Not completely converted\n" + 
								                          "***********************************\n" +
							                              "WARNINGS\n" +
														  "***********************************\n" +
														  msgs.ToString( ) + "\n" );

							
					}

					// Pauses one second after each file, so converting three files takes at least
					// three seconds.
					System.Threading.Thread.Sleep( 1000 );
				}
			}
			catch( Exception ex )
			{
				// Any exception ends the whole run; later files are not converted.
				_worker.ReportProgress( -1, ex.Message );
			}
		}

		/// <summary>
		/// Runs on the UI thread. For three files the first report is 0 with UserState 3, which
		/// sets Maximum to 3, and later reports carry 1, 2 or 3.
		/// </summary>
		void Worker_ProgressChanged( object sender, System.ComponentModel.ProgressChangedEventArgs e )
		{
			// -1 carries error text only, 0 resets the log and sets the bar maximum to the item
			// count in UserState, and any other value is the 1-based item index (1..count), so it
			// never exceeds Maximum.
			if ( e.ProgressPercentage == -1 )
			{
				this.tbCopyTask.Text += e.UserState.ToString( );

				// Puts the selection at the end of the text, after the newly appended output.
				tbCopyTask.Select( this.tbCopyTask.Text.Length, 1 );

				return;
			}

			if ( e.ProgressPercentage == 0 )
			{
				this.pbCopyTask.Minimum = 0;
				// UserState is the boxed item count that Worker_DoWork sends with its first
				// report.
				this.pbCopyTask.Maximum = Convert.ToInt32( e.UserState );
				this.pbCopyTask.Value = 0;
				this.tbCopyTask.Text = string.Empty;
				return;
			}
			
			this.pbCopyTask.Value = e.ProgressPercentage ;
			this.tbCopyTask.Text += e.UserState.ToString( );

			tbCopyTask.Select( this.tbCopyTask.Text.Length, 1 );
		}

		/// <summary>
		/// Runs on the UI thread once DoWork returns, including after its catch block has reported
		/// an error.
		/// </summary>
		void Worker_RunWorkerCompleted( object sender, System.ComponentModel.RunWorkerCompletedEventArgs e )
		{
			// Clearing _worker lets the next Idle event enable the inputs again.
			if( _worker != null )
				_worker = null;

			this.tbCopyTask.Text += "\nOperation completed\n";
			this.tbCopyTask.Select( this.tbCopyTask.Text.Length, 1 );

			// The bar goes back to 0 after each run, while the log text stays until the next run
			// resets it.
			this.pbCopyTask.Value = 0;
		}									

		/// <summary>
		/// Writes the object for the target version in the ini settings. Version "1" always returns
		/// an empty collection. Any other value writes nothing.
		/// </summary>
		private ELSAVIAObjectImporterMessagesCollection CreateObjectFromCode( LinesList lines, string pth, string filename )
		{
			string name = lines.ObjectName;
			// The extension of the source file, e.g. ".vco". It is the one used for the output
			// files.
			string extension = Path.GetExtension( filename );

			string fname = name;
  
			PxXmlOutput result = new PxXmlOutput( );

			ELSAVIAObjectImporterMessagesCollection messages = new ELSAVIAObjectImporterMessagesCollection( );

			// The image is read once per block, before the version branch, so both formats embed
			// the same string.
			string imageString = this.GetImageStringFromCode( lines );

            if ( _iniManager.TargetVersion == "1" )
            {

                // Version 1 writes an XML document with the object's name, a fixed CodeType of
                // "1", the version read after "$Rev", the image and the full block text.
                result.XmlDeclaration( "1.0", "UTF-16", "" )

                    .Node( "ELSAVIAObject" )
                    .Within( )

                    .Node( "Name" )
                    .InnerText( name )

                    .Node( "CodeType" )
                    .InnerText( "1" )

                    .Node( "Version" )
                    .InnerText( lines.ObjectVersion )

                    .Node( "Image" )
                    .InnerText( imageString )

                    .Node( "Code" )
                    .InnerText( lines.ToString( ), true )

                    .EndWithin( );

				string filePath = pth + System.IO.Path.DirectorySeparatorChar + fname;

				int n = 1;

				// The first try has no extension; on a clash the names become name + n +
				// extension, e.g. "Pompa1.vco", then "Pompa2.vco".
				while ( System.IO.File.Exists( filePath ) == true )
				{
					filePath = pth + System.IO.Path.DirectorySeparatorChar + name + n + extension;

					n++;
				}

				result.GetXmlDocument( ).Save( filePath );

                return messages;
            }

            if (_iniManager.TargetVersion == "2")
            {
				// In version 2 the path starts as the bare object name, and the extension is added
				// only after the type-clash check below.
				string filePath = pth + System.IO.Path.DirectorySeparatorChar + fname;

                ELSAVIAObjectDefs defs = new ELSAVIAObjectDefs( );

				// Every line of the block goes to the importer, including the "#CODICE#" marker
				// line and the ID line.
				defs.AddRange( lines );

				ELSAVIAObjectImporter objectImporter = new ELSAVIAObjectImporter();

				ELSAVIAObject obj = objectImporter.ImportObject( defs );

				// When the import yields no object, nothing is written and no warnings are
				// returned.
				if ( obj == null )
					return messages;

				// _objects is cleared per source file, so only an earlier object of the same type
				// (case-insensitive) from the same file adds the version suffix, e.g. "Pompa" +
				// "2" + ".vco" gives "Pompa2.vco".
				foreach ( ELSAVIAObject other in _objects )
				{
					if ( String.Compare( other.ObjectType, obj.ObjectType, true ) == 0 )
					{
						filePath += obj.Version;
						break;
					}
				}

				filePath += extension;

				// The image string goes to Save along with the object, so version 2 files carry
				// the same image as version 1 files.
				obj.Save( filePath, imageString );

				// The object is added only after it is saved, so later blocks in the same file are
				// checked against it.
				_objects.Add( obj );

				// Importer warnings go back to Worker_DoWork, which logs them under "Not
				// completely converted".
				if ( objectImporter.Messages.Count > 0 )
					messages.AddRange( objectImporter.Messages );

                return messages;
            }

			return messages;
		}

		/// <summary>
		/// Returns the first P16 property inside the #PROPRIETA# ... #END PROPRIETA# section,
		/// re-encoded as JPEG in Base64, or an empty string if none is found or loading fails. For
		/// "P16=x,pompa.bmp" it loads ImageFolder\pompa.bmp.
		/// </summary>
		protected string GetImageStringFromCode( LinesList code )
		{
			System.Drawing.Image image = null;

			bool isOnProperty = false;
			foreach ( string line in code )
			{
				if ( isOnProperty == false )
				{
					// The section markers must match the whole line, ignoring case. Lines before
					// "#PROPRIETA#" are skipped.
					if ( string.Compare( line, "#PROPRIETA#", true ) == 0 )
						isOnProperty = true;

					continue;
				}

				if ( string.Compare( line, "#END PROPRIETA#", true ) == 0 )
				{
					isOnProperty = false;
					// The scan stops at the end of the first property section, so P16 lines after
					// it are never read.
					break;
				}

				// Only the text between the first and second '=' is read.
				string[] tokens = line.Split( new char[] { '=' } );

				if ( tokens.Length < 2 )
					continue;

				// The key is matched ignoring case, so "p16" counts too.
				if ( string.Compare( tokens[0], "P16", true ) != 0 )
					continue;

				// Only the second comma field is read as the file name, so in "x,pompa.bmp,y" the
				// "y" is ignored.
				tokens = tokens[1].Split( new char[] { ',' } );

				if ( tokens.Length < 2 )
					continue;

				string filename = tokens[1];

				string filePath = this.ImageFolder + Path.DirectorySeparatorChar + filename;

				// When the file is missing, the scan goes on to later P16 lines in the same
				// section.
				if ( File.Exists( filePath ) == false )
					continue;

				try
				{
					// After the first existing file, the search ends whether it loads or not. A
					// load failure returns an empty string.
					image = System.Drawing.Image.FromFile( filePath );
					break;
				}
				catch
				{
					image = null;
					break;
				}				
			}

			if ( image == null )
				return string.Empty;

			System.IO.MemoryStream ms = new MemoryStream( );

			// The image is always re-encoded as JPEG, whatever format the source file had.
			image.Save( ms, System.Drawing.Imaging.ImageFormat.Jpeg );

			int l = Convert.ToInt32( ms.Length );

			// GetBuffer can be longer than the written data, so only Length bytes are encoded.
			return Convert.ToBase64String( ms.GetBuffer( ), 0, l );
		}
		
		/// <summary>
		/// Checking a category copies its state to all its items. Their own AfterCheck runs too,
		/// but it stops there because items have no children.
		/// </summary>
		private void tvSourceObjects_AfterCheck( object sender, TreeViewEventArgs e )
		{
			// Unchecking a category also unchecks all its items. Items checked one by one do not
			// change their category's state.
			if ( e.Node.Nodes.Count > 0 )
			{
				foreach ( TreeNode node in e.Node.Nodes )
				{
					node.Checked = e.Node.Checked;
				}
			}
		}

        /// <summary>
        /// Keeps _iniManager in step with the combo box, so the value is saved on close even if no
        /// conversion runs.
        /// </summary>
        private void cbTargetVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            _iniManager.TargetVersion = this.TargetVersion;
        }						

		/// <summary>
		/// This handler is the only place where the checkbox state reaches _iniManager.
		/// </summary>
		private void cbNoCreateObjectFolder_CheckedChanged( object sender, EventArgs e )
		{
			_iniManager.NoCreateObjectFolder = this.NoCreateObjectFolder;
		}

       
		#region Designer

			/// <summary>
			/// A DropDownList holding only "1" and "2", so the user cannot type any other target
			/// version.
			/// </summary>
			private System.Windows.Forms.ComboBox cbTargetVersion;
			private System.Windows.Forms.Label label5;
			private System.Windows.Forms.CheckBox cbNoCreateObjectFolder;
			private System.Windows.Forms.Button btnELSAVIAObjectImagesSourceFolder;
			/// <summary>
			/// Its text is read directly by ImageFolder, which GetImageStringFromCode uses to
			/// resolve image file names.
			/// </summary>
			private System.Windows.Forms.TextBox tbELSAVIAObjectImagesSourceFolder;
			private System.Windows.Forms.Label label4;
		
		#region OldDesigner

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}

			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent( )
		{
            this.btnELSAVIAObjectSourceFolder = new System.Windows.Forms.Button();
            this.tbELSAVIAObjectSourceFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btnELSAVIAObjectDestinationFolder = new System.Windows.Forms.Button();
            this.tbELSAVIAObjectDestinationFolder = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnConvert = new System.Windows.Forms.Button();
            this.tbCopyTask = new System.Windows.Forms.RichTextBox();
            this.pbCopyTask = new System.Windows.Forms.ProgressBar();
            this.tvSourceObjects = new System.Windows.Forms.TreeView();
            this.btnELSAVIAObjectImagesSourceFolder = new System.Windows.Forms.Button();
            this.tbELSAVIAObjectImagesSourceFolder = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cbNoCreateObjectFolder = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbTargetVersion = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnELSAVIAObjectSourceFolder
            // 
            this.btnELSAVIAObjectSourceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnELSAVIAObjectSourceFolder.Location = new System.Drawing.Point(574, 26);
            this.btnELSAVIAObjectSourceFolder.Name = "btnELSAVIAObjectSourceFolder";
            this.btnELSAVIAObjectSourceFolder.Size = new System.Drawing.Size(35, 24);
            this.btnELSAVIAObjectSourceFolder.TabIndex = 5;
            this.btnELSAVIAObjectSourceFolder.Text = "...";
            this.btnELSAVIAObjectSourceFolder.UseVisualStyleBackColor = true;
            this.btnELSAVIAObjectSourceFolder.Click += new System.EventHandler(this.btnELSAVIAObjectSourceFolder_Click);
            // 
            // tbELSAVIAObjectSourceFolder
            // 
            this.tbELSAVIAObjectSourceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbELSAVIAObjectSourceFolder.Location = new System.Drawing.Point(15, 29);
            this.tbELSAVIAObjectSourceFolder.Name = "tbELSAVIAObjectSourceFolder";
            this.tbELSAVIAObjectSourceFolder.Size = new System.Drawing.Size(553, 20);
            this.tbELSAVIAObjectSourceFolder.TabIndex = 4;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "Cartella oggetti sorgente";
            // 
            // btnELSAVIAObjectDestinationFolder
            // 
            this.btnELSAVIAObjectDestinationFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnELSAVIAObjectDestinationFolder.Location = new System.Drawing.Point(574, 112);
            this.btnELSAVIAObjectDestinationFolder.Name = "btnELSAVIAObjectDestinationFolder";
            this.btnELSAVIAObjectDestinationFolder.Size = new System.Drawing.Size(35, 24);
            this.btnELSAVIAObjectDestinationFolder.TabIndex = 8;
            this.btnELSAVIAObjectDestinationFolder.Text = "...";
            this.btnELSAVIAObjectDestinationFolder.UseVisualStyleBackColor = true;
            this.btnELSAVIAObjectDestinationFolder.Click += new System.EventHandler(this.btnELSAVIAObjectDestinationFolder_Click);
            // 
            // tbELSAVIAObjectDestinationFolder
            // 
            this.tbELSAVIAObjectDestinationFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbELSAVIAObjectDestinationFolder.Location = new System.Drawing.Point(15, 115);
            this.tbELSAVIAObjectDestinationFolder.Name = "tbELSAVIAObjectDestinationFolder";
            this.tbELSAVIAObjectDestinationFolder.Size = new System.Drawing.Size(553, 20);
            this.tbELSAVIAObjectDestinationFolder.TabIndex = 7;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(12, 95);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 17);
            this.label2.TabIndex = 6;
            this.label2.Text = "Cartella oggetti destinazione";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(12, 179);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(157, 17);
            this.label3.TabIndex = 9;
            this.label3.Text = "Oggetti trovati";
            // 
            // btnConvert
            // 
            this.btnConvert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnConvert.Location = new System.Drawing.Point(500, 173);
            this.btnConvert.Name = "btnConvert";
            this.btnConvert.Size = new System.Drawing.Size(109, 24);
            this.btnConvert.TabIndex = 11;
            this.btnConvert.Text = "Converti";
            this.btnConvert.UseVisualStyleBackColor = true;
            this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
            // 
            // tbCopyTask
            // 
            this.tbCopyTask.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbCopyTask.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbCopyTask.Location = new System.Drawing.Point(275, 203);
            this.tbCopyTask.Name = "tbCopyTask";
            this.tbCopyTask.ReadOnly = true;
            this.tbCopyTask.Size = new System.Drawing.Size(334, 265);
            this.tbCopyTask.TabIndex = 13;
            this.tbCopyTask.Text = "";
            // 
            // pbCopyTask
            // 
            this.pbCopyTask.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbCopyTask.Location = new System.Drawing.Point(15, 474);
            this.pbCopyTask.Name = "pbCopyTask";
            this.pbCopyTask.Size = new System.Drawing.Size(594, 13);
            this.pbCopyTask.TabIndex = 17;
            // 
            // tvSourceObjects
            // 
            this.tvSourceObjects.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.tvSourceObjects.CheckBoxes = true;
            this.tvSourceObjects.FullRowSelect = true;
            this.tvSourceObjects.Location = new System.Drawing.Point(15, 203);
            this.tvSourceObjects.Name = "tvSourceObjects";
            this.tvSourceObjects.Size = new System.Drawing.Size(254, 265);
            this.tvSourceObjects.TabIndex = 18;
            this.tvSourceObjects.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvSourceObjects_AfterCheck);
            // 
            // btnELSAVIAObjectImagesSourceFolder
            // 
            this.btnELSAVIAObjectImagesSourceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnELSAVIAObjectImagesSourceFolder.Location = new System.Drawing.Point(574, 69);
            this.btnELSAVIAObjectImagesSourceFolder.Name = "btnELSAVIAObjectImagesSourceFolder";
            this.btnELSAVIAObjectImagesSourceFolder.Size = new System.Drawing.Size(35, 24);
            this.btnELSAVIAObjectImagesSourceFolder.TabIndex = 21;
            this.btnELSAVIAObjectImagesSourceFolder.Text = "...";
            this.btnELSAVIAObjectImagesSourceFolder.UseVisualStyleBackColor = true;
            this.btnELSAVIAObjectImagesSourceFolder.Click += new System.EventHandler(this.btnELSAVIAObjectImagesSourceFolder_Click);
            // 
            // tbELSAVIAObjectImagesSourceFolder
            // 
            this.tbELSAVIAObjectImagesSourceFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbELSAVIAObjectImagesSourceFolder.Location = new System.Drawing.Point(15, 72);
            this.tbELSAVIAObjectImagesSourceFolder.Name = "tbELSAVIAObjectImagesSourceFolder";
            this.tbELSAVIAObjectImagesSourceFolder.Size = new System.Drawing.Size(553, 20);
            this.tbELSAVIAObjectImagesSourceFolder.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(12, 52);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(157, 17);
            this.label4.TabIndex = 19;
            this.label4.Text = "Cartella immagini oggetti";
            // 
            // cbNoCreateObjectFolder
            // 
            this.cbNoCreateObjectFolder.Location = new System.Drawing.Point(15, 141);
            this.cbNoCreateObjectFolder.Name = "cbNoCreateObjectFolder";
            this.cbNoCreateObjectFolder.Size = new System.Drawing.Size(192, 24);
            this.cbNoCreateObjectFolder.TabIndex = 22;
            this.cbNoCreateObjectFolder.Text = "Non creare le cartelle degli oggetti";
            this.cbNoCreateObjectFolder.UseVisualStyleBackColor = true;
            this.cbNoCreateObjectFolder.CheckedChanged += new System.EventHandler(this.cbNoCreateObjectFolder_CheckedChanged);
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(311, 146);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(257, 17);
            this.label5.TabIndex = 23;
            this.label5.Text = "Versione target dell\'oggetto da convertire";
            // 
            // cbTargetVersion
            // 
            this.cbTargetVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTargetVersion.FormattingEnabled = true;
            this.cbTargetVersion.Items.AddRange(new object[] {
            "1",
            "2"});
            this.cbTargetVersion.Location = new System.Drawing.Point(236, 143);
            this.cbTargetVersion.Name = "cbTargetVersion";
            this.cbTargetVersion.Size = new System.Drawing.Size(69, 21);
            this.cbTargetVersion.TabIndex = 24;
            this.cbTargetVersion.SelectedIndexChanged += new System.EventHandler(this.cbTargetVersion_SelectedIndexChanged);
            // 
            // MainForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(626, 499);
            this.Controls.Add(this.cbTargetVersion);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbNoCreateObjectFolder);
            this.Controls.Add(this.btnELSAVIAObjectImagesSourceFolder);
            this.Controls.Add(this.tbELSAVIAObjectImagesSourceFolder);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tvSourceObjects);
            this.Controls.Add(this.pbCopyTask);
            this.Controls.Add(this.tbCopyTask);
            this.Controls.Add(this.btnConvert);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btnELSAVIAObjectDestinationFolder);
            this.Controls.Add(this.tbELSAVIAObjectDestinationFolder);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btnELSAVIAObjectSourceFolder);
            this.Controls.Add(this.tbELSAVIAObjectSourceFolder);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.Text = "ELSAVIA2ObjectConverter";
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion OldDesigner
		#endregion

	}

	/// <summary>
	/// One selectable source file. Group is empty for top-level .vco files, and ToString gives the
	/// file name shown in the tree.
	/// </summary>
	public class ObjectFileItem
	{
		/// <summary>
		/// Leaves Filename and Group null.
		/// </summary>
		public ObjectFileItem( )
		{
		}

		/// <summary>
		/// pth is stored as given. UpdateList passes full paths, and ToString shows only the last
		/// part.
		/// </summary>
		public ObjectFileItem( string pth )
		{
			Filename = pth;
		}

		/// <summary>
		/// Set to the .mco category name. It stays null for .vco files, which makes the worker's
		/// IsNullOrEmpty checks skip group folders.
		/// </summary>
		public string Group { set; get; }
		
		public string Filename { set; get; }

		/// <summary>
		/// Path.GetFileName returns null when Filename is null.
		/// </summary>
		public override string ToString()
		{
			return Path.GetFileName( Filename );
		}
	}
}
