/*
 * A field to update that is tied to one language by its code.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class MultilanguageFieldToUpdateDto : FieldToUpdateDto
	{
		[DataMember(Order = 1)]
		public string LanguageCode { get; set; }
	}
}
