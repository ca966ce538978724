namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum PartsListItemImportStatusEnum.
    /// </summary>
    [DataContract]
    public enum PartsListItemImportStatusEnum
    {
        /// <summary>
        /// The successful.
        /// </summary>
        [EnumMember]
        Successful = 0,

        /// <summary>
        /// The wrong manufacturer.
        /// </summary>
        [EnumMember]
        WrongManufacturer = 1,

        /// <summary>
        /// The occur not exactly one device in lanvolia.
        /// </summary>
        [EnumMember]
        NoUniqueLanvoliaIdForManufacturerAndArticleNumberOrArticleType = 5,

        /// <summary>
        /// The item is a neutral item.
        /// </summary>
        [EnumMember]
        IsNeutralItem = 6,

        /// <summary>
        /// No LanvoliaId in LANVOLIA for the manufacturer.
        /// </summary>
        [EnumMember]
        NoLanvoliaIdFoundForManufacturer = 7,

        /// <summary>
        /// The invalid lanvolia id.
        /// </summary>
        [EnumMember]
        InvalidLanvoliaId = 8,

        /// <summary>
        /// The empty article number.
        /// </summary>
        [EnumMember]
        EmptyArticleNumber = 9,

        /// <summary>
        /// The successful.
        /// </summary>
        [EnumMember]
        SuccessfulByLanvoliaIdMatching = 20,

        /// <summary>
        /// The automatically calculated LanvoliaId was needed
        /// </summary>
        [EnumMember]
        SuccessfulByArticleNumberImportToArticleNumberMatching = 21,

        /// <summary>
        /// The automatically calculated LanvoliaId was needed
        /// </summary>
        [EnumMember]
        SuccessfulByArticleNumberImportToArticleTypeMatching = 22,

        /// <summary>
        /// The automatically calculated LanvoliaId was needed
        /// </summary>
        [EnumMember]
        SuccessfulByArticleTypeImportToArticleNumberMatching = 23,

        /// <summary>
        /// The import successful, but check is needed
        /// </summary>
        [EnumMember]
        Equivocal = 999
    }
}
