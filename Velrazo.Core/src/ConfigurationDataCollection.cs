/*
 * A string-keyed dictionary of ConfigurationData entries, with no added behavior.
 */
using System.Collections.Generic;

namespace Velrazo.Core.Configuration
{
    /// <summary>
    /// 配置節點集合
    /// </summary>
    public class ConfigurationDataCollection : Dictionary<string, ConfigurationData>
    {
        /// <summary>
        /// The default comparer makes keys ordinal and case-sensitive.
        /// </summary>
        public ConfigurationDataCollection() : base()
        {
        }
    }
}
