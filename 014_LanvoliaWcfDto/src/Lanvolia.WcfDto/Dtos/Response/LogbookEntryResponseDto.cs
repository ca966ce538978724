/*
 * Returns logbook entries with their users, which are written first by Order.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Response
{
	[DataContract]
	public class LogbookEntryResponseDto
	{
		[DataMember(Order = 2)]
		public IList<LogbookEntryDto> LogbookEntries { get; set; }

		[DataMember(Order = 1)]
		public IList<UserDto> Users { get; set; }
	}
}
