/*
 * Lets the user pick an object name from the project objects browser, opened on its objects list.
 * On OK the form's Value becomes the result; any other dialog result keeps the incoming value.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;
using System.Runtime;

namespace LORDEZO.DocumentViews.Objects
{	
	public class UIVTBObjectEditor : LORDEZO.DocumentViews.Objects.UIDialogEditor
	{
        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ELSAVIAPrjObjectsBrowserForm frm = new ELSAVIAPrjObjectsBrowserForm(LORDEZO.Core.ELSAVIAGlobalProject.GlobalProject);
            frm.SelectedList = ELSAVIAPrjObjectsBrowserForm.SelectedView.pxObjectsListView;
            
            // The current value is handed to the form as text before the dialog opens.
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
