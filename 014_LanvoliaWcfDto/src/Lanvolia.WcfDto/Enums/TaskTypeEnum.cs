namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum task type.
    /// </summary>
    [DataContract]
    public enum TaskTypeEnum
    {
        /// <summary>
        ///     The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        ///     The qs check.
        /// </summary>
        [EnumMember]
        QSCheck = 1,

        /// <summary>
        ///     The device task
        /// </summary>
        [EnumMember]
        DeviceTask = 2,

        /// <summary>
        ///     The request device for MFL.
        /// </summary>
        [EnumMember]
        RequestDeviceForMfl = 3,
        
        /// <summary>
        /// The request new device.
        /// </summary>
        [EnumMember]
        RequestNewDevice = 4,

        /// <summary>
        /// The request new manufacturer
        /// </summary>
        [EnumMember]
        RequestNewManufacturer = 6,

        /// <summary>
        /// The request permissions.
        /// </summary>
        [EnumMember]
        RequestPermissions = 7,
        
        /// <summary>
        /// The request device for project task.
        /// </summary>
        [EnumMember]
        RequestDeviceForProject = 8,
        
        /// <summary>
        /// The token.
        /// </summary>
        [EnumMember]
        Token = 9,

        /// <summary>
        /// The parts list notification.
        /// </summary>
        [EnumMember]
        PartsListNotification = 10,

        /// <summary>
        /// The inquiry task.
        /// </summary>
        [EnumMember]
        InquiryTask = 11,
    }
}
