/*
 * Asks for the relations of one device. Each boolean switches one kind of related data on or off,
 * so a caller can fetch only what it needs.
 */
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos.Request
{
	[DataContract]
	public class DeviceRelationRequestDto
	{
		[DataMember(Order = 1)]
		public int DeviceId { get; set; }

		/// <summary>
		/// A plain int rather than a nullable one, so the request always carries a node id here.
		/// </summary>
		[DataMember(Order = 2)]
		public int OnlyBeneathNodeId { get; set; }

		[DataMember(Order = 3)]
		public bool RequestApprovedInNodes { get; set; }

		[DataMember(Order = 4)]
		public bool RequestPredecessorsAndSuccessors { get; set; }

		[DataMember(Order = 5)]
		public bool RequestComparableGroupsWithComparables { get; set; }

		[DataMember(Order = 6)]
		public bool RequestPartsLists { get; set; }

		[DataMember(Order = 7)]
		public bool RequestDeviceGroups { get; set; }

		[DataMember(Order = 8)]
		public bool RequestLinkedInChapters { get; set; }
	}
}
