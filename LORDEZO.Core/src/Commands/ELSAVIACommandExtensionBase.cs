/*
 * Holds the project manager passed to Init and reports itself as a command extension. Id, Text and
 * ParentMenuItem are plain settable properties. Run does nothing unless a subclass overrides it,
 * and Output always reads null.
 */
using System;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Services;
using LORDEZO.Core.Project;

namespace LORDEZO.Core.Commands
{
    public class ELSAVIACommandExtensionBase : IVTBCommandExtension, IVTBExtension
    {
        /// <summary>
        /// Stays null until Init succeeds, so an overridden Run must not rely on it before Init has
        /// been called.
        /// </summary>
        protected ELSAVIAProjectManager _project = null;

        #region IVTBCommandExtension Members

        public virtual void Run()
        {
        }

        /// <summary>
        /// Anything but a ELSAVIAProjectManager, null included, throws and leaves _project unchanged.
        /// </summary>
        public virtual void Init(object obj)
        {
            ELSAVIAProjectManager prj = obj as ELSAVIAProjectManager;
            if (prj == null) throw new ApplicationException("Gestore progetto non valido");
            _project = prj;
        }

        public string Id
        {
            get;
            set;
        }

        public string Text
        {
            get;
            set;
        }

        public string ParentMenuItem
        {
            get;
            set;
        }

        #endregion

        #region IVTBExtension Members

        public ExtensionType PluginType
        {
            get
            {
                return ExtensionType.Command;
            }
        }

        public IVTBOutput Output
        {
            get
            {
                // The getter always returns null and the setter discards its value, so these
                // extensions never keep an output channel.
                return null;
            }
            set
            {
            }
        }

        #endregion
    }
}
