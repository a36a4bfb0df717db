/*
 * Wizard page contract with ApplyData and UpdateData, neither taking arguments.
 */
namespace LORDEZO.Core.Project.Wizard
{
    public interface IVTBWizardPage
    {
        void ApplyData();

        void UpdateData();
    }
}
