/*
 * Manages the EtherCAT configuration of a project: which generated files belong to which build
 * condition, and the pxe file that carries variables and code sections. VTBHWEthercatManager
 * builds the pxe file from SourceFilename through ELSAVIAEthercatDataManager, passing itself as
 * provider, and loads it into ELSAVIAPxeFileManager. The pxe manager reads variables from the
 * VAR_INPUT and VAR_OUTPUT records and code lines from CODE_INIT_TASK and CODE, and emits the
 * main-init call from the parser's start address. VTBHWEthercatFileInfosCollection writes file
 * entries to XML and reads them back.
 */
using EldeTro.Ethercat;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Target;
using Velrazo.Core.Xml;

namespace LORDEZO.Core.HWConfig.Ethercat
{
    /// <summary>
    /// One EtherCAT file entry: output name, source name and the build condition it applies to.
    /// </summary>
    public class VTBHWEthercatFileInfo
    {
        public VTBHWEthercatFileInfo()
        {

        }
        /// <summary>
        /// Copy constructor; a null source leaves all three properties null.
        /// </summary>
        public VTBHWEthercatFileInfo(VTBHWEthercatFileInfo src)
        {
            if (src == null)
                return;

            this.Filename = src.Filename;
            this.SourceFile = src.SourceFile;
            this.BuildCondition = src.BuildCondition;
        }
        public VTBHWEthercatFileInfo Clone()
        {
            return new VTBHWEthercatFileInfo(this);
        }

        public string Filename
        {
            get;
            set;
        }

        public string SourceFile
        {
            get;
            set;
        }

        public string BuildCondition
        {
            get;
            set;
        }
    }
    public class VTBHWEthercatFileInfosCollection : List<VTBHWEthercatFileInfo>
    {
        public const string Ethercat_Files = "Files";
        public const string Ethercat_File = "File";
        public const string Ethercat_Filename = "Filename";
        public const string Ethercat_SourceFilename = "SourceFilename";
        public const string Ethercat_BuildCondition = "BuildCondition";

        public VTBHWEthercatFileInfosCollection()
        {
        }
        /// <summary>
        /// Deep copy: each entry is cloned, so editing the copy leaves src untouched.
        /// </summary>
        public VTBHWEthercatFileInfosCollection(VTBHWEthercatFileInfosCollection src)
        {
            if (src == null)
                return;
            if (src.Count <= 0)
                return;
            foreach (var info in src)
            {
                Add(info.Clone());
            }
        }

        public VTBHWEthercatFileInfosCollection Clone()
        {
            return new VTBHWEthercatFileInfosCollection(this);
        }

        /// <summary>
        /// With a single entry that entry is returned whatever its condition; otherwise the first
        /// entry whose BuildCondition equals name exactly, or null.
        /// </summary>
        public VTBHWEthercatFileInfo FindFromBuildCondition(string name)
        {
            if (Count <= 0)
                return null;

            if (Count == 1)
                return this[0];

            foreach (var info in this)
            {
                if (info.BuildCondition == name)
                    return info;
            }

            return null;
        }

        /// <summary>
        /// Unlike the copy constructor, this shares the entry objects with src instead of cloning
        /// them.
        /// </summary>
        public void CopyFrom(VTBHWEthercatFileInfosCollection src)
        {
            this.Clear();
            if (src == null)
                return;
            if (src.Count <= 0)
                return;
            this.AddRange(src);
        }

        /// <summary>
        /// Always clears first, then reads only when node is named Files, taking each File child
        /// and ignoring any other children.
        /// </summary>
        public void Fromxml(XmlNode node)
        {
            this.Clear();
            if (node == null)
                return;
            if (!node.HasChildNodes)
                return;
            if (node.Name != Ethercat_Files)
                return;
            foreach (XmlNode n in node.ChildNodes)
            {
                if (n.Name != Ethercat_File)
                    continue;

                // A File child missing any of the three attributes fails when its Value is read;
                // the error is logged and only that entry is skipped.
                try
                {
                    XmlAttribute att_filename = n.Attributes[Ethercat_Filename];
                    XmlAttribute att_source = n.Attributes[Ethercat_SourceFilename];
                    XmlAttribute att_build = n.Attributes[Ethercat_BuildCondition];

                    VTBHWEthercatFileInfo info = new VTBHWEthercatFileInfo();
                    info.Filename = att_filename.Value;
                    info.SourceFile = att_source.Value;
                    info.BuildCondition = att_build.Value;

                    this.Add(info);
                }
                catch (Exception ex)
                {
                    ELSAVIAServiceManager.LoggingService.Error(ex.Message, ex);
                }
            }
        }

        public void ToXml(PxXmlOutput output)
        {
            if (output == null)
                return;

            // Writes a Files element whose File children each carry the three attributes, matching
            // what Fromxml reads back.
            output.Node(Ethercat_Files).Within();
            foreach (var info in this)
            {
                output.Node(Ethercat_File)
                    .Attribute(Ethercat_Filename, info.Filename)
                    .Attribute(Ethercat_SourceFilename, info.SourceFile)
                    .Attribute(Ethercat_BuildCondition, info.BuildCondition);
            }
            output.EndWithin();
        }
    }

    public class ELSAVIAPxeFileManager //gestisce il file pxe
    {
        ELSAVIAPxeFileParser _parser = null;
        public ELSAVIAPxeFileManager()
        {
            _parser = new ELSAVIAPxeFileParser();
        }
        public ELSAVIAPxeRecordsCollection Records
        {
            get
            {
                return _parser.Records;
            }
        }
        public bool Load(string filename)
        {
            return _parser.Load(filename);
        }

