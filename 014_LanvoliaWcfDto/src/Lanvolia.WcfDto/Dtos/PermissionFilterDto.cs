/*
 * Root permission filter with a ResolveUsers flag, subclassed by the hierarchy filter at tag 1 and
 * the global filter at tag 2.
 */
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
    [DataContract]
    [ProtoInclude(2, typeof(GlobalPermissionFilterDto))]
    [KnownType(typeof(GlobalPermissionFilterDto))]
    [ProtoInclude(1, typeof(HierarchyPermissionFilterDto))]
    [KnownType(typeof(HierarchyPermissionFilterDto))]
	public class PermissionFilterDto
	{		
		/// <summary>
		/// Order 1000 keeps the protobuf field number away from the subtype tags.
		/// </summary>
		[DataMember(Order = 1000)]
		public bool ResolveUsers { get; set; }
	}
}
