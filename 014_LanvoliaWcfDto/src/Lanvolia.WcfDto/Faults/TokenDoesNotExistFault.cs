/*
 * Fault detail carrying the Guid value of the token that was looked up.
 */
using System;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Faults
{
    [DataContract]
    public class TokenDoesNotExistFault
    {
        [DataMember(Order = 1)]
        public Guid TokenValue { get; set; }
    }
}
