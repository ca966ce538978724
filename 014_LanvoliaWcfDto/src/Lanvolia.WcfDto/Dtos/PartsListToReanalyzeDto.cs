/*
 * Identifies one parts list by id, name and node id. It serves as the element of both reanalyze
 * job parameter types.
 */
using System;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [Serializable]
    [DataContract]
    public class PartsListToReanalyzeDto
    {
        [DataMember(Order = 1)]
        public int Id { get; set; }
        [DataMember(Order = 2)]
        public string PartsListName { get; set; }
        [DataMember(Order = 3)]
        public int NodeId { get; set; }
    }
}
