using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Enums
{
    /// <summary>
    /// The excel version enum.
    /// </summary>
    [DataContract]
    public enum ExcelVersionEnum
    {
        /// <summary>
        /// Excel version 2007.
        /// </summary>
        [EnumMember]
        Excel2007,

        /// <summary>
        /// Excel version 2010.
        /// </summary>
        [EnumMember]
        Excel2010
    }
}
