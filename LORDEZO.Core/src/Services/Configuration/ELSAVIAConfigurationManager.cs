/*
 * A single instance, created by the static field initializer and reached through Instance; its
 * private constructor calls Init, which is empty, so the instance holds no state.
 */
namespace LORDEZO.Core.Services.Configuration
{
    public sealed class ELSAVIAConfigurationManager
    {
        public static ELSAVIAConfigurationManager Instance
        {
            get
            {
                return _instance;
            }
        }

        private static ELSAVIAConfigurationManager _instance = new ELSAVIAConfigurationManager();
        
        private ELSAVIAConfigurationManager()
        {
            Init();
        }

        private void Init()
        {
        }
    }
}
