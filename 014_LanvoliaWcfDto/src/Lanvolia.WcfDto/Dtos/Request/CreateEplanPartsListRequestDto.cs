/*
 * Creates a parts list from its header, its items and an optional manual document. Going by its
 * name, the document is added after the import.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class CreateEplanPartsListRequestDto
	{
		[DataMember(Order = 1)]
		public PartsListDto PartsList { get; set; }
		
		/// <summary>
		/// Holds the whole item collection despite the singular name. The name is the wire name, so
		/// it stays as written.
		/// </summary>
		[DataMember(Order = 2)]
		public IList<PartsListItemDto> PartsListItem { get; set; }

		[DataMember(Order = 3)]
		public PartsListManualDocumentDto PartsListManualDocumentToAddAfterImport { get; set; }
	}
}
