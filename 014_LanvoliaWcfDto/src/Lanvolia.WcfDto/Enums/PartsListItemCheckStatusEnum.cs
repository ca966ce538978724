namespace Lanvolia.WcfDto.Enums
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The enum PartsListItemCheckStatusEnum.
    /// </summary>
    [DataContract]
    public enum PartsListItemCheckStatusEnum
    {
        /// <summary>
        /// The undefined.
        /// </summary>
        [EnumMember]
        Undefined = 0,

        /// <summary>
        /// The generic not approved.
        /// </summary>
        [EnumMember]
        NotApproved = 1,

        /// <summary>
        /// The not approved and wrong manufacturer.
        /// </summary>
        [EnumMember]
        NotApprovedAndWrongManufacturer = 2,
        
        /// <summary>
        /// The not approved and no unique LanvoliaId for manufacturer and article number or article type.
        /// </summary>
        [EnumMember]
        NotApprovedAndNoUniqueLanvoliaIdForManufacturerAndArticleNumberOrArticleType = 3,

        /// <summary>
        /// The not approved and no LanvoliaId found for manufacturer.
        /// </summary>
        [EnumMember]
        NotApprovedAndNoLanvoliaIdFoundForManufacturer = 4,

        /// <summary>
        /// The not approved and invalid LanvoliaId.
        /// </summary>
        [EnumMember]
        NotApprovedAndInvalidLanvoliaId = 5,

        /// <summary>
        /// The not approved and empty article number.
        /// </summary>
        [EnumMember]
        NotApprovedAndEmptyArticleNumber = 6,

        /// <summary>
        /// The approved.
        /// </summary>
        [EnumMember]
        ApprovedByDevice = 7,

        /// <summary>
        /// The approved by universal catalog article
        /// </summary>
        [EnumMember]
        ApprovedByUniversal = 8,

        /// <summary>
        /// If there are more than 1 MFLs in MFL-Search under the project or plant, so empty/warning.
        /// </summary>
        [EnumMember]
        Equivocal = 9,
    }
}
