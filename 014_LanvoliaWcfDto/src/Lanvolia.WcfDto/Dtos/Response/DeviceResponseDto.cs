/*
 * Returns devices together with their CAE data, properties, document links, documents, node links,
 * nodes and universal approvals as parallel lists.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Response
{
	/// <summary>
	/// Serializable enables formatters that use that attribute, while DataContractSerializer and
	/// protobuf-net go by DataContract and the member Order values.
	/// </summary>
	[Serializable]
	[DataContract]
	public class DeviceResponseDto
	{
		/// <summary>
		/// Each list is a separate collection, so a reader matches entries across lists itself. Any
		/// list may be null if the sender left it unset.
		/// </summary>
		[DataMember(Order = 1)]
		public IList<DeviceCaeRuplanDto> DeviceCaeData { get; set; }

		[DataMember(Order = 2)]
		public IList<DevicePropertyDto> DeviceProperties { get; set; }

		[DataMember(Order = 3)]
		public IList<DeviceDto> Devices { get; set; }

		[DataMember(Order = 4)]
		public IList<DeviceDocumentLinkDto> DocumentLinks { get; set; }

		[DataMember(Order = 5)]
		public IList<DeviceDocumentDto> Documents { get; set; }

		[DataMember(Order = 6)]
		public IList<NodeDeviceLinkDto> NodeDeviceLinks { get; set; }

		[DataMember(Order = 7)]
		public IList<NodeDto> Nodes { get; set; }

		[DataMember(Order = 8)]
		public IList<UniversalApprovalDto> UniversalApprovals { get; set; }
	}
}
