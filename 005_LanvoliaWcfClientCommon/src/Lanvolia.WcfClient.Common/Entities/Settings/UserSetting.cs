namespace Lanvolia.WcfClient.Common.Entities.Settings
{
    using System.Collections.Generic;
    using Lanvolia.WcfClient.Common.Entities.Nodes;

    /// <summary>
    /// Represents the configuration of an user
    /// </summary>
    public class UserSetting
    {
        /// <summary>
        /// Gets or sets the oem.
        /// </summary>        
        public Node Oem { get; set; }

        /// <summary>
        /// Gets or sets the custom user settings.
        /// </summary>        
        public CustomUserSettings Custom { get; set; }

        /// <summary>
        /// Gets or sets all the user's grid layouts.
        /// </summary>
        /// <value>All the user's grid layouts.</value>
        public Dictionary<string, string> GridLayouts { get; set; }
    }
}
