/*
 * Pairs a catalog article id with a device document id on top of BaseItemDto; CatalogArticleId
 * goes on the wire first because member Order, not declaration order, sets the sequence.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class CatalogArticleDocumentLinkDto : BaseItemDto
    {
        [DataMember(Order = 2)]
        public int DeviceDocumentId { get; set; }

        [DataMember(Order = 1)]
        public int CatalogArticleId { get; set; }

        public CatalogArticleDocumentLinkDto()
        {}
    }
}
