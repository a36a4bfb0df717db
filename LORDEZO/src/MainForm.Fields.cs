/*
 * Declares part of the main form: the logger, output, help, bookmark, find, error-list, toolbar
 * and configuration interfaces it implements. It also holds a registry key path, an
 * operation-state enum, and delegate types for cursor changes, state updates and debug-stop
 * handling.
 */
using System;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services;
using LORDEZO.Core.Services.Help;
using LORDEZO.Core.Plugins;
using LORDEZO.Core.Bookmarks;
using LORDEZO.Core.Finder;
using Velrazo.Framework.Forms;
using ValmeTix.Forms.Editors;
using ValmeTix.Forms;

namespace LORDEZO
{
    /// <summary>
    /// ELSAVIA Main form
    /// </summary>
    public partial class MainForm : Form , IPluginsManagerLogger, LORDEZO.Core.Services.IVTBOutput, LORDEZO.Core.Services.Help.IVTBHelpProvider,
        LORDEZO.Core.Bookmarks.IVTBBookmarksListProvider, LORDEZO.Core.Finder.IVTBFindListProvider, LORDEZO.Core.IVTBErrorListProvider,
        ValmeTix.Forms.Editors.IValmeTixToolbarProvider, PxEtCatConfig.IPxEtCatProvider
    { 
    #region fields private e protected
        /// <summary>
        /// Same registry path as Program.appRegKey; keep the two equal if either changes.
        /// </summary>
        private static string appRegKey = @"SOFTWARE\Velrazo\LORDEZO";

        /// <summary>
        /// osNull is -1, so it stays apart from the real operations, which count up from 0.
        /// </summary>
        protected enum OpState
        {
            osNull = -1,
            osBackup = 0,
            osCompiling,
        }

        public delegate void SetCursorAsyncDelegate(System.Windows.Forms.Cursor c);

        protected delegate void UpdateStateDelegate();
        private delegate void DebugStoppedHandler(object sender, EventArgs e);

    #endregion 
    }
}
