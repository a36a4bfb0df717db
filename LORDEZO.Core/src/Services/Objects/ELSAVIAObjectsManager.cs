/*
 * Keeps one in-memory catalogue of object definitions loaded from folders on disk. The catalogue
 * is grouped into categories, each holding object types and also objects of its own. Reset and
 * LoadObjectsDefinitions rebuild it from the subfolders of BaseObjectsFolders and ObjectsFolders,
 * while UpdateList only adds categories not yet present. GetObjectFolder and the Find methods
 * search the loaded categories by type name, file name or id. The manager also owns large and
 * small image lists that are cleared along with the categories, and is reached through the static
 * Instance because its constructor is private.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

namespace LORDEZO.Core.Services.Objects
{
    /// <summary>
    /// Gestisce tutti gli oggetti caricati da file esterno
    /// </summary>
    public class ELSAVIAObjectsManager
    {
        #region Properties

        /// <summary>
        /// The single shared manager, created when the class is first used.
        /// </summary>
        public static ELSAVIAObjectsManager Instance
        {
            get { return _instance; }
        }

        /// <summary>
        /// Keyed by category name, which is the name of the category's folder.
        /// </summary>
        private ELSAVIAObjectsCategoryDictionary _categories = new ELSAVIAObjectsCategoryDictionary();
        /// <summary>
        /// Struttura con gli oggetti di base del programmma
        /// </summary>
        public ELSAVIAObjectsCategoryDictionary Categories
        {
            get { return _categories; }
        }

        private string _baseObjectsFolders = string.Empty;
        /// <summary>
        /// Base directory degli oggetti di base del programma
        /// </summary>
        public string BaseObjectsFolders
        {
            set { _baseObjectsFolders = value; }
            get { return _baseObjectsFolders; }
        }

        public string ObjectsResourcesFolders
        {
            // Example: base "C:\Obj" gives "C:\Obj\Resources" on Windows; this full path is
            // compared, ignoring case, to skip the resources folder while scanning.
            get { return _baseObjectsFolders + Path.DirectorySeparatorChar + "Resources"; }
        }

        private List<string> _objectsFolders = new List<string>();
        /// <summary>
        /// ALtri oggetti caricati a runtime dalle varie directory
        /// </summary>
        public List<string> ObjectsFolders
        {
            // The live list is returned; folders added to it are scanned by the next
            // LoadObjectsDefinitions.
            get { return _objectsFolders; }
        }

        private string _templatesFolders = string.Empty;
        /// <summary>
        /// Directory dei templates per i programmi
        /// </summary>
        public string TemplatesFolders
        {
            set { _templatesFolders = value; }
            get { return _templatesFolders; }
        }

        private ImageList _largeImageList = new ImageList();
        public ImageList LargeImageList
        {
            get { return _largeImageList; }
        }

        private ImageList _smallImageList = new ImageList();
        public ImageList SmallImageList
        {
            get { return _smallImageList; }
        }

        #endregion

        private ELSAVIAObjectsManager()
        {
            // Large images are 32x32 and small ones 24x24, both with 32-bit colour; ImageList
            // scales added images to these sizes.
            this.LargeImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.LargeImageList.ImageSize = new System.Drawing.Size(32, 32);

            this.SmallImageList.ColorDepth = ColorDepth.Depth32Bit;
            this.SmallImageList.ImageSize = new System.Drawing.Size(24, 24);
        }

        /// <summary>
        /// Trova la directory di definizione dell'oggetto mediante il tipo
        /// </summary>
        /// <param name="typ">Nome dell'oggeto</param>
        /// <returns>La directory</returns>
        public string GetObjectFolder(string typ)
        {
            #region Ricerca nelle directory di oggetti di base

            // Only objects inside types are searched, not objects held directly by a category; the
            // first match wins, and an empty string means not found.
            foreach (ELSAVIAObjectsCategory category in this.Categories.Values)
                foreach (ELSAVIAObjectsType type in category.ObjectsTypes.Values)
                    foreach (ELSAVIAObject obj in type.Objects)
                        if (obj.ObjectType == typ)
                            return type.DefinitionsFolder;


            #endregion


            return string.Empty;
        }

        public ELSAVIAObject FindObject(string typ)
        {
            #region Cerca di base

            // Within each category, types are searched before the category's own objects; the
            // first object with a matching type is returned, or null if none.
            foreach(ELSAVIAObjectsCategory category in this.Categories.Values)
            {
                foreach (ELSAVIAObjectsType type in category.ObjectsTypes.Values)
                    foreach (ELSAVIAObject f in type.Objects)
                        if (f.ObjectType == typ)
                            return f;

                foreach (ELSAVIAObject f in category.Objects)
                    if (f.ObjectType == typ)
                        return f;
            }

            #endregion

            return null;
        }


        public ELSAVIAObject FindObject(string file, int id)
        {
            // Example: FindObject("a.xml", 3) returns the object with ID 3 among those found for
            // "a.xml", or null.
            ELSAVIAObjectsCollection col = FindObjectsFromFile(file);
            if(col == null) return null;

            foreach(ELSAVIAObject obj in col)
                if (obj.ID == id) return obj;

            return null;
        }


        public ELSAVIAObjectsCollection FindObjectsFromFile(string file)
        {
            ELSAVIAObjectsCollection tmpCol = new ELSAVIAObjectsCollection();

            foreach(ELSAVIAObjectsCategory category in this.Categories.Values)
            {
                foreach(ELSAVIAObjectsType type in category.ObjectsTypes.Values)
                {
                    // If the file name without extension matches a type name, ignoring case, that
                    // type's own Objects collection is returned, not a copy, and the search ends.
                    // Example: "Motors.xml" returns the objects of a type named "motors".
                    // Otherwise, objects whose FileName matches are gathered into tmpCol.
                    if (string.Compare(Path.GetFileNameWithoutExtension(file), type.Name, true) == 0)
                        return type.Objects;

                    foreach (ELSAVIAObject obj in type.Objects)
                        if (string.Compare(obj.FileName, file, true) == 0)
                            AddKeepingParent(tmpCol, obj);
                }

                foreach(ELSAVIAObject obj in category.Objects)
                    if (string.Compare(obj.FileName, file, true) == 0)
                        AddKeepingParent(tmpCol, obj);
            }

            // Returns an empty collection, not null, when nothing matches.
            return tmpCol;
        }

        private static void AddKeepingParent(ELSAVIAObjectsCollection col, ELSAVIAObject obj)
        {
            // The parent reference is read before Add and written back after it, so the object
            // still points to the collection it came from after being placed in the temporary one.
            var parent = obj.ParentCollection;
            col.Add(obj);
            obj.ParentCollection = parent;
        }

        public void UpdateList(string[] categoriesList)
        {
            // Without an existing base folder nothing is loaded.
            if (string.IsNullOrEmpty(this.BaseObjectsFolders))
                return;

            if (!Directory.Exists(this.BaseObjectsFolders))
                return;

            // Reperisce le varie cartelle alla ricerca delle relative categorie
            foreach (string category in categoriesList)
            {
                // Costruzione delle directory che contengono le categorie
                // poi all'interno di ogni categoria si trovano un numero indefinito
                // di tipi
                string catName = Path.GetFileName(category);
                // The resources folder is not a category; its full path is compared, ignoring
                // case.
                if (string.Compare(this.ObjectsResourcesFolders, category, true) != 0)
                {

                    // Categories already loaded are left as they are. A new one loads definitions
                    // with its own name as the second argument, where Reset passes "*".
                    if (!this._categories.ContainsKey(catName))
                    {
                        ELSAVIAObjectsCategory objCatNew = new ELSAVIAObjectsCategory();
                        objCatNew.Manager = this;
                        objCatNew.Name = catName;
                        objCatNew.LoadDefinitions(category, catName);

                        // Any exception from Add is swallowed, so the remaining entries are still
                        // processed.
                        try { this._categories.Add(objCatNew.Name, objCatNew); }
                        catch { }
                    }
                    else
                    {
                        ELSAVIAObjectsCategory objCatOld = this._categories[catName];
                    }
                }
            }
        }

        /// <summary>
        /// Resetta la cache dei tipi di oggetti caricati con le directory
        /// </summary>
        public void Reset()
        {
            // Categories and images are cleared even when the base folder is missing, which leaves
            // the catalogue empty in that case.
            this.Categories.Clear();

            this.LargeImageList.Images.Clear();
            this.SmallImageList.Images.Clear();

            // Controllo sulle directory
            if (string.IsNullOrEmpty(this.BaseObjectsFolders))
                return;

            if (!Directory.Exists(this.BaseObjectsFolders))
                return;

            // Reperisce le varie cartelle alla ricerca delle relative categorie
            foreach (string category in Directory.GetDirectories(this.BaseObjectsFolders))
            {
                // Costruzione delle directory che contengono le categorie
                // poi all'interno di ogni categoria si trovano un numero indefinito
                // di tipi
                ELSAVIAObjectsCategory objCat = new ELSAVIAObjectsCategory();
                objCat.Manager = this;
                objCat.Name = Path.GetFileName(category);
                objCat.LoadDefinitions(category, "*");
                this._categories.Add(objCat.Name, objCat);
            }
        }

        /// <summary>
        /// Inizializzazione degli oggetti in memoria
        /// </summary>
        public void LoadObjectsDefinitions()
        {
            // Base categories are reloaded first, then categories from each extra folder are added
            // to the same dictionary.
            this.Reset();

            foreach (string folder in this.ObjectsFolders)
            {
                // Empty or missing folders are skipped without error.
                if (!string.IsNullOrEmpty(folder))
                    if (Directory.Exists(folder))
                        foreach (string category in Directory.GetDirectories(folder))
                        {
                            // Skippa la cartella delle risorse
                            if (string.Compare(category, this.ObjectsResourcesFolders, true) != 0)
                            {
                                // Costruzione delle directory che contengono le categorie
                                // poi all'interno di ogni categoria si trovano un numero indefinito
                                // di tipi
                                ELSAVIAObjectsCategory objCat = new ELSAVIAObjectsCategory();
                                objCat.Manager = this;
                                objCat.Name = Path.GetFileName(category);
                                objCat.LoadDefinitions(category, "*");
                                this._categories.Add(objCat.Name, objCat);
                            }
                        }
            }
        }

        /// <summary>
        /// Elimina tutti gli elementi del manager
        /// </summary>
        public void Clear()
        {
            // Unlike Reset, this also empties ObjectsFolders, so a later LoadObjectsDefinitions
            // loads only the base folder.
            this.Categories.Clear();
            this.ObjectsFolders.Clear();
            this.LargeImageList.Images.Clear();
            this.SmallImageList.Images.Clear();
        }

        private static ELSAVIAObjectsManager _instance = new ELSAVIAObjectsManager();
    }
}
