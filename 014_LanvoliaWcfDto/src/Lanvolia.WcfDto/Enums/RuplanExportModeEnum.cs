namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum RuplanExportModeEnum.
    /// </summary>
    [DataContract]
    public enum RuplanExportModeEnum
    {
        /// <summary>
        /// The device list.
        /// </summary>
        [EnumMember]
        DeviceList = 0,

        /// <summary>
        /// The order list.
        /// </summary>
        [EnumMember]
        OrderList = 1,

        /// <summary>
        /// The cable list.
        /// </summary>
        [EnumMember]
        CableList = 2,

        /// <summary>
        /// The terminal list.
        /// </summary>
        [EnumMember]
        TerminalList = 3,

        /// <summary>
        /// The plug list.
        /// </summary>
        [EnumMember]
        PlugList = 4,
        
        /// <summary>
        /// The check list.
        /// </summary>
        [EnumMember]
        CheckList = 5,
        
        /// <summary>
        /// The clamp dimensions.
        /// </summary>
        [EnumMember]
        ClampDimensions = 6
    }
}
