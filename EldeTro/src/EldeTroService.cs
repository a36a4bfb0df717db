/*
 * Keeps a single static IPxProtocolProvider that any caller may set or read.
 */
namespace EldeTro
{
    public class EldeTroService
    {
        public static IPxProtocolProvider Provider
        {
            get; set;
        }
    }
}
