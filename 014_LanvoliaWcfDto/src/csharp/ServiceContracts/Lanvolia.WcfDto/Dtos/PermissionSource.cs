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
	[ProtoInclude(2, typeof(GroupDto))] 
    public class PermissionSource : BaseItemDto
    {
    }
}
