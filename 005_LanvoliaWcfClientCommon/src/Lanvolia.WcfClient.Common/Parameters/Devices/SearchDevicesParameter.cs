/*
 * Search settings: a SearchMode, a free-text filter with the columns it applies to, a manufacturer
 * ID and one string of Lanvolia IDs. ManufacturerId is a plain int, so it is 0 when unset.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using System.Collections.Generic;

    using Interfaces;
    using Lanvolia.WcfClient.Common.Enums;

    public class SearchDevicesParameter : IViewParameter
    {
        public SearchMode SearchMode { get; set; }

        public List<DeviceColumn> FreeTextSearchColumns { get; set; }

        public string FreeTextSearchFilter { get; set; }

        public object CallingForm { get; set; }

        public int ManufacturerId { get; set; }

        public string LanvoliaIds { get; set; }
    }
}
