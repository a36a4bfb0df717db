// Namespaces that the code generator's files import and that hold none of the types they use:
// declared here so that their using directives resolve.
namespace LORDEZO.CodeGenerator.Builder { }
namespace LORDEZO.CodeGenerator.PatchLoader { }
namespace LORDEZO.CodeGenerator.CodeData { }
namespace LORDEZO.Core.ELSAVIAControls.Output { }
namespace LORDEZO.Core.Services.Debug { }
namespace LORDEZO.Core.Services.Log { }
namespace LORDEZO.Core.Errors { }
namespace EldeTro.EldeTroGeneratorEventArgs { }
namespace Velrazo.Core.Logging { }
