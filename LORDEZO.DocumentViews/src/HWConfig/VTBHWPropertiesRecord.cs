/*
 * Exposes a two-level tree of target hardware items as a property table for editing. SetObject
 * rebuilds the property list so that each child of the root becomes a category and each grandchild
 * a property. A property is typed bool when its Typ is Boolean and string otherwise, and it may
 * get a converter that offers project variables as a fixed choice list. Values live in the table
 * keyed by item Name. Edits are written to both the table and the hardware item, and they flag the
 * global project as modified.
 */
using System;
using System.ComponentModel;
using LORDEZO.Core;
using LORDEZO.Core.Services.Target;
using LORDEZO.DocumentViews.Commons;

namespace LORDEZO.DocumentViews.HWConfig
{
    public class ELSAVIAHwPropertiesRecord : PxPropertyTable
    {
        private ELSAVIATargetHWItem _obj;
        public ELSAVIATargetHWItem Obj
        {
            get
            {
                return _obj;
            }
            set
            {
                SetObject(value);
            }
        }

        public void SetObject(ELSAVIATargetHWItem obj)
        {
            // The table is cleared before the null check, so assigning null leaves it empty.
            this.Properties.Clear();
            this._obj = obj;
            if (obj == null) return;

            foreach(ELSAVIATargetHWItem elem  in obj)
            {
                foreach(ELSAVIATargetHWItem subElem in elem)
                {
                    Type tp = typeof(string);
                    string convertType = string.Empty;
                    // Typ is compared case-insensitively, but TypConv case-sensitively; a Boolean
                    // item never gets the converter.
                    if (string.Compare(subElem.Typ, "Boolean", true) == 0) 
                    {
                        tp = typeof(bool);

                    }else if(string.Compare(subElem.TypConv,"VarsConverter")==0)
                    {
                        convertType = typeof(VarsConverter).FullName;

                    }
                    Properties.Add(new PxPropertySpec(subElem.DisplayName, tp,
                        elem.Name, subElem.Description, subElem.DefValue,
                        string.Empty, convertType, subElem));
                    // A stored Value takes precedence, and an empty string counts as unset, so
                    // DefValue is used instead.
                    if (!string.IsNullOrEmpty(subElem.Value))
                    {
                        this[subElem.Name] = subElem.Value;
                    }
                    else
                    {
                        this[subElem.Name] = subElem.DefValue;
                    }
                }
            }
        }
     
        protected override void OnGetValue(PxPropertySpecEventArgs e)
        {

            ELSAVIATargetHWItem tagItem = e.Property.Tag as ELSAVIATargetHWItem;
            // Properties without a hardware item Tag keep whatever value the event already holds.
            if (tagItem == null)
                return;
            e.Value = this[tagItem.Name];
        }

       

        protected override void OnSetValue(PxPropertySpecEventArgs e)
        {
            ELSAVIATargetHWItem tagItem = e.Property.Tag as ELSAVIATargetHWItem;
            if (tagItem == null)
                return;
            this[tagItem.Name] = e.Value.ToString();
            tagItem.Value = e.Value.ToString();
            ELSAVIAGlobalProject.GlobalProject.Modified = true;
        }
    }
    /// <summary>
    /// Exclusive standard values make the grid offer a drop-down limited to the variable list
    /// returned by the global project.
    /// </summary>
    public class VarsConverter:StringConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            return new StandardValuesCollection(ELSAVIAGlobalProject.GlobalProject.VariablesManager.GetPropertyVariablesList());
        }
    }
}
