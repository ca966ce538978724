using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// The device import action enum.
    /// </summary>
    [DataContract]
    public enum DeviceImportActionEnum
    {
        /// <summary>
        /// No action.
        /// </summary>
        [EnumMember]
        NoAction,

        /// <summary>
        /// The add action.
        /// </summary>
        [EnumMember]
        Add,

        /// <summary>
        /// The update action.
        /// </summary>
        [EnumMember]
        Update
    }
}
