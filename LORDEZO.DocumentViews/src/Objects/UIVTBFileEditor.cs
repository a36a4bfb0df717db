using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.IO;
using System.Runtime;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// UIVTBFileEditor
    /// <br>Facilitator of assistance to select a file.</br>
    /// </summary>
    public class UIVTBFileEditor : UIDialogEditor
    {
        /// <summary>
        /// Edit Value
        /// <br>Returns the file name chosen in an open file dialog, or the unchanged value.</br>
        /// </summary>
        /// <param name="context">Context</param>
        /// <param name="provider">Service provider</param>
        /// <param name="value">Value</param>
        /// <returns>Object</returns>
        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            FileDialog ofd = new OpenFileDialog();
            ofd.CheckFileExists = true;
            ofd.CheckPathExists = true;
            ofd.Title = "Select Filename";
            // A non-string value leaves the dialog without a preset name.
            ofd.FileName = value as string;
            ofd.Filter = "All Files (*.*)|*.*";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                // The existence check is repeated after the dialog; a missing file keeps the old
                // value.
                if (File.Exists(ofd.FileName))
                    value = ofd.FileName;
            }
            return value;
        }
    }
}
