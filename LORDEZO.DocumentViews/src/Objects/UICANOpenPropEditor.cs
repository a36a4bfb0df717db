/*
 * Opens the CANOpen editor dialog for the object that ELSAVIAProjectObjectsCtrl reports as
 * current. It shows a warning instead when CANOpen is disabled in the project's hardware
 * configuration. The dialog's result is not read, and the property value is always returned
 * unchanged.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using LORDEZO.Forms;
using LORDEZO.Core.Services.Objects;

using System.Runtime;
using Velrazo.Core.Globalization;
using LORDEZO.Core.Services;
using LORDEZO.Forms.CANOpen;
using Velrazo.Forms;
using LORDEZO.Core.Project;
using LORDEZO.Core;

namespace LORDEZO.DocumentViews.Objects
{    
    public class UICANOpenPropEditor : LORDEZO.DocumentViews.Objects.UIDialogEditor
    {
        protected override object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {          
            // The form is created before the check, so it is built even when the warning path
            // returns early.
            VTBCANOpenEditorForm frm = new VTBCANOpenEditorForm();                 
            if (!ELSAVIAGlobalProject.GlobalProject.HWManager.CanOpenManager.Enable)
            {             
                MessageBox.Show(Locale.Instance["@_Abilitare il protocollo CANOpen nella configurazione hardware"], Locale.Instance["@_Attenzione!"], MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return value;
            }               
            // The device definitions come from the settings service, not from the project.
            frm.VTBCANOpenDevicesDefinitionsManager = ELSAVIAServiceManager.SettingsService.CanopenDefinitionDeviceManager;        
            // The edited node comes from ELSAVIAProjectObjectsCtrl, not from the context or the
            // value passed in.
            frm.SetCurrentNode(ELSAVIAProjectObjectsCtrl.GetCurrentObject());                    
            frm.ShowDialog();
            
            return value;
        }
    }
}
