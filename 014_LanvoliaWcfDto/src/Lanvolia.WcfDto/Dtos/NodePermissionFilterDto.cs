/*
 * Filters node permission entries with a nullable function, so the filter may leave it out;
 * protobuf-net sees this type as subtype tag 1.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class NodePermissionFilterDto :HierarchyPermissionFilterDto
    {
        [DataMember(Order = 1)]
        public System.Nullable<Lanvolia.WcfDto.Enums.NodePermissionFunctionEnum> PermissionFunction { get; set; }
    }
}
