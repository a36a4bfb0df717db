
/*
 * Page operation codes start at 1, so a default PageOperation value matches no member.
 */
namespace LORDEZO.Core.Project
{
    public enum PageOperation
    {
        poADDED = 1,
        poREMOVED = 2,
    }

    public delegate void PagesManagerChanged(object sender, PagesManagerEventArgs e);
}
