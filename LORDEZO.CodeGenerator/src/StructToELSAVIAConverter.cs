/*
 * Provides a parameterless structure-code converter whose single method returns empty text, so
 * calling it adds nothing to the output.
 */
using ValmeTix.Data;
using LORDEZO.Core.Project;
using LORDEZO.Core.Services.Settings;
using LORDEZO.Core.Services.Target;
using ValmeTix;
using ValmeTix.Data.Graphic.LD;
using LORDEZO.CodeGenerator.Converters.LD;
using LORDEZO.Core;
using LORDEZO.Core.Project.Variables;
using LORDEZO.Core.Services.Objects;
using LORDEZO.Core.Services;

namespace LORDEZO.CodeGenerator
{
    public class StructToELSAVIAConverter
    {
        public StructToELSAVIAConverter()
        {

        }

        public string GetStructCode()
        {
            return string.Empty;
        }
    }
}
