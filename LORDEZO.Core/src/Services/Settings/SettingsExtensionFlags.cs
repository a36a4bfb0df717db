namespace LORDEZO.Core.Services.Settings
{
    /// <summary>
    /// Bits of ELSAVIASettings.ExtensionsFlags.
    /// </summary>
    public enum SettingsExtensionFlags
    {
        /// <summary>
        /// Build conditions on objects (ELSAVIASettings.FLAG_CFG_CONDITION).
        /// </summary>
        ObjectsCondition = ELSAVIASettings.FLAG_CFG_CONDITION
    }
}
