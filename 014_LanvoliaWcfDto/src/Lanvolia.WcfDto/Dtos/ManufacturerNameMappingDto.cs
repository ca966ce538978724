/*
 * Links a manufacturer by id to the name held in EplanName, as a stored item.
 */
using System;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[Serializable]
	[DataContract]
	public class ManufacturerNameMappingDto : BaseItemDto
	{
		[DataMember(Order = 1)]
		public int ManufacturerId { get; set; }

		[DataMember(Order = 2)]
		public string EplanName { get; set; }
	}
}
