namespace Lanvolia.WcfDto.Dtos
{
    using System.Runtime.Serialization;

    /// <summary>
    /// The user attribute DTO.
    /// </summary>
    [DataContract]
    public class UserAttributeDto : BaseItemDto
    {
        /// <summary>
        /// Gets or sets the attribute key.
        /// </summary>
        [DataMember(Order = 1)]
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [DataMember(Order = 2)]
        public string Value { get; set; }
    }
}
