/*
 * Asks to verify a downloaded file by its token and an MD5 hash.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class VerifyFileDownloadDto
	{
		[DataMember(Order = 1)]
		public Guid Token { get; set; }

		[DataMember(Order = 2)]
		public string Md5Hash { get; set; }
	}
}
