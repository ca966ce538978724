/*
 * A number property value, held as a nullable decimal so exact decimal digits survive and an unset
 * value stays null.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos {
    [Serializable]
    [DataContract]
    public class CatalogArticleNumberPropertyDto : CatalogArticlePropertyDto {
        [DataMember(Order = 1)] 
        public decimal? PropertyValue { get; set; }
    }
}
