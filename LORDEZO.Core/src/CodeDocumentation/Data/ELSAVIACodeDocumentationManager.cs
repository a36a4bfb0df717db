/*
 * Types for generating code documentation. Both Generate overloads return true for any argument
 * without reading CodeTemplate or DestinationFolder. The data classes and their list collections
 * declare no members beyond constructors.
 */
using System.Collections.Generic;

namespace LORDEZO.Core.CodeDocumentation.Data
{
    public class CodeDocumentationManager
    {
        public CodeDocumentationManager()
        {

        }

        public string CodeTemplate
        {
            get;
            set;
        }

        public string DestinationFolder
        {
            get;
            set;
        }

        /// <summary>
        /// Returns true whatever codes holds, including null.
        /// </summary>
        public bool Generate(string[] codes)
        {
            return true;
        }

        public bool Generate(Services.Objects.ELSAVIAObject elsaviaObject)
        {
            return true;
        }
    }

    public class FunctionData
    {
        public FunctionData()
        {
        }
    }

    public class FunctionDataCollection: List <FunctionData>
    {
        public FunctionDataCollection()
        {
        }
    }

    public class GeneralData
    {
        public GeneralData()
        {
        }
    }

    public class PropertyData
    {
        public PropertyData()
        {
        }
    }

    public class PropertyDataCollection : List<PropertyData>
    {
        public PropertyDataCollection()
        { 

        }
    }
}
