/*
 * Empty base for permission sources that are either a user or a group, registered as protobuf
 * subtypes 1 and 2 and as known types.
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
	[ProtoInclude(1, typeof(UserDto))]
	[KnownType(typeof(UserDto))]
	[ProtoInclude(2, typeof(GroupDto))] 
	[KnownType(typeof(GroupDto))]
    public class PermissionSource : BaseItemDto
    {
    }
}
