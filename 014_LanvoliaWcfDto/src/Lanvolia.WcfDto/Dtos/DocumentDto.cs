/*
 * Base for every document kind. It holds a description, optional data and upload ids, name, size
 * and type, a URL flag and optional thumbnail bytes. Its seven subtypes are each registered twice:
 * with ProtoInclude for protobuf-net and with KnownType, so WCF can send a subtype where this base
 * is declared.
 */
using System;
using System.Runtime.Serialization;

using ProtoBuf;

namespace Lanvolia.WcfDto.Dtos
{
	[Serializable]
	[DataContract]
	[ProtoInclude(1, typeof(DeviceDocumentDto))]
	[KnownType(typeof(DeviceDocumentDto))]
	[ProtoInclude(2, typeof(NodeDocumentDto))]
	[KnownType(typeof(NodeDocumentDto))]
	[ProtoInclude(3, typeof(ManufacturerDocumentDto))]
	[KnownType(typeof(ManufacturerDocumentDto))]
	[ProtoInclude(4, typeof(PartsListManualDocumentDto))]
	[KnownType(typeof(PartsListManualDocumentDto))]
	[ProtoInclude(5, typeof(DeviceCoverImageDocumentDto))]
	[KnownType(typeof(DeviceCoverImageDocumentDto))]
	[ProtoInclude(6, typeof(EplanDataPortalDocumentDto))]
	[KnownType(typeof(EplanDataPortalDocumentDto))]
	[ProtoInclude(7, typeof(UniversalApprovalDocumentDto))]
	[KnownType(typeof(UniversalApprovalDocumentDto))]
	public class DocumentDto : BaseItemDto
	{
		/// <summary>
		/// Members start at 100, so their field numbers never meet the subtype tags 1 to 7 in the
		/// same type. A new subtype needs a tag that neither a subtype nor a member uses yet.
		/// </summary>
		[DataMember(Order = 100)]
		public string Description { get; set; }

		[DataMember(Order = 101)]
		public Guid? DocumentDataId { get; set; }

		[DataMember(Order = 102)]
		public Guid? UploadIdentifier { get; set; }

		[DataMember(Order = 103)]
		public string DocumentName { get; set; }

		[DataMember(Order = 104)]
		public int DocumentSize { get; set; }

		[DataMember(Order = 105)]
		public string DocumentType { get; set; }

		[DataMember(Order = 106)]
		public bool HasThumbnail { get; set; }

		[DataMember(Order = 107)]
		public bool IsUrl { get; set; }

		[DataMember(Order = 108)]
		public byte[] ThumbnailData { get; set; }
	}
}
