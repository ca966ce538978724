/*
 * Describes a token bound to one node, with its GUID value, expiry time, expired and inactive
 * flags and creation audit data.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{
    using System;
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
 
    [DataContract]
    [Serializable]
    public class TokenDto : BaseItemDto
    {
        [DataMember(Order = 1)]
        public string TokenName { get; set; }

        [DataMember(Order = 2)]
        public string TokenDescription { get; set; }

        [DataMember(Order = 3)]
        public int NodeId { get; set; }

        [DataMember(Order = 4)]
        public string NodeName { get; set; }
   
        [DataMember(Order = 5)]
        public System.Guid TokenValue { get; set; }

        [DataMember(Order = 6)]
        public DateTime TokenExpiresAt { get; set; }

        /// <summary>
        /// IsExpired is stored beside TokenExpiresAt instead of being computed from it, so the flag
        /// holds whatever the sender set and the two can disagree.
        /// </summary>
        [DataMember(Order = 7)]
        public bool IsExpired { get; set; }

        [DataMember(Order = 8)]
        public bool IsInactive { get; set; }

        [DataMember(Order = 9)]
        public DateTime DateCreated { get; set; }

        [DataMember(Order = 10)]
        public string UserNameCreated { get; set; }
    }
}
