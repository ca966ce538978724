using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Response
{
	/// <summary>
	/// Returns logbook default permissions and per-entry permissions together with users. Users is
	/// written first, then the defaults, then the entry permissions.
	/// </summary>
	[DataContract]
	public class LogbookEntryPermissionResponseDto
	{
		[DataMember(Order = 2)]
		public IList<LogbookEntityTypeDefaultPermissionDto> LogbookDefaultPermissions { get; set; }

		[DataMember(Order = 3)]
		public IList<LogbookEntryPermissionDto> LogbookEntryPermissions { get; set; }

		[DataMember(Order = 1)]
		public IList<UserDto> Users { get; set; }
	}
}
