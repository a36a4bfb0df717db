/*
 * Lets the user pick a variable from the project objects browser, opened on its variables list
 * with VarTypes set to vtBit. On OK the form's Value is returned; otherwise the incoming value is.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;
using System.Runtime;
using LORDEZO.Core;

namespace LORDEZO.DocumentViews.Objects
{
    public class UIVTBViariableBitEditor : LORDEZO.DocumentViews.Objects.UIDialogEditor
    {
        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ELSAVIAPrjObjectsBrowserForm frm = new ELSAVIAPrjObjectsBrowserForm(ELSAVIAGlobalProject.GlobalProject);            
            frm.SelectedList = ELSAVIAPrjObjectsBrowserForm.SelectedView.pxVariablesListView;
            // This filter is the only difference from UIVTBViariableEditor.
            frm.VarTypes = LORDEZO.Core.Forms.VariableTypes.vtBit;
            // The current value is handed to the form as text.
            frm.Value = value.ToString();
            if (frm.ShowDialog() != DialogResult.OK)
            {
                return value;
            }
            value = frm.Value;
            return value;
        }
    }
}
