using System;
using System.Windows.Forms;

using FastColoredTextBoxNS;

using Velrazo.Core.Globalization;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;
using ValmeTix.Forms.Editors.Text.ELSAVIA;

namespace LORDEZO.DocumentViews.ObjectsEditor
{
    /// <summary>
    /// Dedicated code editor for Object.
    /// </summary>
    public class ELSAVIAObjectCodeEditor : PxELSAVIATextEditor
    {
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ELSAVIAObjectCodeEditor() : base()
        {
        }
    }
}
