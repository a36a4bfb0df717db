/*
 * Opens the motor-drives editor dialog modally and returns the property value unchanged, whatever
 * the dialog result. The form receives no project or value from this editor.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;
using System.Runtime;
using LORDEZO.Core.Services;
using LORDEZO.Forms.MotorDrives;

namespace LORDEZO.DocumentViews.Objects
{    
    public class UIMotorDrivePropEditor : LORDEZO.DocumentViews.Objects.UIDialogEditor
    {
        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ELSAVIAMotorDrivesEditorForm frm = new ELSAVIAMotorDrivesEditorForm();           
            frm.ShowDialog();
            return value;
        }
    }
}
