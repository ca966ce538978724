/*
 * A virtual definition subtype adding FormatString, whose Order 101 sits in the subtype's own
 * range, apart from the base's 1001 block.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CatalogArticleVirtualPropertyDefinitionDto : CatalogArticlePropertyDefinitionDto
    {
        [DataMember(Order = 101)]
        public String FormatString { get; set; }
    }
}
