namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum PartsListTypeEnum.
    /// </summary>
    [DataContract]
    public enum PartsListTypeEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The excel
        /// </summary>
        [EnumMember]
        Excel = 10,

        /// <summary>
        /// The ruplan parts list.
        /// </summary>
        [EnumMember]
        RuplanPartsList = 100,

        /// <summary>
        /// The ruplan order list.
        /// </summary>
        [EnumMember]
        RuplanOrderList = 101,

        /// <summary>
        /// The eplan.
        /// </summary>
        [EnumMember]
        Eplan = 200,

        /// <summary>
        /// The comos.
        /// </summary>
        [EnumMember]
        Comos = 300,
    }
}
