/*
 * Wraps a clone of an object's drive data so edits stay off the object until UpdateData assigns
 * the clone back to the parent. When the clone has no drive name, the parent object's name is used
 * instead.
 */
using System;
using LORDEZO.Core.Services.Objects;

namespace LORDEZO.Forms.MotorDrives {
    public class ELSAVIAMotorDataItem {

        public string Name { 
            get {
                if (Data == null)
                    return "";
                return Data.DriveName;
            }
            set {
                if (Data == null)
                    return;
                Data.DriveName = value;
            }
        }

        public ELSAVIAObjectDriveDataManager Data { get; private set; }
        public ELSAVIAObject ParentObject { get; private set; }

        public ELSAVIAMotorDataItem(ELSAVIAObject obj) {
            ParentObject = obj;
            // Clone is taken here, so edits made before UpdateData do not touch obj's own manager.
            Data = obj.DriveDataManager.Clone();

            if (String.IsNullOrEmpty(Name)) {
                Name = ParentObject.Name;
            }
        }

        public void UpdateData() {
            if (ParentObject == null)
                return;
            // Hands over the clone itself, so later edits through this item also reach the parent.
            ParentObject.DriveDataManager = Data;
        }

        public override string ToString() {
            if (Data == null)
                return "?";
            
            // For example, drive name "D1" and parent "Axis" produce "D1(Axis)".
            return Data.DriveName+"("+ParentObject.Name+")";
        }
    }
}
