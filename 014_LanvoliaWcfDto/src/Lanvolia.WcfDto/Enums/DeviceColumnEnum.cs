/*
 * Device columns as a data contract enum with implicit values.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// The device column enum.
    /// </summary>
    [DataContract]
    public enum DeviceColumnEnum
    {
        /// <summary>
        /// Values are implicit: LanvoliaId is 0 and each later member adds 1, up to CaeBlock at 10,
        /// so inserting a member renumbers all after it.
        /// </summary>
        [EnumMember]
        LanvoliaId,
        [EnumMember]
        DeviceTypeName,
        [EnumMember]
        ManufacturerName,
        [EnumMember]
        DeviceClassName,
        [EnumMember]
        ArticleNumber,
        [EnumMember]
        ArticleType,
        [EnumMember]
        Description,
        [EnumMember]
        Denomination,
        [EnumMember]
        Remark,
        [EnumMember]
        Note,
        [EnumMember]
        CaeBlock
    }
}
