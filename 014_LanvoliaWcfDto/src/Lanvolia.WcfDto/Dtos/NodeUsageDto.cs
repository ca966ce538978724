/*
 * Flags that tell where a node is still referenced: children, logbooks, device, document and node
 * links, parts and device lists, permissions, tasks in process and tokens.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[DataContract]
	public class NodeUsageDto
	{
		[DataMember(Order = 1)]
		public bool HasAnyChildren { get; set; }

		[DataMember(Order = 2)]
		public bool UsedInAnyLogbook { get; set; }

		[DataMember(Order = 3)]
		public bool UsedInAnyNodeDeviceLink { get; set; }

		[DataMember(Order = 4)]
		public bool UsedInAnyNodeDocumentLink { get; set; }

		[DataMember(Order = 5)]
		public bool UsedInAnyNodeNodeLink { get; set; }

		[DataMember(Order = 6)]
		public bool UsedInAnyPartsList { get; set; }

		[DataMember(Order = 7)]
		public bool UsedInAnyDeviceList { get; set; }

		[DataMember(Order = 8)]
		public bool UsedInAnyPermission { get; set; }

		/// <summary>
		/// No member here holds order 9; a new flag needs a number that no member holds.
		/// </summary>
		[DataMember(Order = 10)]
		public bool UsedInAnyInProcessTask { get; set; }

		[DataMember(Order = 11)]
		public bool UsedInAnyToken { get; set; }
	}
}
