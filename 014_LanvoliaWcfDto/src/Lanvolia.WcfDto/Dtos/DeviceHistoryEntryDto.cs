/*
 * One snapshot in a device's change history: when the change log entry was created and last
 * updated and by whom, the device and its CAE data as they stood, and the document links at that
 * point.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class DeviceHistoryEntryDto
	{
		[DataMember(Order = 1)]
		public DateTime ChangeLogDateCreated { get; set; }

		[DataMember(Order = 2)]
		public DateTime ChangeLogDateUpdated { get; set; }

		[DataMember(Order = 3)]
		public string ChangeLogUserNameUpdated { get; set; }

		[DataMember(Order = 4)]
		public DeviceDto Device { get; set; }

		[DataMember(Order = 5)]
		public DeviceCaeRuplanDto DeviceCaeRuplan { get; set; }

		[DataMember(Order = 6)]
		public IList<DocumentLinkHistoryEntryDto> DocumentLinks { get; set; }
	}
}
