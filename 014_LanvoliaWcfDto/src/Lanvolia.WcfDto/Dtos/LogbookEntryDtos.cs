/*
 * Holds three logbook contracts: an entry with its binary payload and audit data, a visibility
 * grant of one entry to one user, and a default visibility grant per entity type.
 */
using Lanvolia.Common.Validation.Attributes;
using Lanvolia.WcfDto.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Lanvolia.WcfDto.Dtos
{

	[DataContract]
	public class LogbookEntryDto : BaseItemDto
	{
		/// <summary>
		/// Required is a data-annotations rule for validators; DataContractSerializer does not
		/// enforce it, so a null array can still be serialized.
		/// </summary>
		[DataMember(Order = 1)]
		[Required]
		public byte[] LogbookData { get; set; }

		[DataMember(Order = 2)]
		public int UserIdCreated { get; set; }

		[DataMember(Order = 3)]
		public string UserCreatedName { get; set; }

		[DataMember(Order = 4)]
		public int UserIdUpdated { get; set; }

		[DataMember(Order = 5)]
		public string UserUpdatedName { get; set; }

		[DataMember(Order = 6)]
		public DateTime DateCreated { get; set; }

		[DataMember(Order = 7)]
		public DateTime DateUpdated { get; set; }
	}

	[DataContract]
	public class LogbookEntryPermissionDto : BaseItemDto
	{
		[DataMember(Order = 1)]
		[IdRequired]
		public int LogbookEntryId { get; set; }

		[DataMember(Order = 2)]
		[IdRequired]
		public int VisibleToUserId { get; set; }
	}
	[DataContract]
	public class LogbookEntityTypeDefaultPermissionDto : BaseItemDto
	{
		[DataMember(Order = 1)]
		public EntityTypeEnum EntityType { get; set; }
		[DataMember(Order = 2)]
		public NodeTypeEnum? NodeType { get; set; }
		[DataMember(Order = 3)]
		[IdRequired]
		public int VisibleToUserId { get; set; }
	}
}
