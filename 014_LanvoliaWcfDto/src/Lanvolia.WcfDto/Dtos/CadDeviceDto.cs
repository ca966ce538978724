/*
 * Describes a device for CAD use with three text codes, a neutral flag and its neutralisation
 * kind, and the composed devices behind it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class CadDeviceDto
	{
		/// <summary>
		/// Declared before Td1, Td2 and Tg1 but serialized after them, because the order numbers,
		/// not declaration order, set the sequence on the wire.
		/// </summary>
		[DataMember(Order = 4)]
		public IList<ComposedDeviceDto> Devices { get; set; }

		[DataMember(Order = 5)]
		public bool IsNeutral { get; set; }

		[DataMember(Order = 6)]
		public CadDeviceNeutralisationEnum Neutralisation { get; set; }

		[DataMember(Order = 1)]
		public string Td1 { get; set; }

		[DataMember(Order = 2)]
		public string Td2 { get; set; }

		[DataMember(Order = 3)]
		public string Tg1 { get; set; }
	}
}
