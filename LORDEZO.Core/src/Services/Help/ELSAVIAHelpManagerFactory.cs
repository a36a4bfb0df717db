/*
 * Maps a HelpType value to a new help manager. The one-argument overload passes init true, so the
 * manager initializes itself when it is created.
 */
namespace LORDEZO.Core.Services.Help
{
    public static class ELSAVIAHelpManagerFactory
    {
        public enum HelpType { PDF=1, HTMLOnLine=2, HTMLLocale=3};

        public static IVTBHelpManager CreateHelpProvider(HelpType ht)
        {
            return CreateHelpProvider(ht, true);
        }


        public static IVTBHelpManager CreateHelpProvider(HelpType ht, bool init)
        {
            if (ht == HelpType.PDF)
            {
                return new ELSAVIAPdfHelpManager(init);
            }
            else if (ht == HelpType.HTMLLocale)
            {
                return new ELSAVIAHtmlLocaleHelpManager(init);
            }
            else if (ht == HelpType.HTMLOnLine)
            {
                return new ELSAVIAHtmlOnlineleHelpManager(init);
            }

            // A value outside the three enum members, such as (HelpType)0, gives null, so callers
            // must check the result.
            return null;
        }
    }
}
