/*
 * Adds an inheritance flag to permission entries. It is the shared base that both serializers use
 * for global, manufacturer and node entries.
 */
using System;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	[Serializable]
	[ProtoInclude(2, typeof(ManufacturerPermissionEntryDto))]
	[KnownType(typeof(ManufacturerPermissionEntryDto))]
	[ProtoInclude(3, typeof(NodePermissionEntryDto))]
	[KnownType(typeof(NodePermissionEntryDto))]
	[ProtoInclude(1, typeof(GlobalPermissionEntryDto))]
	[KnownType(typeof(GlobalPermissionEntryDto))]
	public class HierarchyPermissionEntryDto : PermissionEntryDto
	{
		/// <summary>
		/// Order 100 keeps this protobuf field number clear of subtype tags 1 to 3 declared above.
		/// </summary>
		[DataMember(Order = 100)]
		public bool IsInherited { get; set; }
	}
}
