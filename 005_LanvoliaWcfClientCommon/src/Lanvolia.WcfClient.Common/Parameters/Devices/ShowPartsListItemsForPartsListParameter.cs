/*
 * View parameter holding a single PartsList and the calling form, both null until set.
 */
namespace Lanvolia.WcfClient.Common.Parameters.Devices
{
    using Interfaces;

    using Lanvolia.WcfClient.Common.Entities.PartsLists;

    public class ShowPartsListItemsForPartsListParameter : IViewParameter
    {
        public object CallingForm { get; set; }

        public PartsList PartsList { get; set; }
    }
}
