/*
 * Adds a list of comparables to a group; the list starts null.
 */
using System.Collections.Generic;

namespace Lanvolia.WcfClient.Common.Entities.Devices
{
    public class DeviceComparableGroupWithComparables : DeviceComparableGroup
    {
        public IList<DeviceComparable> Comparables { get; set; }
    }
}
