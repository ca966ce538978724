using System.Collections.Generic;
using System.Runtime.Serialization;



namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// This class encapsulates a DeviceGroup with all the list of Comparables in it.
    /// </summary>
    [DataContract]
    public class DeviceComparableGroupWithComparablesDto : DeviceComparableGroupDto
    {
        /// <summary>
        /// The device comparables owned by the current device comparable group.
        /// </summary>
        [DataMember(Order=1)]
        public IList<DeviceComparableDto> Comparables { get; set; }

    }

}
