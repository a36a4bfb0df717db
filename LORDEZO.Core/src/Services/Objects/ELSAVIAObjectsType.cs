/*
 * Represents one object type: the folder its definitions came from, its name, and the objects
 * parsed from that folder. LoadDefinitions fills the collection. Manager links the type to the
 * objects service and is passed to the parser as it stands at load time.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.IO;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectsType
    {
        // Fields...
        private ELSAVIAObjectsService _manager;
        private String _definitionsFolder = String.Empty;

        private String _name =String.Empty;
        /// <summary>
        /// Created once and never replaced. FindObjectsFromFile in the service can hand this same
        /// instance to callers.
        /// </summary>
        private ELSAVIAObjectsCollection _objects = new ELSAVIAObjectsCollection();

        public String DefinitionsFolder
        {
            get { return _definitionsFolder; }
            set { _definitionsFolder = value; }
        }

        public String Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public ELSAVIAObjectsCollection Objects
        {
            get { return _objects; }
        }

        public ELSAVIAObjectsService Manager
        {
            get { return _manager; }
            set { _manager = value; }
        }

        public void LoadDefinitions(String folder, String name)
        {
            // The folder is stored before it is read, so DefinitionsFolder is set even if GetFiles
            // throws.
            _definitionsFolder = folder;
            // Every file in the folder is tried, not only XML files. GetFiles throws
            // DirectoryNotFoundException if the folder is missing.
            String[] filesXml = Directory.GetFiles(_definitionsFolder);

            foreach (String f in filesXml)
            {
                ELSAVIAObject obj = ELSAVIAObjectDataParser.ParseObjectFile(f, this.Manager);

                // A null result from the parser skips that file.
                if (obj != null)
                {
                    // Adding through the collection sets each object's ParentCollection and raises
                    // ObjectAdded. The list is not cleared first, so loading twice adds the
                    // objects again.
                    _objects.Add(obj);
                }
            }
        }

        private void ParseDefinitionsFile(String file)
        {
            if (!File.Exists(file))
            {
                return;
            }

            ELSAVIAObjectDefs code = new ELSAVIAObjectDefs();

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            try
            {
                doc.Load(file);
                XmlNodeList nodeList = doc.GetElementsByTagName("ELSAVIAObject");

                if ((nodeList != null) && (nodeList.Count > 0))
                {
                    foreach (XmlNode node in nodeList)
                    {
                        node.Value.ToUpper(System.Globalization.CultureInfo.InvariantCulture);
                        if (node.Value == "CODETYPE")
                        {
                            if (node.InnerText != "1")
                            {
                                ELSAVIAObject obj = new ELSAVIAObject();
                            }
                        }
                        else
                        {
                            if (node.Value == "CODE")
                            {
                                XmlNode subNode = node.FirstChild;
                                if ((subNode != null) && (subNode is XmlCDataSection))
                                {
                                    String[] lines = subNode.InnerText.Split(new char[] { '\n' });

                                    code.AddRange(lines);

                                    ELSAVIAObjectImporter importer = new ELSAVIAObjectImporter();
                                    ELSAVIAObject obj = importer.ImportObject(code);


                                    obj.Manager = this.Manager;
                                    _objects.Add(obj);

                                    //Carico l'immagine associata all'oggetto
                                    Image img = obj.Image;
                                    if (img != null)
                                    {
                                        String imageName = obj.ImageFile;
                                        this.Manager.LargeImageList.Images.Add(imageName, img);
                                        this.Manager.SmallImageList.Images.Add(imageName, img);
                                    }

                                }
                            }                           
                        }
                    }
                }

            }
            catch
            {
            }
        }

    }
}
