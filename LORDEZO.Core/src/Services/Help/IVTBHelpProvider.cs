/*
 * Narrower contract holding two of the help manager's show calls.
 */
namespace LORDEZO.Core.Services.Help
{
    public interface IVTBHelpProvider
    {
        void ShowApplicationHelp(ELSAVIAHelpReference helpRef);
        void ShowObjectHelp(string objTypeName);
    }
}
