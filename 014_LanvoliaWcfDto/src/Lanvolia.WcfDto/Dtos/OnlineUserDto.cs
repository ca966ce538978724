/*
 * A user in the online login state, identified by a session GUID at order 11.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class OnlineUserDto : LoginStateUserDto
	{
		[DataMember(Order = 11)]
		public Guid SessionGuid { get; set; }
	}
}
