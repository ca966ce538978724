using Lanvolia.WcfClient.Common.Enums;
using Lanvolia.WcfClient.Common.Interfaces;

namespace Lanvolia.WcfClient.Common.Parameters
{
    public class SelectManufacturerParameter : IViewParameter
    {
        /// <summary>
        /// GridSelectionMode starts at the enum's zero value, and the excluded manufacturer id
        /// stays null until set.
        /// </summary>
        public GridSelectionMode GridSelectionMode { get; set; }

        public object CallingForm { get; set; }

        /// <summary>
        /// This is a manufacturer id which is not selectable. It can be set from outside, so that it cannot be selected in
        /// advanced by the user. I needs to be set outside the SelectManufacturer view.
        /// </summary>
        public int? NotAllowedManufacturedId { get; set; }
    }
}
