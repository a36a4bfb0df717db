/*
 * Discovers code generator plug-ins. Initialize reads every *.codegen XML file in a folder, builds
 * an ELSAVIACodeGeneratorDefs from its single Definition element, loads the named assembly from
 * the same folder and registers it under its LanguageID. CreateCodeGenerator looks up a language
 * ID and returns that definition's GeneratorObject, which is instantiated from the loaded assembly
 * on first access and cached. Files that fail to parse, load or register are skipped without
 * notice.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml;

namespace LORDEZO.Core.CodeGenerator
{
    public class ELSAVIACodeGeneratorDefs
    {
        /// <summary>
        /// Set only by LoadAssembly; until then GeneratorObject returns null.
        /// </summary>
        protected Assembly _asm;
        /// <summary>
        /// Cached after the first successful creation, so every later access returns the same
        /// instance.
        /// </summary>
        protected IVTBCodeGenerator _generatorObject;

        public ELSAVIACodeGeneratorDefs()
        {
   
        }
   

        public string Name
        {
            get;
            set;
        }

        public string LanguageID
        {
            get;
            set;
        }

        public string AssemblyName
        {
            get;
            set;
        }

        public string ObjectName
        {
            get;
            set;
        }

        /// <summary>
        /// The assembly file is looked up beside the .codegen files, so AssemblyName must already
        /// be set, as FromXml does. Assembly.LoadFile expects a fully qualified path.
        /// </summary>
        public void LoadAssembly(string pth)
        {
            string apth = System.IO.Path.Combine(pth, this.AssemblyName);
            _asm = Assembly.LoadFile(apth);
        }

        /// <summary>
        /// Creates the instance lazily by the full type name in ObjectName. An unknown type gives
        /// null. A MissingMethodException, such as a type without a public parameterless
        /// constructor, is logged and also gives null. A created object that is not an
        /// IVTBCodeGenerator is cast to null, so creation is tried again on the next access.
        /// </summary>
        public IVTBCodeGenerator GeneratorObject
        {
            get
            {
                if (_generatorObject != null) return _generatorObject;

                if (_asm != null)
                {
                    object cgobj = null;
                    try
                    {
                        _asm.GetExportedTypes();
                        cgobj = _asm.CreateInstance(this.ObjectName);
                    }
                    catch (MissingMethodException mmex)
                    {
                        Services.ELSAVIAServiceManager.LoggingService.Error(mmex.Message, mmex);
                        cgobj = null;
                    }

                    if (cgobj != null)
                    {
                        _generatorObject = cgobj as IVTBCodeGenerator;
                        return _generatorObject;
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// Returns null for a null or childless node. Unknown child elements are ignored, missing
        /// ones leave their property null, and a repeated element keeps its last value.
        /// </summary>
        public static ELSAVIACodeGeneratorDefs FromXml(System.Xml.XmlNode node)
        {
            if (node == null) return null;
            if (!node.HasChildNodes) return null;

            ELSAVIACodeGeneratorDefs def = new ELSAVIACodeGeneratorDefs();
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name == "Name")
                    def.Name = n.InnerText;

                else if (n.Name == "LanguageID")
                    def.LanguageID = n.InnerText;                

                else if (n.Name == "AssemblyName")
                    def.AssemblyName = n.InnerText;

                else if (n.Name == "ObjectName")
                    def.ObjectName = n.InnerText;               
            }
            return def;
        }
    }

    public class ELSAVIACodeGeneratorsCollection: Dictionary<string, ELSAVIACodeGeneratorDefs>
    {
        public ELSAVIACodeGeneratorsCollection()
        {
        }
    }

    public static class ELSAVIACodeGeneratorFactory
    {
        /// <summary>
        /// One registry for the whole process, keyed by LanguageID with the default case-sensitive
        /// comparer; Initialize clears it.
        /// </summary>
        private static ELSAVIACodeGeneratorsCollection _generators = new ELSAVIACodeGeneratorsCollection();

        public static void Initialize(string path)
        {
            _generators.Clear();

            // This call sits outside the per-file try, so a missing folder throws out of
            // Initialize.
            string[] codegenFiles=  System.IO.Directory.GetFiles(path, "*.codegen");

            if (codegenFiles == null) return;

            // One document is reused; each Load replaces its previous contents.
            XmlDocument xmlDoc = new System.Xml.XmlDocument();

            foreach (string file in codegenFiles)
            {
                try
                {
                    xmlDoc.Load(file);
                    XmlNodeList nodeList = xmlDoc.GetElementsByTagName("Definition");
                    if (nodeList == null) continue;
                    // A file with no Definition element, or more than one, is skipped.
                    if (nodeList.Count != 1) continue;

                    ELSAVIACodeGeneratorDefs def = ELSAVIACodeGeneratorDefs.FromXml(nodeList[0]);
                    if (def != null)
                    {
                        def.LoadAssembly(path);
                        // Add throws on a LanguageID already registered; the catch drops that file
                        // and the earlier registration stays.
                        _generators.Add(def.LanguageID, def);
                    }
                }
                catch
                {
                }
            }                                               
        }

        /// <summary>
        /// Returns null for an unknown language ID and also when the generator object could not be
        /// created.
        /// </summary>
        public static IVTBCodeGenerator CreateCodeGenerator(string l)
        {
            if (_generators.ContainsKey(l))
            {
                return _generators[l].GeneratorObject;
            }
            return null;
        }
    }
}
