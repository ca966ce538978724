/*
 * An abstract base for catalog article property definitions, shared by string, number and virtual
 * subtypes. Each subtype is registered twice. KnownType lets DataContractSerializer accept it
 * wherever the base type is declared. ProtoInclude gives protobuf-net a tag (1, 2 or 3) to tell
 * the subtypes apart. Adding a subtype needs both attributes and an unused tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    [ProtoInclude(1, typeof(CatalogArticleStringPropertyDefinitionDto))]
    [KnownType(typeof(CatalogArticleStringPropertyDefinitionDto))]
    [ProtoInclude(2, typeof(CatalogArticleNumberPropertyDefinitionDto))]
    [KnownType(typeof(CatalogArticleNumberPropertyDefinitionDto))]
    [ProtoInclude(3, typeof(CatalogArticleVirtualPropertyDefinitionDto))]
    [KnownType(typeof(CatalogArticleVirtualPropertyDefinitionDto))]
    public abstract class CatalogArticlePropertyDefinitionDto : BaseItemDto
    {
        /// <summary>
        /// Protected, because the abstract class is only ever built through a subclass. It presets
        /// DeviceClassIds to an empty list for new instances.
        /// </summary>
        protected CatalogArticlePropertyDefinitionDto()
        {
            DeviceClassIds = new List<int>();
        }

        /// <summary>
        /// Base member numbers start at 1001 so that, as protobuf field numbers, they never collide
        /// with the ProtoInclude tags 1 to 3 on this type.
        /// </summary>
        [DataMember(Order = 1001)]
        public int ManufacturerId { get; set; }

        [DataMember(Order = 1002)]
        public IList<int> DeviceClassIds { get; set; }

        [DataMember(Order = 1003)]
        public bool IsReadOnly { get; set; }

        [DataMember(Order = 1004)]
        public bool IsMultilanguage { get; set; }

        [DataMember(Order = 1005)]
        public String KeyName { get; set; }

        [DataMember(Order = 1006)]
        public String PropertyName { get; set; }

        [DataMember(Order = 1007)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 1008)]
        public String UserNameCreated { get; set; }

        [DataMember(Order = 1009)]
        public DateTime DateUpdated { get; set; }

        [DataMember(Order = 1010)]
        public String UserNameUpdated { get; set; }
    }
}
