/*
 * One item to validate: an optional LANVOLIA id plus article number, manufacturer name, article
 * type and part number, all as text.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class ValidationItemDto
    {
        /// <summary>
        /// Nullable, so an item can be sent with only its text values.
        /// </summary>
        [DataMember(Order = 1)]
        public int? LanvoliaId { get; set; }
        [DataMember(Order = 2)]
        public string ArticleNumber { get; set; }
        [DataMember(Order = 3)]
        public string ManufacturerName { get; set; }
        [DataMember(Order = 4)]
        public string ArticleType { get; set; }
        [DataMember(Order = 5)]
        public string PartNumber { get; set; }
    }
}
