/*
 * A single link record that pairs one device id with one device document id.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [Serializable]
    public class DeviceDocumentLinkDto : BaseItemDto
    {
        [DataMember(Order = 1)]
        public int DeviceId { get; set; }

        [DataMember(Order = 2)]
        public int DeviceDocumentId { get; set; }
    }
}
