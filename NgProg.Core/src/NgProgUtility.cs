/*
 * Reads the target definitions XML embedded as a manifest resource in this assembly and returns it
 * whole as one string, for TargetManager to parse.
 */
using System;
using System.Reflection;
using System.IO;

namespace NgProg.Core
{
    public class NgProgUtility
    {
        public static string GetTargetDefinitionsData()
        {
            var _assembly = Assembly.GetExecutingAssembly();
            String targetsDefinitions = "";
            var resouces = _assembly.GetManifestResourceNames();
            // If no resource has this name the stream is null and the StreamReader constructor
            // throws ArgumentNullException.
            using (Stream stream = _assembly.GetManifestResourceStream("NgProg.Core.Resources.NgProgTargets.xml"))
            using (StreamReader sr = new StreamReader(stream))
            {
                targetsDefinitions = sr.ReadToEnd();
            }
            return targetsDefinitions;
        }

    }
}
