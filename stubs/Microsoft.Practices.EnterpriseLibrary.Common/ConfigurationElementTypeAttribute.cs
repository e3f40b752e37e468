// Stand-in for Enterprise Library's Common assembly, which no package serves here: only the
// members that this project calls.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Names the configuration data class that describes the attributed type in a config file.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ConfigurationElementTypeAttribute : Attribute
    {
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            ConfigurationType = configurationType;
        }

        public Type ConfigurationType { get; private set; }
    }
}
