/*
 * Loads an ELSAVIAObject from a file. When a manager is given, it also registers the object's
 * image in the manager's large and small image lists under the object's ObjectType key.
 * ParseObjectFile is the entry point: it calls ParseObjectFileV2 and turns any exception into a
 * logged warning and a null result, so callers only have to check for null.
 */
using System;
using Velrazo.Core.Xml;
using System.IO;
using System.Drawing;

namespace LORDEZO.Core.Services.Objects
{
    public class ELSAVIAObjectDataParser
    {
        public static ELSAVIAObject ParseObjectFile(string filename, ELSAVIAObjectsService manager)
        {
            ELSAVIAObject obj = null;

            try
            {
                obj = ParseObjectFileV2(filename, manager);
            }
            catch (Exception e)
            {
                ELSAVIAServiceManager.LoggingService.Warn("Error on load :" + filename, e);
                obj = null;
            }

            return obj;
        }

        public static ELSAVIAObject ParseObjectFileV1(string filename, ELSAVIAObjectsService manager)
        {
            ELSAVIAObject mObj = null;

            if (!File.Exists(filename)) { return mObj; }

            return mObj;
        }

        public static ELSAVIAObject ParseObjectFileV2(string filename, ELSAVIAObjectsService manager)
        {
            ELSAVIAObject mObj = new ELSAVIAObject();
            if (!mObj.Load(filename))
            {
                return null;
            }
            // Manager is set only after Load succeeds, so a failed load returns null before the
            // object is tied to any manager.
            mObj.Manager = manager;

            // Object image added to the icon lists
            if (mObj.Image != null)
            {
                if (manager != null)
                {
                    string imgName = mObj.ObjectType;
                    // Both lists get the same key, ObjectType, so the icon for an object type can
                    // be looked up by that type in either list.
                    manager.LargeImageList.Images.Add(imgName, mObj.Image);
                    manager.SmallImageList.Images.Add(imgName, mObj.Image);
                }
            }

            return mObj;
        }
    }
}
