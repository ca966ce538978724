/*
 * Names a group of comparable devices and registers the subtype that also carries the comparables.
 */
using System.Runtime.Serialization;
using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	/// <summary>
	/// Subtype tag 1 must not equal any member order in this type, and the name at order 100 keeps
	/// clear of it.
	/// </summary>
	[ProtoInclude(1, typeof(DeviceComparableGroupWithComparablesDto))]
	[KnownType(typeof(DeviceComparableGroupWithComparablesDto))]
	[DataContract]
	public class DeviceComparableGroupDto : BaseItemDto
	{
		[DataMember(Order = 100)]
		public string ComparableGroupName { get; set; }
	}
}
