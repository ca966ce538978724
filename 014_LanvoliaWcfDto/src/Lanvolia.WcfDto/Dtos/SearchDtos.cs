/*
 * Base search request carrying a language code, with extended, quick and device-id searches
 * registered as subtypes 1 to 3. Order 100 on LanguageCode keeps that field clear of those tags.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    using Lanvolia.WcfDto.Enums;
 
    [DataContract]
    [ProtoInclude(1, typeof(ExtendedSearchDto))]
    [ProtoInclude(2, typeof(QuickSearchDto))]
    [ProtoInclude(3, typeof(DeviceIdsSearchDto))]
    [KnownType(typeof(QuickSearchDto))]
    [KnownType(typeof(DeviceIdsSearchDto))]
    [KnownType(typeof(ExtendedSearchDto))]
    public class SearchDto
    {
        [DataMember(Order = 100)]
        public string LanguageCode { get; set; }
    }
}
