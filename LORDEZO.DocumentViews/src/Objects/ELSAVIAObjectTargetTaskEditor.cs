/*
 * Supplies a drop-down editor whose choices are the task names of the current project target.
 * EditValue returns the value untouched when the provider offers no IWindowsFormsEditorService.
 * Otherwise it converts the value to a string and hands it to the base InternalEditValue.
 * GetValues reads the global project each time it is called, so its list follows the target that
 * is current at that moment.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using LORDEZO.Core;
using LORDEZO.Core.Services.Target;

namespace LORDEZO.DocumentViews.Objects
{
    public class ELSAVIAObjectTargetTaskEditor : ELSAVIACustomDropDownEditor
    {
        public ELSAVIAObjectTargetTaskEditor()
            : base()
        {
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (!(provider.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService))
            {
                return value;
            }

            // A null value becomes an empty string, so the base never receives null.
            string str = "";

            if (value != null)
            {
                str = value.ToString();
            }

            return InternalEditValue(context, provider, str);
        }

        /// <summary>
        /// Returns null, not an empty array, when no project is loaded or the project has no
        /// current target.
        /// </summary>
        protected override string[] GetValues()
        {
            LORDEZO.Core.Project.ELSAVIAProjectManager prj = ELSAVIAGlobalProject.GlobalProject;
            if (prj == null)
                return null;
            if (prj.CurrentTarget == null)
                return null;

            List<string> lst = new List<string>();
            foreach(ELSAVIATargetTask t in prj.CurrentTarget.Tasks.Values)
            {
                // Tasks with a negative TypeId are left out. Names appear in the order
                // Tasks.Values yields them.
                if (t.TypeId >= 0)
                    lst.Add(t.Name);
            }
            return lst.ToArray();
        }
    }
}
