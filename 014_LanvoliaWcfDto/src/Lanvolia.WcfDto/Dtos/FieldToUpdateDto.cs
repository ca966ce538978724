/*
 * Names one field an import would change; the multilanguage subtype is registered at subtype tag
 * 1.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	[ProtoInclude(1, typeof(MultilanguageFieldToUpdateDto))]
	[KnownType(typeof(MultilanguageFieldToUpdateDto))]
	public class FieldToUpdateDto
	{
		[DataMember(Order = 100)]
		public string FieldName { get; set; }
	}
}
