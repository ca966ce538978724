/*
 * Base filter for manufacturer and node permissions that adds a filter type. It is subtype tag 1
 * of PermissionFilterDto and itself declares subtype tags 1 and 2.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [ProtoInclude(2, typeof(ManufacturerPermissionFilterDto))]
    [KnownType(typeof(ManufacturerPermissionFilterDto))]
    [ProtoInclude(1, typeof(NodePermissionFilterDto))]
    [KnownType(typeof(NodePermissionFilterDto))]
    public class HierarchyPermissionFilterDto : PermissionFilterDto
    {
        /// <summary>
        /// Order 100 avoids a clash with the two subtype tags on this type.
        /// </summary>
        [DataMember(Order = 100)]
        public PermissionFilterTypeEnum PermissionFilterType { get; set; }
    }
}
