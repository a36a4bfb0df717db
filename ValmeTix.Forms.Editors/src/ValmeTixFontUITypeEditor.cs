/*
 * Property-grid editor that lets a user pick a font from a modal font dialog limited to
 * fixed-pitch fonts, with no color, effects or script choices.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Design;

namespace ValmeTix.Forms.Editors
{
    class ValmeTixFontUITypeEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the property grid offer a button that opens the dialog.
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            FontDialog _editControl = new FontDialog();
            _editControl = new FontDialog();
            _editControl.FixedPitchOnly = true;
            _editControl.ShowEffects = false;
            _editControl.ShowColor = false;
            _editControl.AllowScriptChange = false;

            Font ourFont = value as Font;
            if (ourFont != null)
            {
                // The current value, when it is a font, preselects the dialog.
                _editControl.Font = ourFont;
            }

            if (_editControl.ShowDialog() == DialogResult.OK)
            {
                return _editControl.Font;
            }
            else
            {
                // On cancel the base editor returns the value unchanged.
                return base.EditValue(context, provider, value);
            }
        }
    }
}
