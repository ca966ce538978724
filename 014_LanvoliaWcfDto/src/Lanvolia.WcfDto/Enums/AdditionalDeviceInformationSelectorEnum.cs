using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// A flag enum which is used to decide which data should be returned besides the dive data which is always
    /// included in a result.
    /// </summary>
    [DataContract]
    [Flags]
    public enum AdditionalDeviceInformationSelectorEnum
    {
        /// <summary>
        /// Nothing but the DeviceID is returned in the device element. (Should hardly ever be used.)
        /// </summary>
        [EnumMember]
        OnlyDeviceId = 0x0000001,

        /// <summary>
        /// Devices and their Successors/Compareables are returned.
        /// </summary>
        [EnumMember]
        Devices = 0x0000002,

        /// <summary>
        /// CAD data of the returned devices is returned.
        /// </summary>
        [EnumMember]
        DeviceCaeData = 0x0000004,

        /// <summary>
        /// The device properties are returned.
        /// </summary>
        [EnumMember]
        DeviceProperties = 0x0000008,

        /// <summary>
        /// The documents of the device are returned.
        /// </summary>
        [EnumMember]
        Documents = 0x0000010,

        /// <summary>
        /// The node links of the device are returned.
        /// </summary>
        [EnumMember]
        NodeDeviceLinks = 0x0000020,

        /// <summary>
        /// The nodes of the devices are returned.
        /// </summary>
        [EnumMember]
        Nodes = 0x0000040,

        /// <summary>
        /// Successors and compareables are returned.
        /// </summary>
        [EnumMember]
        SuccessorsAndCompareable = 0x0000080,

        /// <summary>
        /// All includes all flags, that are currently available.
        /// </summary>
        [EnumMember]
        All = 0x00000FE,

        /// <summary>
        /// WithoutNodeAndNodeDeviceLinks includes all flags, that except marked as "Node information".
        /// </summary>
        [EnumMember]
        WithoutNodeAndNodeDeviceLinks = 0x000009E,

        /// <summary>
        /// WithoutDocuments includes all flags of All except the flag Documents.
        /// </summary>
        [EnumMember]
        WithoutDocuments = 0x00000EE,

        /// <summary>
        /// DeviceInformationOnly includes all flags, that are only used for device information.
        /// </summary>
        [EnumMember]
        DeviceInformationOnly = Devices | DeviceCaeData | DeviceProperties,

        /// <summary>
        /// DeviceDataForDetailShell includes all flags, that are austere as DeviceInformationOnly and additionally the
        /// documents.
        /// </summary>
        [EnumMember]
        DeviceDataForDetailShell = Devices | DeviceCaeData | DeviceProperties | Documents
    }
}
