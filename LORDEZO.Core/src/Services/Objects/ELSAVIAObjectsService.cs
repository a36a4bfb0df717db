/*
 * Keeps the one shared registry of object categories loaded from folders under BaseObjectsFolders,
 * plus the large and small image lists for object icons. UpdateList adds each new category folder
 * once. The Find methods walk the categories and, inside each, first its types and then its own
 * objects, returning the first match. BaseObjectsFolders must be set and must exist before
 * UpdateList loads anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Resources;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectsService
    {
        #region Singleton
        // Fields...
        private static ELSAVIAObjectsService _instance=new ELSAVIAObjectsService();
        #endregion

        // Properties
        public static ELSAVIAObjectsService Instance { get { return _instance; } }

        // Fields...
        private ELSAVIAObjectsCategoryDictionary _categories = new ELSAVIAObjectsCategoryDictionary();
        private string _baseObjectsFolders = String.Empty;

        private ImageList _largeImageList = new ImageList();
        private ImageList _smallImageList = new ImageList();

        public ELSAVIAObjectsCategoryDictionary Categories
        {
            get { return _categories; }
        }

        public string BaseObjectsFolders
        {
            get { return _baseObjectsFolders; }
            set { _baseObjectsFolders = value; }
        }

        public string ObjectsResourcesFolders 
        { 
            get 
            {
                // Example: a base folder Objects gives Objects\Resources where the separator is a
                // backslash.
                return _baseObjectsFolders + Path.DirectorySeparatorChar + "Resources";
                
            } 
        }

        public ImageList LargeImageList { get { return _largeImageList; } }

        //Images
        public ImageList SmallImageList { get { return _smallImageList; } }

        // Constructor..
        private ELSAVIAObjectsService()
        {
            // Both lists use 32-bit color, which keeps icon transparency. Large icons are 32x32
            // pixels and small ones 24x24.
            LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
            LargeImageList.ImageSize = new Size(32, 32);

            SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            SmallImageList.ImageSize = new Size(24, 24);

        }

        public string GetObjectFolder(string typ)
        {
            // Searches only objects held under types, not a category's own objects. The type
            // compare is case-sensitive, and an unknown type gives an empty string.
            foreach (ELSAVIAObjectsCategory cat in Categories.Values)
            {
                foreach (ELSAVIAObjectsType type in cat.ObjectsTypes.Values)
                {
                    foreach (ELSAVIAObject obj in type.Objects)
                    {
                        if (obj.ObjectType == typ)
                        {
                            return type.DefinitionsFolder;
                        }
                    }
                }
            }

            return String.Empty;
        }

        public ELSAVIAObject FindObject(string typ)
        {
            // An empty filename makes the first object of that type win.
            return FindObject(typ, "");
        }

        /// <summary>
        /// Searches types first and then each category's own objects. An empty filename accepts the
        /// first match. In the category's own objects the typ argument is compared only when
        /// filename is empty.
        /// </summary>
        public ELSAVIAObject FindObject(string typ, string filename)
        {
            // The enumeration order of Categories decides which category wins when several hold a
            // match. File names are compared ignoring case.
            foreach (ELSAVIAObjectsCategory cat in Categories.Values)
            {
                foreach (ELSAVIAObjectsType type in cat.ObjectsTypes.Values)
                {
                    foreach (ELSAVIAObject obj in type.Objects)
                    {
                        if (obj.ObjectType == typ)
                        {
                            if (String.IsNullOrEmpty(filename))
                            {
                                return obj;
                            }
                            else if (String.Compare(obj.FileName, filename, true) == 0)
                            {
                                return obj;
                            }
                        }
                    }
                }

                foreach (ELSAVIAObject obj in cat.Objects)
                {
                    if (String.IsNullOrEmpty(filename))
                    {
                        if (obj.ObjectType == typ)
                        {
                            return obj;
                        }
                    }
                    else if (String.Compare(obj.FileName, filename, true) == 0)
                    {
                        return obj;
                    }
                }
            }

            return null;
        }

        public ELSAVIAObject FindObject(string file, int id)
        {
            // Searches the set from FindObjectsFromFile and returns the first object with that ID,
            // or null when none matches.
            ELSAVIAObjectsCollection col = FindObjectsFromFile(file);

            if (col == null)
            {
                return null;
            }

            foreach (ELSAVIAObject obj in col)
            {
                if (obj.ID == id)
                {
                    return obj;
                }
            }

            return null;
        }

        /// <summary>
        /// If the file's base name equals a type name (case-insensitive), that type's live Objects
        /// collection is returned, not a copy. Otherwise matches by FileName are gathered into a
        /// new collection. Their ParentCollection stays on the collection they live in.
        /// </summary>
        public ELSAVIAObjectsCollection FindObjectsFromFile(string file)
        {
            ELSAVIAObjectsCollection res = new ELSAVIAObjectsCollection();

            foreach (ELSAVIAObjectsCategory cat in Categories.Values)
            {
                foreach (ELSAVIAObjectsType type in cat.ObjectsTypes.Values)
                {
                    // Example: "Drives.xml" matches a type named drives, and that type's whole
                    // collection is returned at once. Matches already gathered from earlier types
                    // are dropped.
                    if (String.Compare(Path.GetFileNameWithoutExtension(file), type.Name, true) == 0)
                    {
                        return type.Objects;
                    }
                    else
                    {
                        foreach (ELSAVIAObject obj in type.Objects)
                        {
                            if (String.Compare(obj.FileName, file, true) == 0)
                            {
                                AddKeepingParent(res, obj);
                            }
                        }
                    }
                }

                foreach (ELSAVIAObject obj in cat.Objects)
                {
                    if (String.Compare(obj.FileName, file, true) == 0)
                    {
                        AddKeepingParent(res, obj);
                    }
                }
            }

            return res;
        }

        private static void AddKeepingParent(ELSAVIAObjectsCollection col, ELSAVIAObject obj)
        {
            // Add on the result list would point ParentCollection at the temporary list and raise
            // that list's ObjectAdded. Saving and restoring the link leaves the object with its
            // real collection.
            ELSAVIAObjectsCollection parent = obj.ParentCollection;
            col.Add(obj);
            obj.ParentCollection = parent;
        }

        /// <summary>
        /// Category folder paths are passed in, not read here. Only folders whose name is not yet a
        /// key are loaded, so known categories are never reloaded.
        /// </summary>
        public void UpdateList(string[] categoriesList)
        {
            if (String.IsNullOrEmpty(this.BaseObjectsFolders))
            {
                return;
            }

            if (!Directory.Exists(BaseObjectsFolders))
            {
                return;
            }

            // Cerco se esiste qualche nuova categoria di oggetti...
            foreach (string d in categoriesList)
            {
                string dirName= Path.GetFileName(d);
                // The Resources folder is skipped only when d equals its full path, compared
                // ignoring case.
                if (String.Compare(ObjectsResourcesFolders, d,true) == 0)
                {
                    continue;
                }

                // Categories are keyed by the folder's last path segment, so of two paths ending
                // in the same folder name, only the first is loaded.
                if (!_categories.ContainsKey(dirName))
                {
                    ELSAVIAObjectsCategory nuova = new ELSAVIAObjectsCategory();

                    nuova.Manager = this;
                    nuova.Name = dirName;

                    ELSAVIAServiceManager.LoggingService.Info("Load category : "+d);
                    nuova.LoadDefinitions(d, dirName);

                    // A failure while adding is logged as a warning, and that category is left out
                    // of the dictionary.
                    try
                    {
                        _categories.Add(nuova.Name, nuova);
                    }
                    catch (Exception ex)
                    {
                        ELSAVIAServiceManager.LoggingService.Warn(ex.Message, ex);
                    }
                }
            }
        }
    }   
}
