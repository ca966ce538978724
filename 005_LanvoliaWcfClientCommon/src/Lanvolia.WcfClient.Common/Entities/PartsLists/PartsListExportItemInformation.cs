namespace Lanvolia.WcfClient.Common.Entities.PartsLists
{
    /// <summary>
    /// Object for PartsListExportInformation
    /// </summary>
    public class PartsListExportItemInformation
    {
        /// <summary>
        /// Gets or sets the count.
        /// </summary>
        public int Count { get; set; }

        /// <summary>
        /// Gets or sets the devie id.
        /// </summary>
        public int DeviceId { get; set; }
    }
}
