/*
 * Provides property-grid editing helpers. A string converter defers entirely to its base, and a
 * modal editor base lets subclasses override InternalEditValue. A drop-down editor shows the
 * strings supplied by GetValues in a list and returns the chosen item. Its two subclasses supply
 * either the two boolean strings or the defines from the global project's configurations.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Velrazo.Core.Globalization;
using System.Xml.Serialization;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using LORDEZO.Core;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.DocumentViews.Objects
{
    public class EventTypeConverter : StringConverter
    {
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }

    public class UIDialogEditor : System.Drawing.Design.UITypeEditor
    {
        public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style is offered only when a context exists; without a context the grid gets
            // no edit button.
            if (context != null)
                return UITypeEditorEditStyle.Modal;
            return UITypeEditorEditStyle.None;
        }

        [RefreshProperties(RefreshProperties.All)]
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a context, a provider or a target instance, the call falls back to the base
            // UITypeEditor behaviour, so InternalEditValue can rely on all three being non-null.
            if (context == null || provider == null || context.Instance == null)
            {
                return base.EditValue(provider, value);
            }
            return InternalEditValue(context, provider, value);
        }

        protected virtual object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            return base.EditValue(provider, value);
        }
    }

    public class ELSAVIACustomDropDownEditor : System.Drawing.Design.UITypeEditor
    {
        protected IWindowsFormsEditorService _editorService = null;

        #region metodi

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Without a Windows Forms editor service no drop-down can be shown, so the value comes
            // back unchanged; a null value is likewise returned as is.
            if (!(provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService))
                return value;

            if (value == null)
                return value;

            return InternalEditValue(context, provider, value);
        }

        protected virtual object InternalEditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // The service is kept in a field so that the selection handler can close the
            // drop-down.
            _editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            ListBox editorCtrl = new ListBox();

            editorCtrl.SelectionMode = SelectionMode.One;
            // Selecting an item closes the drop-down at once, which ends the blocking
            // DropDownControl call below.
            editorCtrl.SelectedValueChanged += new EventHandler(OnListBoxSelectedValueChanged);
            string[] values = GetValues();
            // A null list keeps the current value; the base GetValues always returns null, so only
            // subclasses that override it show a list.
            if (values == null)
                return value;

            editorCtrl.Items.AddRange(values);

            _editorService.DropDownControl(editorCtrl);
            // If the drop-down closes without an item being picked, SelectedItem is null and the
            // old value stays.
            if (editorCtrl.SelectedItem == null)
                return value;

            return editorCtrl.SelectedItem;
        }

        protected void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }

        protected virtual string[] GetValues()
        {
            return null;
        }
        #endregion
    }

    public class ELSAVIABoolEditor : ELSAVIACustomDropDownEditor
    {
        public ELSAVIABoolEditor()
        { }

        protected override string[] GetValues()
        {
            // The list holds the strings "False" and "True", so the chosen value is returned as a
            // string, not as a bool.
            return new List<string> { "False", "True" }.ToArray();
        }
    }

    public class ELSAVIAObjectConditionEditor : ELSAVIACustomDropDownEditor
    {
        public ELSAVIAObjectConditionEditor()
        { }

        protected override string[] GetValues()
        {
            LORDEZO.Core.Project.ELSAVIAProjectManager pm = ELSAVIAGlobalProject.GlobalProject;
            // With no global project there are no defines to offer, and the caller keeps the
            // current value.
            if (pm == null)
                return null;

            return pm.Configurations.GetAllDefines();
        }
    }
}
