/*
 * Lets the user pick a function block name from the project objects browser, opened on its
 * function-block list. On OK the form's Value becomes the result; any other dialog result returns
 * the incoming value unchanged.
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
	public class UIVTBFunctionEditor : LORDEZO.DocumentViews.Objects.UIDialogEditor
	{        
        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            ELSAVIAPrjObjectsBrowserForm frm = new ELSAVIAPrjObjectsBrowserForm(ELSAVIAGlobalProject.GlobalProject);                        
            frm.SelectedList = ELSAVIAPrjObjectsBrowserForm.SelectedView.pxFunctionBlocksListView;                    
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
