/*
 * Records one access made with a token: which token was used, which user made the access by id and
 * name, and when it happened.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    using System;

    [DataContract]
    public class TokenAccessLogDto : BaseItemDto
    {
        [DataMember(Order = 1)]
        public int TokenId { get; set; }

        [DataMember(Order = 2)]
        public int UserId { get; set; }

        [DataMember(Order = 3)]
        public string UserName { get; set; }

        [DataMember(Order = 4)]
        public DateTime AccessedAt { get; set; }


    }
}
