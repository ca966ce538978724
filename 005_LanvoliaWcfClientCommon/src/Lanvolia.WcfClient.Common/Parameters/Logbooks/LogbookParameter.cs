using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters.Logbooks
{
    /// <summary>
    /// IsNode and IsDevice are separate bools, so nothing here stops both, or neither, from being
    /// true. NodeOrDeviceItem is not checked against them.
    /// </summary>
    public class LogbookParameter: IViewParameter
    {
        /// <summary>
        /// It is true, if the item for which this logbook must be created is a node.
        /// </summary>
        public bool IsNode { get; set; }

        /// <summary>
        /// It is true, if the item for which this logbook must be created is a device.
        /// </summary>
        public bool IsDevice { get; set; }

        /// <summary>
        /// Can be either a node or device.
        /// </summary>
        public IBaseItem NodeOrDeviceItem { get; set; }

        /// <summary>
        /// Description of IViewParameter.CallingForm
        /// </summary>
        public object CallingForm { get; set; }

        /// <summary>
        /// If false, all duties are shown. If true, only the 2000 last ones are shown.
        /// </summary>
        public bool ShowAllLogbookEntries { get; set; }
    }
}
