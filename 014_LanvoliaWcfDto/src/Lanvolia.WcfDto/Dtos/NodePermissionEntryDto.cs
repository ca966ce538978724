/*
 * Grants one node permission function on a single node, which is carried as a full NodeDto rather
 * than an id; protobuf-net sees this type as subtype tag 3 of the hierarchy entry.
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
    public class NodePermissionEntryDto : HierarchyPermissionEntryDto
    {
        [DataMember(Order = 1)]
        public NodeDto Node { get; set; }

        [DataMember(Order = 2)]
        public Lanvolia.WcfDto.Enums.NodePermissionFunctionEnum PermissionFunction { get; set; }       
    }
}
