using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// Enum to determine text format of delivered mail.
    /// </summary>
    [DataContract]
    public enum MailFormatEnum
    {
        /// <summary>
        /// Default text format.
        /// </summary>
        [EnumMember]
        Text,

        /// <summary>
        /// A format containing font and color information.
        /// </summary>
        [EnumMember]
        Html
    }
}
