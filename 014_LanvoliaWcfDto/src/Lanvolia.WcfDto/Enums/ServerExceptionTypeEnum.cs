namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum ServerExceptionTypeEnum.
    /// </summary>
    [DataContract]
    public enum ServerExceptionTypeEnum
    {
        /// <summary>
        /// The default.
        /// </summary>
        [EnumMember]
        Default = 0,

        /// <summary>
        /// The validation.
        /// </summary>
        [EnumMember]
        Validation = 1,

        /// <summary>
        /// The operational.
        /// </summary>
        [EnumMember]
        Operational = 2
    }
}
