/*
 * Root permission entry holding the source the permission applies to, the users it resolves to,
 * and creation audit data. Its one protobuf subtype is HierarchyPermissionEntryDto at tag 1.
 */
using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
    [Serializable]
	[KnownType(typeof(UserDto))]
	[KnownType(typeof(GroupDto))]
    [ProtoInclude(1, typeof(HierarchyPermissionEntryDto))]
    [KnownType(typeof(HierarchyPermissionEntryDto))]
    public class PermissionEntryDto
	{
		/// <summary>
		/// Typed as the base PermissionSource, so the UserDto and GroupDto known types let it carry
		/// either concrete source.
		/// </summary>
		[DataMember(Order = 1001)]
		public PermissionSource PermissionSource { get; set; }
		
		[DataMember(Order = 1002)]
		public List<UserDto> ResolvedUsers { get; set; }

	    [DataMember(Order = 1003)]
	    public DateTime DateCreated { get; set; }

        [DataMember(Order = 1004)]
        public string UserNameCreated { get; set; }
    }
}
