/*
 * A document link as it stood in a device's history: the document's name and id, with its creation
 * and update time.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DocumentLinkHistoryEntryDto
	{
		[DataMember(Order = 1)]
		public string DocumentName { get; set; }

		[DataMember(Order = 2)]
		public int DocumentId { get; set; }

		[DataMember(Order = 3)]
		public DateTime DateCreated { get; set; }

		[DataMember(Order = 4)]
		public DateTime DateUpdated { get; set; }
	}
}
