/*
 * A string-valued article property. DataContractSerializer writes base members first, so
 * PropertyValue follows the base's 1001 to 1003 block.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos {
    [Serializable]
    [DataContract]
    public class CatalogArticleStringPropertyDto : CatalogArticlePropertyDto {
        [DataMember(Order = 1)] 
        public string PropertyValue { get; set; }
    }
}
