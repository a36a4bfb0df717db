/*
 * Framework target kinds; Null is -1, so CSharpPC is 0 and UWP is 4.
 */
namespace LORDEZO.Core.CodeGenerator
{
    public enum FrameworkType
    {
        Null = -1,
        CSharpPC,
        CSharpCE,
        Xamarin,
        CPP,
        UWP,
    }
}
