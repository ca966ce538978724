/*
 * Import options: a target manufacturer id and separate language codes for numbers and for
 * date-time values.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class CatalogArticleImportSettingsDto
    {
        [DataMember(Order = 1)] public int ManufacturerId { get; set; }

        [DataMember(Order = 2)] public string NumberLanguageCode { get; set; }

        [DataMember(Order = 3)] public string DateTimeLanguageCode { get; set; }
    }
}
