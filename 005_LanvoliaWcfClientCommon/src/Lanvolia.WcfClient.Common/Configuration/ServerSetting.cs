namespace Lanvolia.WcfClient.Common.Configuration
{
    // ReSharper disable once ClassNeverInstantiated.Global
    /// <summary>
    /// Represents a lanvolia server setting
    /// </summary>
    public class ServerSetting
    {
        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the URL.
        /// </summary>
        /// <value>
        /// The URL.
        /// </value>
        public string Url { get; set; }

        #endregion
    }
}
