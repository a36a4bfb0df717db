/*
 * Help request delegate with one untyped argument, plus help kinds numbered 0 to 3.
 */
namespace LORDEZO.Core.Services.Help
{
    public delegate void ShowHelpRequestHandler(object data);
    
    public enum ELSAVIAHelpType 
    {
        htIDE,
        htFUNCTION,
        htCODE,
        htOBJECT
    }
}
