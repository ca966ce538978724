/*
 * Bundles a device with everything attached to it: its CAE record, properties, documents and
 * document links, nodes and node links, successors, comparables and group items.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[Serializable]
	[DataContract]
	public class ComposedDeviceDto
	{
		/// <summary>
		/// Starts every list empty, so code that builds a device can add to the lists at once.
		/// DataContractSerializer creates instances without running this constructor, so after a
		/// WCF round trip a list that was absent from the message can still be null.
		/// </summary>
		public ComposedDeviceDto()
		{
			this.DeviceProperties = new List<DevicePropertyDto>();
			this.DocumentLinks = new List<DeviceDocumentLinkDto>();
			this.Documents = new List<DeviceDocumentDto>();
			this.NodeDeviceLinks = new List<NodeDeviceLinkDto>();
			this.Nodes = new List<NodeDto>();
			this.Successors = new List<DeviceSubstitutionDto>();
			this.Comparables = new List<DeviceComparableDto>();
			this.DeviceGroupItems = new List<DeviceGroupItemDto>();
		}

		/// <summary>
		/// Orders 1 to 10 are the field numbers under protobuf-net and the element order under
		/// DataContractSerializer. Changing one breaks exchange with peers that still use the old
		/// numbers.
		/// </summary>
		[DataMember(Order = 1)]
		public Dtos.DeviceDto Device { get; set; }

		[DataMember(Order = 2)]
		public Dtos.DeviceCaeRuplanDto DeviceCaeRuplan { get; set; }

		[DataMember(Order = 3)]
		public IList<Dtos.DevicePropertyDto> DeviceProperties { get; set; }

		[DataMember(Order = 4)]
		public IList<Dtos.DeviceDocumentLinkDto> DocumentLinks { get; set; }

		[DataMember(Order = 5)]
		public IList<Dtos.DeviceDocumentDto> Documents { get; set; }

		[DataMember(Order = 6)]
		public IList<Dtos.NodeDeviceLinkDto> NodeDeviceLinks { get; set; }

		[DataMember(Order = 7)]
		public IList<Dtos.NodeDto> Nodes { get; set; }

		[DataMember(Order = 8)]
		public IList<Dtos.DeviceSubstitutionDto> Successors { get; set; }

		[DataMember(Order = 9)]
		public IList<Dtos.DeviceComparableDto> Comparables { get; set; }

		[DataMember(Order = 10)]
		public IList<Dtos.DeviceGroupItemDto> DeviceGroupItems { get; set; }
	}
}
