using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// The kind of approval enum.
    /// </summary>
    [DataContract]
    public enum KindOfApprovalEnum
    {
        /// <summary>
        /// The none.
        /// </summary>
        [EnumMember]
        None = 0,

        /// <summary>
        /// The device.
        /// </summary>
        [EnumMember]
        Device = 1,

        /// <summary>
        /// The universal.
        /// </summary>
        [EnumMember]
        Universal = 2,

        /// <summary>
        /// The equivocal.
        /// </summary>
        [EnumMember]
        Equivocal = 999,

        #region Used by the permission resolver

        /// <summary>
        /// Declared after Equivocal, but only the number matters. Sorted by value the members run
        /// 0, 1, 2, 3, 999.
        /// </summary>
        [EnumMember]
        ApprovalDocument = 3

        #endregion
    }
}
