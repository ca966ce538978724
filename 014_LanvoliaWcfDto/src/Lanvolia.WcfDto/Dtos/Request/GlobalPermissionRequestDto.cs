/*
 * Wraps a list of global permission filters for a permission query.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class GlobalPermissionRequestDto
	{
		[DataMember(Order = 1)]
		public List<GlobalPermissionFilterDto> PermissionFilters { get; set; }
	}
}
