namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum ManufacturerRankingEnum.
    /// </summary>
    [DataContract]
    public enum ManufacturerRankingEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The premium.
        /// </summary>
        [EnumMember]
        Premium = 1,

        /// <summary>
        /// The limited.
        /// </summary>
        [EnumMember]
        Limited = 2
    }
}
