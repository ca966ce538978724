/*
 * An abstract base for a property value attached to a catalog article. String, number and virtual
 * subtypes are registered through KnownType for DataContractSerializer and through ProtoInclude
 * tags 1 to 3 for protobuf-net.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    [ProtoInclude(1, typeof(CatalogArticleStringPropertyDto))]
    [KnownType(typeof(CatalogArticleStringPropertyDto))]
    [ProtoInclude(2, typeof(CatalogArticleNumberPropertyDto))]
    [KnownType(typeof(CatalogArticleNumberPropertyDto))]
    [ProtoInclude(3, typeof(CatalogArticleVirtualPropertyDto))]
    [KnownType(typeof(CatalogArticleVirtualPropertyDto))]
    public abstract class CatalogArticlePropertyDto : BaseItemDto
    {
        /// <summary>
        /// Starts at 1001 to keep the protobuf field numbers clear of the ProtoInclude tags
        /// declared above.
        /// </summary>
        [DataMember(Order = 1001)]
        public int CatalogArticleId { get; set; }

        [DataMember(Order = 1002)]
        public int PropertyDefinitionId { get; set; }

        [DataMember(Order = 1003)]
        public String PropertyName { get; set; }
    }
}
