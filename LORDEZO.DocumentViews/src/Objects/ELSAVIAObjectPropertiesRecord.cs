/*
 * Fills a property table from a project object and rebuilds it from scratch every time Obj is
 * assigned. Rows come in a fixed order: each visible property under its trimmed section or
 * "Properties", then Condition under Build, then one row per event, then the configuration rows.
 * Each row's spec is added before its value is set by name. Every row is typed string, and null
 * values are stored as empty strings.
 */
using System;
using LORDEZO.Core.Services.Objects;
using LORDEZO.DocumentViews.Commons;

namespace LORDEZO.DocumentViews.Objects
{
    /// <summary>
    /// Property-grid table of a project object: its visible properties, with the editor that
    /// their type converter names, its build condition, its events, and the CANopen, EtherCAT and
    /// drive rows when the object has that configuration. Event rows hold their ELSAVIAObjectEvent
    /// in the spec Tag; the other rows have no Tag.
    /// </summary>
    public class ELSAVIAObjectPropertiesRecord : PxPropertyTable
    {
        private ELSAVIAObject _obj;

        public ELSAVIAObject Obj
        {
            get { return _obj; }
            set { SetObject(value); }
        }

        public void SetObject(ELSAVIAObject obj)
        {
            // Clearing first means that assigning the same object again does not duplicate rows,
            // and a null object leaves the table empty.
            Properties.Clear();
            _obj = obj;
            if (obj == null)
                return;

            foreach (ELSAVIAObjectProperty p in obj.Properties.Values)
            {
                if (!p.IsVisible)
                    continue;
                Type editor = GetEditor(p.TypeConverter);
                // Trimming puts " Axis " and "Axis" in one category. A null or empty section falls
                // under "Properties".
                Properties.Add(new PxPropertySpec(p.Name, typeof(string), string.IsNullOrEmpty(p.Section) ? "Properties" : p.Section.Trim(),
                    p.Description, null, editor, null, null));
                this[p.Name] = p.Value == null ? string.Empty : p.Value.ToString();
            }

            Properties.Add(new PxPropertySpec("Condition", typeof(string), "Build", "", null, typeof(ELSAVIAObjectConditionEditor), null, null));
            this["Condition"] = obj.BuildCondition ?? string.Empty;

            foreach (ELSAVIAObjectEvent evt in obj.Events)
            {
                Properties.Add(new PxPropertySpec(evt.Name, typeof(string), "Events", evt.Description, null,
                    typeof(UIVTBEventsEditor), typeof(EventTypeConverter), evt));
                this[evt.Name] = evt.Value == null ? string.Empty : evt.Value.ToString();
            }

            if (obj.IsCANOpenCfgEnabled)
            {
                Properties.Add(new PxPropertySpec("CANOpen", typeof(string), "Configuration", "", null, typeof(UICANOpenPropEditor), null, null));
                // Configuration rows only show "..."; their content is handled by the editor type
                // named in the spec.
                this["CANOpen"] = "...";
            }
            if (obj.IsEthercatCfgEnabled)
            {
                Properties.Add(new PxPropertySpec("Ethercat", typeof(string), "Configuration", "", null, typeof(UIEthercaPropEditor), null, null));
                this["Ethercat"] = "...";
            }
            if (obj.HasDriveData)
            {
                Properties.Add(new PxPropertySpec("Drive", typeof(string), "Configuration", "", null, typeof(UIMotorDrivePropEditor), null, null));
                this["Drive"] = "...";
            }
        }

        /// <summary>
        /// Maps the property's converter constant to its editor type. Any other converter,
        /// including null, gives null, and the spec then stores an empty editor name.
        /// </summary>
        private static Type GetEditor(string typeConverter)
        {
            switch (typeConverter)
            {
                case ELSAVIAObjectProperty.BoolTypeConverter: return typeof(ELSAVIABoolEditor);
                case ELSAVIAObjectProperty.VariableTypeConverter: return typeof(UIVTBViariableEditor);
                case ELSAVIAObjectProperty.VariableBitTypeConverter: return typeof(UIVTBViariableBitEditor);
                case ELSAVIAObjectProperty.VariableVCBTypeConverter: return typeof(UIVTBViariableVCBEditor);
                case ELSAVIAObjectProperty.FunctionTypeConverter: return typeof(UIVTBFunctionEditor);
                case ELSAVIAObjectProperty.ObjectTypeConverter: return typeof(UIVTBObjectEditor);
            }
            return null;
        }
    }
}
