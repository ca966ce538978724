/*
 * Result of checking one import row. It holds whether the device is missing, which action applies,
 * the row itself, the fields to update, and the fields whose text could not be converted. It also
 * carries flags for required values, permissions, uniqueness and validity.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Lanvolia.WcfDto.Enums;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DeviceImportEntryAnalyzationInformationDto
	{
		[DataMember(Order = 1)]
		public bool DeviceDoesNotExist { get; set; }

		[DataMember(Order = 2)]
		public DeviceImportActionEnum DeviceImportAction { get; set; }

		[DataMember(Order = 3)]
		public DeviceImportEntryDto DeviceImportEntry { get; set; }

		[DataMember(Order = 4)]
		public ICollection<FieldToUpdateDto> FieldsToUpdate { get; set; }

		[DataMember(Order = 5)]
		public ICollection<string> FieldsWithUncastableData { get; set; }

		[DataMember(Order = 6)]
		public bool HasArticleNumber { get; set; }

		[DataMember(Order = 7)]
		public bool HasDescription { get; set; }

		[DataMember(Order = 8)]
		public bool HasSufficientDevicePermissions { get; set; }

		[DataMember(Order = 9)]
		public bool HasSufficientDevicePropertiesPermissions { get; set; }

		[DataMember(Order = 10)]
		public bool HasSufficientDeviceStatusPermissions { get; set; }

		[DataMember(Order = 11)]
		public bool HasSufficientMaintenancePermissions { get; set; }

		/// <summary>
		/// Uniqueness is checked at two levels, kept as separate flags: among the rows of this
		/// import and against the devices already in the system.
		/// </summary>
		[DataMember(Order = 12)]
		public bool HasUniqueManufacturerAndArticleNumberCompositionInDeviceImportEntries { get; set; }

		[DataMember(Order = 13)]
		public bool HasUniqueManufacturerAndArticleNumberCompositionInSystem { get; set; }

		[DataMember(Order = 14)]
		public bool IsDeviceClassValid { get; set; }

		[DataMember(Order = 15)]
		public bool IsDeviceTypeValid { get; set; }

		[DataMember(Order = 16)]
		public bool IsManufacturerValid { get; set; }

		/// <summary>
		/// Covers the three values as one combination, not each on its own.
		/// </summary>
		[DataMember(Order = 17)]
		public bool IsLanvoliaIdAndManufacturerAndArticleNumberCompositionValid { get; set; }
	}
}
