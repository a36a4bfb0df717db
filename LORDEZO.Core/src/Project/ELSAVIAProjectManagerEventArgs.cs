/*
 * Holds the data passed with project-manager events as a set of properties, each a plain get/set
 * over its own private field. Nothing is validated or derived, so whoever raises the event sets
 * only the fields that event needs and the rest stay null. Cancel starts false, and a handler can
 * set it to ask that the action be stopped.
 */
#region Using Directives

using ValmeTix;
using ValmeTix.Data;

using System;

using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;

#endregion

namespace LORDEZO.Core.Project
{
    public class ELSAVIAProjectManagerEventArgs : EventArgs
    {
        #region Private Fields

        /// <summary>
        /// Starts false, so an event goes ahead unless a handler sets Cancel to true; nothing in
        /// this class reads the flag.
        /// </summary>
        private bool _cancel = false;
        private string _filename;
        private string _text;
        private ELSAVIADocument _document;
        private ELSAVIAObject _object;
        private ELSAVIAVariablesManagerEventArgs _vmEventArgs;
        private ELSAVIAReference _reference;
        private ValmeTixPOU _pouObject;
        /// <summary>
        /// Paired with _newPOUName, but neither name is checked against the other or against
        /// _pouObject.
        /// </summary>
        private string _oldPOUName;
        private string _newPOUName; 
        
        #endregion

        #region Constructors

        /// <summary>
        /// Assigns nothing, so every field except _cancel stays null until a property is set.
        /// </summary>
        public ELSAVIAProjectManagerEventArgs() { ; }

        #endregion

        #region Public Properties

        public bool Cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }

        public string Filename
        {
            get { return _filename; }
            set { _filename = value; }
        }

        public string Text
        {
            get { return _text; }
            set { _text = value; }
        }

        public ELSAVIADocument Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public ELSAVIAObject Object
        {
            get { return _object; }
            set { _object = value; }
        }

        public ELSAVIAVariablesManagerEventArgs VariableManagerEventArgs
        {
            get { return _vmEventArgs; }
            set { _vmEventArgs = value; }
        }

        public ELSAVIAReference Reference
        {
            get { return _reference; }
            set { _reference = value; }
        }

        public ValmeTixPOU POUObject
        {
            get { return _pouObject; }
            set { _pouObject = value; }
        }

        public string OldPOUName
        {
            set { _oldPOUName = value; }
            get { return _oldPOUName; }
        }

        public string NewPOUName
        {
            set { _newPOUName = value; }
            get { return _newPOUName; }
        }        

        #endregion
    }
}
