using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// The device status enum.
    /// </summary>
    [DataContract]
    public enum DeviceStatusEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The locked.
        /// </summary>
        [EnumMember]
        Locked = 6,

        /// <summary>
        /// The active.
        /// </summary>
        [EnumMember]
        Active = 9,

        /// <summary>
        /// The temporary.
        /// </summary>
        [EnumMember]
        Temporary = 10,

        /// <summary>
        /// The erroneous.
        /// </summary>
        [EnumMember]
        Erroneous = 11
    }

    /// <summary>
    /// The device status at order date enum.
    /// </summary>
    [DataContract]
    public enum DeviceStatusAtOrderDateEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The locked.
        /// </summary>
        [EnumMember]
        Locked = 6,

        /// <summary>
        /// The active.
        /// </summary>
        [EnumMember]
        Active = 9,

        /// <summary>
        /// The temporary.
        /// </summary>
        [EnumMember]
        Temporary = 10,

        /// <summary>
        /// The erroneous.
        /// </summary>
        [EnumMember]
        Erroneous = 11,

        /// <summary>
        /// The equivocal.
        /// </summary>
        [EnumMember]
        Equivocal = 999
    }

    /// <summary>
    /// The device status text enum. This enum is used to identify the texts in web service - web app translation.
    /// </summary>
    [DataContract]
    public enum DeviceStatusTextEnum
    {
        /// <summary>
        /// Values are implicit from 0 to 10, so Locked is 0 here but 6 in DeviceStatusEnum.
        /// Converting between the two needs a mapping by member, not a numeric cast.
        /// </summary>
        [EnumMember]
        Locked,
        [EnumMember]
        Erroneous,
        [EnumMember]
        Temporary,
        [EnumMember]
        NotApproved,
        [EnumMember]
        ManufacturerNeutral,
        [EnumMember]
        Successor,
        /// <summary>
        /// Here OptionalFluidic comes after OptionalMechanic. CadDeviceNeutralisationEnum calls it
        /// OptionalFluid and lists it before OptionalMechanic, so neither names nor numbers match
        /// between the two.
        /// </summary>
        [EnumMember]
        OptionalElectric,
        [EnumMember]
        OptionalMechanic,
        [EnumMember]
        OptionalFluidic,
        [EnumMember]
        ReviewClient,
        [EnumMember]
        ReviewSupplier
    }
}
