/*
 * Caches drive definitions keyed by file name; each file is loaded at most once from the base
 * folder given to the constructor.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Security.Cryptography;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectDriveDefinitionsManager : Dictionary<string, ELSAVIAObjectDriveDefinitions>
    {
        #region Properties

        private string basePath = "";

        #endregion

        #region Public Methods

        public ELSAVIAObjectDriveDefinitionsManager(string pth)
            : base()
        {
            this.basePath = pth;
        }

        /// <summary>
        /// Does nothing if the name is already cached. A file that fails to load is not added, so a
        /// later call tries it again. The key is the name as passed in, not the combined path.
        /// </summary>
        public void LoadFromFile(string filename)
        {
            if (this.ContainsKey(filename)) { return; }
            string mFile = Path.Combine(this.basePath, filename);
            ELSAVIAObjectDriveDefinitions mTmp = new ELSAVIAObjectDriveDefinitions();
            if (mTmp.Load(mFile))
            {
                this.Add(filename, mTmp);
            }
        }

        #endregion
    }
}
