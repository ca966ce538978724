/*
 * Carries the id of a parts list and one manual document to attach to that list.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class AddManualDocumentToPartsListRequestDto
	{
		[DataMember(Order = 1)]
		public int PartsListId { get; set; }
		
		[DataMember(Order = 2)]
		public PartsListManualDocumentDto ManualDocument { get; set; }
	}
}
