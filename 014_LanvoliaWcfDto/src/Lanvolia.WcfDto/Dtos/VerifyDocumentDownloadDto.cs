/*
 * Asks to verify a downloaded document by its data id and an MD5 hash.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class VerifyDocumentDownloadDto
	{
		[DataMember(Order = 1)]
		public Guid DocumentDataId { get; set; }

		[DataMember(Order = 2)]
		public string Md5Hash { get; set; }
	}
}