        public int RiempiDatiEthercat(BinaryWriter bw, ref int addr)
        {
            return _parser.RiempiDatiEthercat(bw, ref addr);
        }
        /// <summary>
        /// Inputs are listed before outputs; lines that VarFromString rejects are left out.
        /// </summary>
        public VTBVCBVariablesCollection GetVariables(IVTBTarget target)
        {
            VTBVCBVariablesCollection vars = new VTBVCBVariablesCollection();

            if (this.Records.ContainsKey("VAR_INPUT"))
            {
                foreach (var mode in Records["VAR_INPUT"].Data)
                {
                    VTBVCBVariable var = this.VarFromString(mode, target);
                    if (var != null)
                        vars.Add(var);
                }
            }
            if (this.Records.ContainsKey("VAR_OUTPUT"))
            {
                foreach (var mode in Records["VAR_OUTPUT"].Data)
                {
                    VTBVCBVariable var = this.VarFromString(mode, target);
                    if (var != null)
                        vars.Add(var);
                }
            }
            return vars;
        }
        public string GetCompileCode(int taskId, int sectionId)
        {
            if (taskId == -1)
            {
                switch (sectionId)
                {
                    case 0:
                        return GetInitTaskPlcCode();
                    case 1:
                        return GetTaskPlcCode();
                }
            }
            else if (taskId == 1)
            {
                if (sectionId == 0)
                    return GetMainInitCode();
            }
            return string.Empty;
        }

        public string GetInitTaskPlcCode()
        {
            StringBuilder sb = new StringBuilder();
            if (this.Records.ContainsKey("CODE_INIT_TASK"))
            {
                foreach (var line in Records["CODE_INIT_TASK"].Data)
                {
                    sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }
        public string GetTaskPlcCode()
        {
            StringBuilder sb = new StringBuilder();
            if (this.Records.ContainsKey("CODE"))
            {
                foreach (var line in Records["CODE"].Data)
                {
                    sb.AppendLine(line);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Emits the parser's start address as the ec_rescfg argument, e.g. ec_rescfg(4096) when
        /// StartAddress is 4096.
        /// </summary>
        public string GetMainInitCode()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendFormat("ec_rescfg({0})\n", this._parser.StartAddress.ToString());
            return sb.ToString();
        }
        /// <summary>
        /// Splits on single spaces and needs at least three tokens: the first is the name, the
        /// third the type and the second is ignored, so "speed : INT" gives name speed and type INT
        /// with its size taken from the target. Repeated spaces create empty tokens that shift
        /// these positions. Any exception, e.g. from a null target, yields null.
        /// </summary>
        public VTBVCBVariable VarFromString(string str, IVTBTarget target)
        {
            VTBVCBVariable var = null;
            if (string.IsNullOrEmpty(str))
                return var;

            VTBVCBVariable v = new VTBVCBVariable();
            try
            {
                string[] tokens = str.Split(' ');
                if (tokens.Length < 3)
                    return null;
                v.Name = tokens[0];
                v.VarType = tokens[2];
                v.VarDim = target.GetByteTypeDimension(v.VarType);
                var = v;
            }
            catch
            {
                var = null;
            }
            return var;
        }
    }

    /// <summary>
    /// Enable and SourceFilename should be set before Filename, because the Filename setter is what
    /// generates and loads the pxe file.
    /// </summary>
    public class VTBHWEthercatManager : ELSAVIAEthercatDefaultProvider //classe principale che gestisce i file per Ethercat
    {
        string _filename = string.Empty;
        public bool Enable
        {
            get;
            set;
        }

        public string LastError
        {
            get;
            set;
        }
        public string Filename
        {
            get
            {
                return _filename;
            }
            // Only when Enable is true and the name is non-empty is a missing pxe file first
            // generated from SourceFilename and the file then loaded; otherwise the name is just
            // stored.
            set
            {
                _filename = value;
                if (this.Enable)
                {
                    if (!string.IsNullOrEmpty(_filename))
                    {
                        if (!File.Exists(_filename))
                            this.CreatePxeFile();
                        _pxeManager.Load(_filename);
                    }
                }
            }
        }

        public string SourceFilename
        {
            get;
            set;
        }
        ELSAVIAPxeFileManager _pxeManager = new ELSAVIAPxeFileManager();
        public ELSAVIAPxeFileManager PxeManager
        {
            get
            {
                return _pxeManager;
            }
        }

        /// <summary>
        /// Empties the records, then sets Filename to empty, which makes its setter skip generating
        /// and loading.
        /// </summary>
        public void Clear()
        {
            _pxeManager.Records.Clear();
            Filename = string.Empty;
            SourceFilename = string.Empty;
        }

        /// <summary>
        /// Unlike the Filename setter, this regenerates the pxe file from the source every time
        /// before loading it; returns false on an empty Filename or failed generation, else the
        /// parser's load result.
        /// </summary>
        public bool LoadFile()
        {
            if (string.IsNullOrEmpty(this.Filename))
            {
                return false;
            }
            if (!this.CreatePxeFile())
                return false;
            return _pxeManager.Load(Filename);
        }

        /// <summary>
        /// LastError is reset first and copied from the data manager when reading the source or
        /// writing the pxe file fails; an empty Filename returns false with LastError left empty.
        /// </summary>
        public bool CreatePxeFile()//build the pxe file
        {
            LastError = string.Empty;
            if (string.IsNullOrEmpty(this.Filename))
                return false;
            string pathIn = Path.GetDirectoryName(Filename);
            ELSAVIAEthercatDataManager mng = new ELSAVIAEthercatDataManager();
            mng.Provider = this;

            if (!mng.LoadFile(this.SourceFilename))
            {
                this.LastError = mng.LastError;
                return false;
            }

            if (!mng.GeneratePxeFile(this.Filename))
            {
                this.LastError = mng.LastError;
                return false;
            }
 
            return true;
        }
    }
}
