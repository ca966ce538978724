/*
 * Holds one row of a device import, with each known column as its own member and extra properties
 * as id-value pairs. Every member is a string, sizes, prices and maintenance dates included. The
 * row carries the text as given, and conversion is left to the code that reads it.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DeviceImportEntryDto
	{
		/// <summary>
		/// Values outside the fixed columns, each pointing at a property definition by id.
		/// </summary>
		[DataMember(Order = 1)]
		public ICollection<DevicePropertyImportEntryDto> AdditionalProperties { get; set; }

		[DataMember(Order = 2)]
		public string ArticleNumber { get; set; }

		[DataMember(Order = 3)]
		public string ArticleType { get; set; }

		[DataMember(Order = 4)]
		public string CertificateCCC { get; set; }

		[DataMember(Order = 5)]
		public string CertificateCE { get; set; }

		[DataMember(Order = 6)]
		public string CertificateCSA { get; set; }

		[DataMember(Order = 7)]
		public string CertificateUL { get; set; }

		/// <summary>
		/// Dimensions such as Depth, Diameter, Height, Length and Width are text here. A value that
		/// cannot become a number still travels in the row instead of failing deserialization.
		/// </summary>
		[DataMember(Order = 8)]
		public string Depth { get; set; }

		[DataMember(Order = 9)]
		public string Description { get; set; }

		[DataMember(Order = 10)]
		public string Denomination { get; set; }

		[DataMember(Order = 11)]
		public string DeviceClass { get; set; }

		[DataMember(Order = 12)]
		public string DeviceType { get; set; }

		[DataMember(Order = 13)]
		public string Standard { get; set; }

		[DataMember(Order = 14)]
		public string Diameter { get; set; }

		[DataMember(Order = 15)]
		public string FirstTimeMaintainedAt { get; set; }

		[DataMember(Order = 16)]
		public string FourthTimeMaintainedAt { get; set; }

		[DataMember(Order = 17)]
		public string Height { get; set; }

		[DataMember(Order = 18)]
		public string Length { get; set; }

		[DataMember(Order = 19)]
		public string Manufacturer { get; set; }

		[DataMember(Order = 20)]
		public string LanvoliaId { get; set; }

		[DataMember(Order = 21)]
		public string NodeChapterNumberPath { get; set; }

		[DataMember(Order = 22)]
		public string Note { get; set; }

		[DataMember(Order = 23)]
		public string PackingUnit { get; set; }

		[DataMember(Order = 24)]
		public string PerformanceLevel { get; set; }

		[DataMember(Order = 25)]
		public string Remark { get; set; }

		[DataMember(Order = 26)]
		public string RepairTag { get; set; }

		[DataMember(Order = 27)]
		public string SecondTimeMaintainedAt { get; set; }

		[DataMember(Order = 28)]
		public string ServiceLife { get; set; }

		[DataMember(Order = 29)]
		public string SparePartAvailability { get; set; }

		[DataMember(Order = 30)]
		public string Td1 { get; set; }

		[DataMember(Order = 31)]
		public string Td2 { get; set; }

		[DataMember(Order = 32)]
		public string Tg1 { get; set; }

		[DataMember(Order = 33)]
		public string Tg2 { get; set; }

		[DataMember(Order = 34)]
		public string Tg3 { get; set; }

		[DataMember(Order = 35)]
		public string ThirdTimeMaintainedAt { get; set; }

		[DataMember(Order = 36)]
		public string Width { get; set; }

		/// <summary>
		/// Orders 37 and 38 follow all other members. A new column needs an order number no member
		/// holds, because under protobuf-net these numbers are the field numbers on the wire.
		/// </summary>
		[DataMember(Order = 37)]
		public string ListPriceInEuro { get; set; }

		[DataMember(Order = 38)]
		public string AdditionalManufacturerInformation { get; set; }
	}
}
