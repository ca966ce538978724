/*
 * Holds one permission source. UserDto and GroupDto are registered as known types so
 * DataContractSerializer can read either one within this object graph.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	[KnownType(typeof(UserDto))]
	[KnownType(typeof(GroupDto))]
	public class PermissionRequestDto
	{
		[DataMember(Order = 1)]
		public PermissionSource PermissionSource { get; set; }
	}
}
