/*
 * Help manager contract: a help document string, named settings read with a default value,
 * Initialize, three show calls by reference, object type or tag, and a request event.
 */
namespace LORDEZO.Core.Services.Help
{
    public interface IVTBHelpManager
    {
        string HelpDocument { get; set; }
        
        void SetSettingValue(string name, object value);
        object GetSettingValue(string name, object defValue);
        
        void Initialize();
        void ShowApplicationHelp(ELSAVIAHelpReference helpRef);
        void ShowObjectHelp(string objTypeName);
        void ShowHelp(string tagName);

        event ShowHelpRequestHandler ShowHelpRequest;
    }
}
