/*
 * Stores a help document name and a map of named settings, and gives subclasses empty virtual show
 * methods plus a ShowHelpRequest event they raise through OnShowHelpRequest. The constructor can
 * call the virtual Initialize, so a subclass does its setup there rather than in its own
 * constructor body.
 */
using System;
using System.Collections.Generic;


namespace LORDEZO.Core.Services.Help
{
    public class ELSAVIAHelpManagerBase : IVTBHelpManager
    {
        protected Dictionary<String, Object> _settingsValue = new Dictionary<String, Object>();
        protected String _helpDocument=String.Empty;

        /// <summary>
        /// With init true, the overriding Initialize runs before any derived constructor body.
        /// Derived field initializers have already run, so the override can set fields that have
        /// initial values.
        /// </summary>
        public ELSAVIAHelpManagerBase(bool init)
        {
            if (init)
            {
                Initialize(); 
            }
        }

        public virtual String HelpDocument 
        {
            get { return _helpDocument; }
            set { _helpDocument = value; }
        }

        public virtual void SetSettingValue(String name, Object value)
        {
            // Keys use the default string comparer, so "Path" and "path" are stored as two
            // separate settings.
            if (!_settingsValue.ContainsKey(name))
            {
                _settingsValue.Add(name, value);
                return;
            }

            _settingsValue[name] = value;
        }

        /// <summary>
        /// Returns defValue only when the name was never set. A stored null is returned as null.
        /// </summary>
        public virtual Object GetSettingValue(String name, Object defValue)
        {
            if (!_settingsValue.ContainsKey(name))
            {
                return defValue;
            }
            
            return _settingsValue[name];
        }

        public virtual void Initialize()
        {
        }

        public virtual void ShowApplicationHelp(ELSAVIAHelpReference helpRef)
        {
        }

        public virtual void ShowObjectHelp(string objTypeName)
        {

        }

        public virtual void ShowHelp(string tagName)
        {

        }


        public event ShowHelpRequestHandler ShowHelpRequest;

        protected void OnShowHelpRequest(Object data)
        {
            if (ShowHelpRequest != null)
            {
                ShowHelpRequest(data);
            }
        }
    }

}
