 /*
  * Keeps a dictionary of object categories for a target. UpdateList copies categories from the
  * shared ELSAVIAObjectsService, then adds a "Project" category filled from the .vco files in the
  * project file's folder. A FileSystemWatcher on that folder keeps the project category in step as
  * files are created, deleted or renamed, and raises ProjectObjectsListUpdated after each such
  * change. Project must be set before loading the project category or starting the watch, because
  * both read Project.ProjectFile.
  */
 using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;

using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Project;

namespace LORDEZO.Core.Objects
{
  public class ELSAVIATargetObjectsManager
  {
    #region fields
      /// <summary>
      /// This is the shared service instance, taken once in the constructor; it supplies the base
      /// folder, the base categories and the image lists.
      /// </summary>
      ELSAVIAObjectsService _objMng;
    #endregion
    #region constants
      /// <summary>
      /// This is the key under which project-folder objects are stored in Categories.
      /// </summary>
      public const string PROJECT_CATEGORY = "Project";
      public const string PROJECT_OBJECT_CMD = "ProjectObj";
    #endregion
    #region constructor
      public ELSAVIATargetObjectsManager()
      {
        _objMng = ELSAVIAObjectsService.Instance;
      }
    #endregion
    #region properties
      #region Project
        protected ELSAVIAProjectManager _project;
        public ELSAVIAProjectManager Project
        {
          get { return _project; }
          set { _project = value; }
        }
      #endregion
      #region Categories
        /// <summary>
        /// Entries are keyed by category name; the project category sits under PROJECT_CATEGORY.
        /// </summary>
        private ELSAVIAObjectsCategoryDictionary _categories = new ELSAVIAObjectsCategoryDictionary();
        public ELSAVIAObjectsCategoryDictionary Categories
        {
          get { return _categories; }
        }
      #endregion
      #region ImageLists
        public ImageList LargeImageList
        {
          get
          {
            if(_objMng == null)
              return null;
            return _objMng.LargeImageList;
          }
        }
        public ImageList SmallImageList
        {
          get
          {
            if (_objMng == null)
              return null;
            return _objMng.SmallImageList;
          }
        }
      #endregion
    #endregion
    #region Functions
      /// <summary>
      /// Detaches the watcher handlers before emptying Categories, so file events do not run while
      /// the project category is gone.
      /// </summary>
      public void Clear()
      {
        StopWatch();
        Categories.Clear();
      }
      /// <summary>
      /// Rebuilds Categories from scratch. If the service or its base folder is missing, the method
      /// returns with Categories left empty and no project category. A "*" entry copies every
      /// service category and ends the loop. Any other entry is split into directory and file name,
      /// so "Motion/axis.vco" gives "Motion" and "axis.vco".
      /// </summary>
      public void UpdateList(List<string> objs)
      {
        Categories.Clear();
        //load base
        if (_objMng == null)
          return;
        if (string.IsNullOrEmpty(_objMng.BaseObjectsFolders))
          return;
        if (!Directory.Exists(_objMng.BaseObjectsFolders))
          return;
        //categories
        string catdir = string.Empty;
        foreach (string n in objs)
        {
          if (n == "*")
          {
            foreach (ELSAVIAObjectsCategory cc in _objMng.Categories.Values)
            {
              try
              {
                // A duplicate name makes Add throw; the exception is swallowed and the first entry
                // with that name is kept.
                _categories.Add(cc.Name, cc);
              }
              catch (Exception)
              { }
            }
            break;
          }
          else
          {
            catdir = Path.GetDirectoryName(n);
            // Only entries whose directory is exactly "Res" are skipped, as in "Res/icon.png".
            if (catdir == "Res")
              continue;
            string fname = Path.GetFileName(n);
            AddCategory(catdir, fname);
          }
        }
        // AddProjectCategory does nothing when Project is null.
        if(GetProjectCategory() == null)
          AddProjectCategory();
      }
      /// <summary>
      /// The watch is stopped before the reload and restarted after it, so watcher events do not
      /// touch the list while it is being refilled. The null check on Project also keeps StartWatch
      /// from reading a missing ProjectFile.
      /// </summary>
      protected void AddProjectCategory()
      {
        if (Project == null)
          return;
        StopWatch();
        var cat = GetProjectCategory();
        if (cat == null)
        {
          cat = new ELSAVIAObjectsCategory();
          _categories.Add(PROJECT_CATEGORY, cat);
        }
        UpdateProjectObjects();
        StartWatch();
      }
      protected void AddCategory(string dir, string filename)
      {
        string folder = _objMng.BaseObjectsFolders + Path.DirectorySeparatorChar + dir;
      }
      /// <summary>
      /// First reloads the project category from disk. Each passed object whose file name matches a
      /// project object, ignoring case, is then re-linked with UpdateBaseObject; objects with no
      /// match are left as they are.
      /// </summary>
      public void UpdateProjectObjects(ELSAVIAObjectsCollection objects)
      {
        // The cast selects the protected overload; a null argument means a full reload.
        UpdateProjectObjects((FileSystemEventArgs)null);
        foreach(ELSAVIAObject o in objects)
        {
          ELSAVIAObject obj = FindCustomObjectFromFilename(o.FileName);
          if (obj != null)
            o.UpdateBaseObject(obj);
        }
      }
      public void UpdateProjectObjects()
      {
        UpdateProjectObjects((FileSystemEventArgs)null);
      }
      /// <summary>
      /// A null argument clears the category and parses every .vco file in the project folder,
      /// skipping files that throw or parse to null. Otherwise the single change described by the
      /// event is applied. Nothing happens when there is no project category.
      /// </summary>
      protected void UpdateProjectObjects(FileSystemEventArgs e)
      {
        ELSAVIAObjectsCategory cat = GetProjectCategory();
        if (cat == null)
          return;
        if (e == null)
        {
          //first time 
          string dir = Path.GetDirectoryName(Project.ProjectFile);
          cat.Objects.Clear();
          foreach (string f in Directory.GetFiles(dir, "*.vco"))
          {
            try
            {
              ELSAVIAObject obj = ELSAVIAObjectDataParser.ParseObjectFile(f, null);
              if (obj != null)
                cat.Objects.Add(obj);
            }
            catch(Exception){ }
          }
          return;
        }
        ELSAVIAObject outObj = null;
        ELSAVIAObject inObj = null;
        string filename;
        switch (e.ChangeType)
        {
          case WatcherChangeTypes.Created:
            //wait for file ready
            System.Threading.Thread.Sleep(50);
            
            // There is no try/catch on this path, so a parse exception reaches the caller.
            outObj = ELSAVIAObjectDataParser.ParseObjectFile(e.FullPath, null);
            if (outObj != null)
              cat.Objects.Add(outObj);
            break;
          case WatcherChangeTypes.Deleted:
            filename = Path.GetFileName(e.FullPath);
            // The object is found by file name only, and the first match is removed.
            outObj = FindCustomObjectFromFilename(filename);
            if (outObj != null)
              cat.Objects.Remove(outObj);
            break;
          // A renamed file leaves the list under its old name and comes back under the new one.
          case WatcherChangeTypes.Renamed:
            // FindCustomObjectFromFilename strips the old path down to its file name before
            // comparing.
            outObj = FindCustomObjectFromFilename(((RenamedEventArgs)e).OldFullPath);
            if (outObj != null)
              cat.Objects.Remove(outObj);
            inObj = ELSAVIAObjectDataParser.ParseObjectFile(e.FullPath, null);
            if (inObj != null)
              cat.Objects.Add(inObj);
            break;
          case WatcherChangeTypes.Changed:
            //wait for file ready
            System.Threading.Thread.Sleep(50);
            
            // This finds the current entry by file name. If the new parse is null or there is no
            // current entry, the list is left unchanged.
            inObj = FindCustomObjectFromFilename(e.FullPath);
            outObj = ELSAVIAObjectDataParser.ParseObjectFile(e.FullPath, null);
            if (outObj == null)
              return;
            int ind = cat.Objects.IndexOf(inObj);
            if (ind < 0)
              return;
            // Replacing at the same index keeps the list order.
            cat.Objects[ind] = outObj;
            if(_project == null)
              return;
            // The new base object is pushed only to project objects with the same file name
            // (ignoring case) and the same ID.
            foreach(ELSAVIAObject obj in _project.ProjectObjects)
            {
              if (string.Compare(obj.FileName, outObj.FileName, true) == 0
                 && obj.ID == outObj.ID)
                  obj.UpdateBaseObject(outObj);
            }
            break;
        }
      }
      public ELSAVIAObjectsCategory GetProjectCategory()
      {
        // Returns null instead of throwing when the category is absent.
        if (!Categories.ContainsKey(PROJECT_CATEGORY))
          return null;
        return Categories[PROJECT_CATEGORY];
      }
      /// <summary>
      /// Only file names are compared, ignoring case, so a full path or a bare name both work. For
      /// example, "C:\p\Valve.VCO" matches FileName "valve.vco". The first match is returned.
      /// </summary>
      public ELSAVIAObject FindCustomObjectFromFilename(string name)
      {
        ELSAVIAObjectsCategory cat = GetProjectCategory();
        if (cat == null)
          return null;
        string filename = Path.GetFileName(name);
        foreach (ELSAVIAObject o in cat.Objects)
        {
          if (string.Compare(filename, o.FileName,true ) == 0)
            return o;
        }
        return null;
      }
      /// <summary>
      /// Unlike FindCustomObjectFromFilename, name is compared as given, with no path stripping,
      /// and the ID must also match.
      /// </summary>
      public ELSAVIAObject FindCustomObject(string name, int id)
      {
        ELSAVIAObjectsCategory cat = GetProjectCategory();
        if (cat == null)
          return null;
        foreach (ELSAVIAObject o in cat.Objects)
        {
          if (string.Compare(name, o.FileName, true) == 0 && o.ID == id)
            return o;
        }
        return null;
      }
    #endregion
    #region events
      public event ProjectObjectsListUpdated ProjectObjectsListUpdated;
      protected void RaiseProjectObjectsListUpdated(FileSystemEventArgs e)
      {
        // A null event means there are no subscribers.
        if (ProjectObjectsListUpdated != null)
          ProjectObjectsListUpdated(this, e);
      }
    #endregion
    #region FileWatcher
      /// <summary>
      /// Created lazily on the first StartWatch call; it watches only *.vco files in the project
      /// file's folder.
      /// </summary>
      private FileSystemWatcher _watcher;
      /// <summary>
      /// Project must be set on the first call. The watcher is created once, but the handlers are
      /// attached on every call.
      /// </summary>
      public void StartWatch()
      {
        if(_watcher == null)
        {
          _watcher = new FileSystemWatcher();
          _watcher.Path = Path.GetDirectoryName(Project.ProjectFile);
          _watcher.Filter = "*.vco";
          _watcher.EnableRaisingEvents = true;
        }
        _watcher.Renamed += new RenamedEventHandler(Watcher_Event);
        _watcher.Changed += new FileSystemEventHandler(Watcher_Event);
        _watcher.Created += new FileSystemEventHandler(Watcher_Event);
        _watcher.Deleted += new FileSystemEventHandler(Watcher_Event);
      }
      public void StopWatch()
      {
        if (_watcher != null)
        {
          // A new delegate removes the earlier one because delegates compare equal by target and
          // method. EnableRaisingEvents stays true.
          _watcher.Renamed -= new RenamedEventHandler(Watcher_Event);
          _watcher.Changed -= new FileSystemEventHandler(Watcher_Event);
          _watcher.Created -= new FileSystemEventHandler(Watcher_Event);
          _watcher.Deleted -= new FileSystemEventHandler(Watcher_Event);
        }
      }
      private void Watcher_Event(object sender, FileSystemEventArgs e)
      {
        // Changed events are dropped here. Only created, deleted and renamed files update the list
        // and raise the event.
        if (e.ChangeType != WatcherChangeTypes.Changed)
        {
          UpdateProjectObjects(e);
          RaiseProjectObjectsListUpdated(e);
        }
      }
    #endregion
    #region Logs
      /// <summary>
      /// Writes a tree of categories, types and objects to TargetCategories.log under the
      /// application path, only when the TargetCategoryLog setting is on. The StreamWriter
      /// overwrites any earlier file, and write errors are swallowed.
      /// </summary>
      protected void LogCategories()
      {
        LORDEZO.Core.Services.Settings.ELSAVIASettings sett = LORDEZO.Core.Services.ELSAVIAServiceManager.SettingsService;
        if (!sett.TargetCategoryLog)
          return;
        StringBuilder sb = new StringBuilder();
        string leadstr = "";
        foreach(ELSAVIAObjectsCategory c in Categories.Values)
        {
          sb.AppendLine("--------------------------------------");
          sb.AppendLine(c.Name);
          sb.AppendLine("--------------------------------------");
          
          // Types are indented two spaces; the value is reset at each category.
          leadstr = "  ";
          foreach(ELSAVIAObjectsType t in c.ObjectsTypes.Values)
          {
            sb.AppendLine(leadstr + "--------------------------------------");
            sb.AppendLine(leadstr + t.Name);
            sb.AppendLine(leadstr + "--------------------------------------");
            sb.AppendLine(leadstr + t.DefinitionsFolder);
            // Objects are indented four spaces.
            leadstr = "    ";
            foreach(ELSAVIAObject o in t.Objects)
            {
              sb.AppendLine(leadstr + "--------------------------------------");
              sb.AppendLine(leadstr + o.Name);
              sb.AppendLine(leadstr + "--------------------------------------");
              sb.AppendLine(leadstr + "ObjectType -> " + o.ObjectType);
              sb.AppendLine(leadstr + "CodeType -> " + o.CodeType.ToString());
              sb.AppendLine(leadstr + "ID -> " + o.ID.ToString());
              sb.AppendLine(leadstr + "Filename -> " + o.FileName);
            }
          }
        }
        StreamWriter writer = null;
        try
        {
          // '/' (AltDirectorySeparatorChar) is also accepted as a separator on Windows.
          writer = new
            StreamWriter(sett.AppPath + Path.AltDirectorySeparatorChar + "TargetCategories.log");
          writer.Write(sb.ToString());
          writer.Flush();
        }
        catch
        { }
        finally { if (writer != null) writer.Close(); }
      }
    #endregion
  }
}
