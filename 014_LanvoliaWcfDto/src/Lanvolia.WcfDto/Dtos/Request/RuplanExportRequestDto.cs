/*
 * Parameters for a Ruplan export. The request combines a raw data file buffer, an export mode,
 * language keys, an MFL key and a running number with project, plant and parts list metadata. It
 * also carries flags for fluidic content, locking, and whether a parts list is created.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class RuplanExportRequestDto : RequestDto
	{
		[DataMember(Order = 1)]
		public bool ContainsFluidic { get; set; }

		/// <summary>
		/// Raw file content sent inline with the request. For this byte array, null and empty are
		/// two different values on the wire.
		/// </summary>
		[DataMember(Order = 2)]
		public byte[] DataFileBuffer { get; set; }

		[DataMember(Order = 3)]
		public RuplanExportModeEnum ExportMode { get; set; }

		[DataMember(Order = 4)]
		public List<string> LanguageKeys { get; set; }

		[DataMember(Order = 5)]
		public string MflKey { get; set; }

		[DataMember(Order = 6)]
		public int RunningNumber { get; set; }

		[DataMember(Order = 7)]
		public string PartsListName { get; set; }

		[DataMember(Order = 8)]
		public string ProjectName { get; set; }

		[DataMember(Order = 9)]
		public string ProjectNumber { get; set; }

		[DataMember(Order = 10)]
		public string InventoryNumber { get; set; }

		[DataMember(Order = 11)]
		public string PlantName { get; set; }

		[DataMember(Order = 12)]
		public string PlantNumber { get; set; }

		[DataMember(Order = 13)]
		public string PlantCategory { get; set; }

		[DataMember(Order = 14)]
		public string Description { get; set; }

		[DataMember(Order = 15)]
		public bool IsLocked { get; set; }

		/// <summary>
		/// With Order 16, this is the last member written, after all the descriptive fields.
		/// </summary>
		[DataMember(Order = 16)]
		public bool CreatePartsList { get; set; }
	}
}
