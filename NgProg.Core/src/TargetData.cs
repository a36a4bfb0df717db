/*
 * Describes one programmable target as read from the definitions XML. It holds a numeric type id,
 * type name and display name, a firmware name reference, Ethernet upload settings, code upload
 * settings, a serial wait time, aliases and a UI image. The constructor seeds FWNameRef and Alias
 * with the type name, so a target is found by its type name through the alias check too.
 * TargetManager fills in the other settings through the setters.
 */
using System.Collections.Generic;

namespace NgProg.Core
{
    public class TargetData
    {
        protected int _targetType;
        protected string _typeName = "";
        protected string _name = "";
        protected string _fwNameRef = "";
        /// <summary>
        /// Also the value TargetManager falls back to when the UploadEthAddress attribute cannot be
        /// parsed.
        /// </summary>
        protected int _uploadEthAddress = 0x200;
        protected string _imageFile = "";
        protected bool _uploadWithEth = false;
        protected int _codeUploadAddress;
        protected int _codeUploadSize;
        protected bool _codeUploadEnable;

        protected int _serailWaitCmdTime = 0;
        protected List<string> _alias = new List<string>();


        /// <summary>
        /// The id need not be unique; TargetManager groups targets that share it.
        /// </summary>
        public TargetData(int id, string typName, string name)
        {
            _targetType = id;
            _typeName = typName;
            _name = name;
            _fwNameRef = _typeName;
            // The type name always comes first in Alias, ahead of any aliases added from the XML.
            _alias.Add(this.TypeName);
        }

        public int TargetType { get { return _targetType; } }
        public string TypeName { get { return _typeName; } }
        public string Name { get { return _name; } }
        public string FWNameRef {
            get { return _fwNameRef; }
            set { _fwNameRef = value; }
        }

        public bool UploadWithEth {
            get { return _uploadWithEth; }
            set { _uploadWithEth = value; }
        }

        public bool CodeUploadEnable
        {
            get { return _codeUploadEnable; }
            set { _codeUploadEnable = value; }
        }
        public int CodeUploadAddress
        {
            get { return _codeUploadAddress; }
            set { _codeUploadAddress = value; }
        }
        public int CodeUploadSize
        {
            get { return _codeUploadSize; }
            set { _codeUploadSize = value; }
        }

        public int UploadEthAddress
        {
            get { return _uploadEthAddress; }
            set { _uploadEthAddress = value; }
        }

        public string ImageFile
        {
            get { return _imageFile; }
            set { _imageFile = value; }
        }

        
        public int SerialWaitCmdTime
        {
            get { return _serailWaitCmdTime; }
            set { _serailWaitCmdTime = value; }
        }

        public List<string> Alias { get { return _alias; } }
        
        /// <summary>
        /// Typed as object and filled with whatever the UI provider's FindImage returns; stays null
        /// if that lookup throws.
        /// </summary>
        public object Image { get; set; }

        /// <summary>
        /// Gives the display name, so code that formats a target as text shows Name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
    }
}
