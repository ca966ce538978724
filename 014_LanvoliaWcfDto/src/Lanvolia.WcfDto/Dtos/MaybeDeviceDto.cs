using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    /// <summary>
    /// Which of ExistingDevice and DeletedDevice is meaningful depends on IsDeleted. Nothing in
    /// this type enforces that the other one is left null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MaybeDeviceDto
    {
        /// <summary>
        /// The existing device
        /// </summary>
        [DataMember(Order = 1)]
        public ComposedDeviceDto ExistingDevice { get; set; }

        /// <summary>
        /// The entry for a deleted device
        /// </summary>
        [DataMember(Order = 2)]
        public DeviceHistoryEntryDto DeletedDevice { get; set; }

        /// <summary>
        /// Indicates if this device is deleted (and therefore DeletedDevice has to be filled)
        /// </summary>
        [DataMember(Order = 3)]
        public bool IsDeleted { get; set; }
    }
}
