namespace LORDEZO.Core.Project
{
    /// <summary>
    /// NULL is 0 and means no link.
    /// </summary>
    public enum CommunicationType
    {
        NULL,
        COM,
        ETH,
        // The names the project settings view uses.
        CommSer = COM,
        CommEternet = ETH
    }
}
