/*
 * A hierarchy permission entry that names one global permission function; protobuf-net reaches it
 * through subtype tag 1 on its base.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    public class GlobalPermissionEntryDto : HierarchyPermissionEntryDto
    {
        [DataMember(Order = 1)]
        public Lanvolia.WcfDto.Enums.GlobalPermissionFunctionEnum PermissionFunction { get; set; }                
    }
}
