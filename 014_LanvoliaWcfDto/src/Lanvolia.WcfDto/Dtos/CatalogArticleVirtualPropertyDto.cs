/*
 * A virtual property value carried as a string, registered as ProtoInclude tag 3 on
 * CatalogArticlePropertyDto.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos {
    [Serializable]
    [DataContract]
    public class CatalogArticleVirtualPropertyDto: CatalogArticlePropertyDto {
        [DataMember(Order = 1)] public String PropertyValue { get; set; }
    }
}
