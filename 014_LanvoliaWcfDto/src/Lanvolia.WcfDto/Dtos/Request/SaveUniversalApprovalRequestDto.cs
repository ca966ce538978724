/*
 * Saves one universal approval together with the documents that belong to it, in a single request.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class SaveUniversalApprovalRequestDto : RequestDto
	{
		[DataMember(Order = 1)]
		public UniversalApprovalDto UniversalApproval { get; set; }

		[DataMember(Order = 2)]
		public IList<UniversalApprovalDocumentDto> UniversalApprovalDocuments { get; set; }
	}
}
