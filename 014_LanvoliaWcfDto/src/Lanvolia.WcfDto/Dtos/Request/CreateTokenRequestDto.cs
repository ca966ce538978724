/*
 * Base request for creating a token with name, description and validity span; paired ProtoInclude
 * and KnownType attributes let both serializers resolve the node token subtype.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
    [DataContract]
    [ProtoBuf.ProtoInclude(1, typeof(CreateNodeTokenRequestDto))]
    [KnownType(typeof(CreateNodeTokenRequestDto))]
    public class CreateTokenRequestDto : RequestDto
    {
        /// <summary>
        /// protobuf-net uses these orders as field numbers, so 101 to 103 stay clear of the subtype
        /// tag 1.
        /// </summary>
        [DataMember(Order = 103)]
        public TimeSpan PeriodOfValidity { get; set; }

        [DataMember(Order = 102)]
        public string TokenDescription { get; set; }

        [DataMember(Order = 101)]
        public string TokenName { get; set; }
    }
}
