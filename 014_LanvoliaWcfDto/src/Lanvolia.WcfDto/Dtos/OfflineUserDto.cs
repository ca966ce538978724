/*
 * A user in the offline login state, adding nothing to its base.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class OfflineUserDto : LoginStateUserDto
	{
	}
}
